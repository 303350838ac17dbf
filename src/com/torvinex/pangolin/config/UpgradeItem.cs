/*
 * One upgrade option: its slot type, current level and stars, level caps, per-level costs, an
 * unlock cost, a sound, and up to three unlock requirements. ReadKey and Write use keys 1 to 11,
 * and Write leaves out every field still at its default. Nested objects carry their type and
 * handle their own keys.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class UpgradeItem : RakshaItem {
		[DefaultValue(UpgradeType.None)]
		public UpgradeType upgradeType = UpgradeType.None;
		[DefaultValue(0)]
		public int level = 0;
		[DefaultValue(0)]
		public int stars = 0;
		[DefaultValue(0)]
		public int maxLevel = 0;
		[DefaultValue(0)]
		public int levelsPerStar = 0;
		/// <summary>
		/// Starts empty, not null; Write passes an empty array on but omits a null one.
		/// </summary>
		public Resource[] levelCost = new Resource[] {};
		[DefaultValue(null)]
		public Resource unlockCost = null;
		[DefaultValue("")]
		public string sfx = string.Empty;
		/// <summary>
		/// Each requirement is optional: a null one is not written, and a missing key leaves it
		/// null.
		/// </summary>
		[DefaultValue(null)]
		public VehicleUnlockRequirementOtherVehicle requireOtherVehicle = null;
		[DefaultValue(null)]
		public VehicleUnlockRequirementPlayerLevel requirePlayerLevel = null;
		[DefaultValue(null)]
		public VehicleUnlockRequirementStat requireStat = null;
		
		public UpgradeItem() {
		}
		
		public UpgradeItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					upgradeType = (UpgradeType)_input.ReadUint();
					break;
				case 2:
					level = _input.ReadInt();
					break;
				case 3:
					stars = _input.ReadInt();
					break;
				case 4:
					maxLevel = _input.ReadInt();
					break;
				case 5:
					levelsPerStar = _input.ReadInt();
					break;
				case 6:
					levelCost = (Resource[])_input.ReadObjects(typeof(Resource));
					break;
				case 7:
					unlockCost = (Resource)_input.ReadObject(typeof(Resource));
					break;
				case 8:
					sfx = _input.ReadString();
					break;
				case 9:
					requireOtherVehicle = (VehicleUnlockRequirementOtherVehicle)_input.ReadObject(typeof(VehicleUnlockRequirementOtherVehicle));
					break;
				case 10:
					requirePlayerLevel = (VehicleUnlockRequirementPlayerLevel)_input.ReadObject(typeof(VehicleUnlockRequirementPlayerLevel));
					break;
				case 11:
					requireStat = (VehicleUnlockRequirementStat)_input.ReadObject(typeof(VehicleUnlockRequirementStat));
					break;
				default:
					// Unknown keys are skipped.
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// No id is written, unlike the templates, so an item with all defaults produces no
			// keys at all.
			if(upgradeType != UpgradeType.None) _output.Write(1, (uint)upgradeType);
			if(level != 0) _output.Write(2, level);
			if(stars != 0) _output.Write(3, stars);
			if(maxLevel != 0) _output.Write(4, maxLevel);
			if(levelsPerStar != 0) _output.Write(5, levelsPerStar);
			if(levelCost != null) _output.Write(6, levelCost);
			// Single nested objects are written with encodeType, while levelCost at key 6 is
			// written as a plain array.
			if(unlockCost != null) _output.Write(7, unlockCost, encodeType:true);
			if(!string.IsNullOrEmpty(sfx)) _output.Write(8, sfx);
			if(requireOtherVehicle != null) _output.Write(9, requireOtherVehicle, encodeType:true);
			if(requirePlayerLevel != null) _output.Write(10, requirePlayerLevel, encodeType:true);
			if(requireStat != null) _output.Write(11, requireStat, encodeType:true);
		}
	}
}
