/*
 * Defines a weapon: its type, prefab and sound names, colors, ammo and firing numbers, damage, and
 * the id of the projectile it fires. ReadKey and Write map the fields to keys 1 to 12. Write
 * always emits the id and skips every other field that holds its default. The projectile property
 * resolves projectile_id through a cached GameConfig lookup.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WeaponTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(WeaponType.Projectile)]
		public WeaponType type = WeaponType.Projectile;
		[DefaultValue("")]
		public string prefab = string.Empty;
		[DefaultValue(null)]
		public VehicleColors Colors = null;
		[DefaultValue("")]
		public string SFXEvent = string.Empty;
		[DefaultValue(0)]
		public int ammoCount = 0;
		[DefaultValue(0)]
		public int numShots = 0;
		[DefaultValue(0f)]
		public float rateOfFire = 0f;
		[DefaultValue(0f)]
		public float reloadTime = 0f;
		[DefaultValue(0f)]
		public float shotSpacing = 0f;
		[DefaultValue(0f)]
		public float damage = 0f;
		[DefaultValue("")]
		public string projectile_id = string.Empty;
		
		public WeaponTemplate() {
		}
		
		public WeaponTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// The type is read as a uint; 0 is Projectile, the default that Write leaves
					// out.
					type = (WeaponType)_input.ReadUint();
					break;
				case 3:
					prefab = _input.ReadString();
					break;
				case 4:
					// Colors is read as a nested VehicleColors object and stays null when key 4 is
					// absent.
					Colors = (VehicleColors)_input.ReadObject(typeof(VehicleColors));
					break;
				case 5:
					SFXEvent = _input.ReadString();
					break;
				case 6:
					ammoCount = _input.ReadInt();
					break;
				case 7:
					numShots = _input.ReadInt();
					break;
				case 8:
					rateOfFire = _input.ReadFloat();
					break;
				case 9:
					reloadTime = _input.ReadFloat();
					break;
				case 10:
					shotSpacing = _input.ReadFloat();
					break;
				case 11:
					damage = _input.ReadFloat();
					break;
				case 12:
					projectile_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(type != WeaponType.Projectile) _output.Write(2, (uint)type);
			if(!string.IsNullOrEmpty(prefab)) _output.Write(3, prefab);
			if(Colors != null) _output.Write(4, Colors, encodeType:true);
			if(!string.IsNullOrEmpty(SFXEvent)) _output.Write(5, SFXEvent);
			if(ammoCount != 0) _output.Write(6, ammoCount);
			if(numShots != 0) _output.Write(7, numShots);
			if(rateOfFire != 0f) _output.Write(8, rateOfFire);
			if(reloadTime != 0f) _output.Write(9, reloadTime);
			if(shotSpacing != 0f) _output.Write(10, shotSpacing);
			if(damage != 0f) _output.Write(11, damage);
			if(!string.IsNullOrEmpty(projectile_id)) _output.Write(12, projectile_id);
		}

		/// <summary>
		/// Cache for projectile. The property has no setter, so changing a weapon's projectile goes
		/// through projectile_id.
		/// </summary>
		private ProjectileTemplate _projectile = null;
		/// <summary>
		/// The projectile a Projectile weapon fires.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		public ProjectileTemplate projectile {
			get {
				// The lookup uses projectile_id as it stands, whatever the weapon type.
				if(_IsPropertyDirty(_projectile, projectile_id)) {
					_projectile = GetDb<GameConfig>().GetProjectileDatabaseById(projectile_id);
				}
				return _projectile;
			}
		}
	}
}
