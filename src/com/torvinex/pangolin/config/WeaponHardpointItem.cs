/*
 * Configures one weapon mount point: which weapon progression it uses, an upgrade reference,
 * launch and targeting modes, several float offsets and two flags. The progression is held as
 * weaponProgression_id and resolved through the weaponProgression property, which looks it up in
 * GameConfig and caches it. ReadKey and Write pair each field with keys 1 to 12. Write leaves out
 * any field equal to its default, so a fresh object reading the data back gets that same default.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WeaponHardpointItem : RakshaItem {
		/// <summary>
		/// Cache behind weaponProgression, left out of JSON; only the id is saved.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private WeaponProgressionTemplate _weaponProgression;
		[DefaultValue("")]
		public string weaponProgression_id = string.Empty;
		[DefaultValue(UpgradeType.None)]
		public UpgradeType upgradeRef = UpgradeType.None;
		[DefaultValue(false)]
		public bool affectedByBuffs = false;
		[DefaultValue(LaunchType.Fixed)]
		public LaunchType launchType = LaunchType.Fixed;
		[DefaultValue(0f)]
		public float launchDelay = 0f;
		[DefaultValue(TargetType.Input)]
		public TargetType targetType = TargetType.Input;
		[DefaultValue(0f)]
		public float targetMultiplier = 0f;
		[DefaultValue(0f)]
		public float targetOffset = 0f;
		[DefaultValue(0f)]
		public float aimAngle = 0f;
		[DefaultValue(0f)]
		public float positionOffset = 0f;
		[DefaultValue(0f)]
		public float distanceOffset = 0f;
		[DefaultValue(false)]
		public bool rotateParent = false;
		
		public WeaponHardpointItem() {
		}
		
		public WeaponHardpointItem(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public WeaponProgressionTemplate weaponProgression {
			get {
				// The progression database is queried again only when _IsPropertyDirty reports the
				// cache against the id. The id goes to the lookup as it stands, empty or not.
				if (_IsPropertyDirty(_weaponProgression, weaponProgression_id)) {
					_weaponProgression = GetDb<com.torvinex.pangolin.config.GameConfig>().GetWeaponProgressionDatabaseById(weaponProgression_id);
				}
				return _weaponProgression;
			}
			set {
				// Setting null clears the id to empty, which Write then omits.
				weaponProgression_id = value == null ? string.Empty : value.id;
				_weaponProgression = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					weaponProgression_id = _input.ReadString();
					break;
				case 2:
					// upgradeRef, launchType and targetType all travel as uint; a number that
					// names no enum member still casts without error.
					upgradeRef = (UpgradeType)_input.ReadUint();
					break;
				case 3:
					affectedByBuffs = _input.ReadBool();
					break;
				case 4:
					launchType = (LaunchType)_input.ReadUint();
					break;
				case 5:
					launchDelay = _input.ReadFloat();
					break;
				case 6:
					targetType = (TargetType)_input.ReadUint();
					break;
				case 7:
					targetMultiplier = _input.ReadFloat();
					break;
				case 8:
					targetOffset = _input.ReadFloat();
					break;
				case 9:
					aimAngle = _input.ReadFloat();
					break;
				case 10:
					positionOffset = _input.ReadFloat();
					break;
				case 11:
					distanceOffset = _input.ReadFloat();
					break;
				case 12:
					rotateParent = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(weaponProgression_id)) _output.Write(1, weaponProgression_id);
			if(upgradeRef != UpgradeType.None) _output.Write(2, (uint)upgradeRef);
			if(affectedByBuffs != false) _output.Write(3, affectedByBuffs);
			if(launchType != LaunchType.Fixed) _output.Write(4, (uint)launchType);
			// Float fields are compared with exact inequality to 0f. So -0f counts as the default
			// and is skipped, while NaN is written.
			if(launchDelay != 0f) _output.Write(5, launchDelay);
			if(targetType != TargetType.Input) _output.Write(6, (uint)targetType);
			if(targetMultiplier != 0f) _output.Write(7, targetMultiplier);
			if(targetOffset != 0f) _output.Write(8, targetOffset);
			if(aimAngle != 0f) _output.Write(9, aimAngle);
			if(positionOffset != 0f) _output.Write(10, positionOffset);
			if(distanceOffset != 0f) _output.Write(11, distanceOffset);
			if(rotateParent != false) _output.Write(12, rotateParent);
		}
	}
}
