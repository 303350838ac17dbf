/*
 * Optional presentation fields for a mission: a background image, character, vehicle and stamp
 * sprites, an external link, two prefab names, four pickup currency names, and intro and outro
 * onboarding flows held by id. Many field names match EventTemplate's, but the key numbers are
 * separate, 1 to 14. For example, CharacterSprite is key 2 here but key 8 in EventTemplate, so the
 * two maps must not be swapped. Each flow property fetches its OnboardingFlowTemplate with
 * GetOnboardingFlowById when _IsPropertyDirty reports the cache stale, and each setter updates the
 * id and the cache together. There is no id field, and every string is optional.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class MissionEventOverrides : RakshaItem {
		[DefaultValue("")]
		public string BackgroundImage = string.Empty;
		[DefaultValue("")]
		public string CharacterSprite = string.Empty;
		[DefaultValue("")]
		public string CharacterBgSprite = string.Empty;
		[DefaultValue("")]
		public string VehicleSprite = string.Empty;
		[DefaultValue("")]
		public string MissionStampSprite = string.Empty;
		[DefaultValue("")]
		public string ExternalLinkUrl = string.Empty;
		[DefaultValue("")]
		public string EventVehiclePrefab = string.Empty;
		[DefaultValue("")]
		public string EventBigVehiclePrefab = string.Empty;
		[DefaultValue("")]
		public string PickupCurrency_General = string.Empty;
		[DefaultValue("")]
		public string PickupCurrency1 = string.Empty;
		[DefaultValue("")]
		public string PickupCurrency2 = string.Empty;
		[DefaultValue("")]
		public string PickupCurrency3 = string.Empty;
		/// <summary>
		/// Not serialised; filled from IntroFlow_id by the IntroFlow getter.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private OnboardingFlowTemplate _IntroFlow;
		/// <summary>
		/// Empty means no intro flow; it is written under key 13 only when set.
		/// </summary>
		[DefaultValue("")]
		public string IntroFlow_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private OnboardingFlowTemplate _OutroFlow;
		[DefaultValue("")]
		public string OutroFlow_id = string.Empty;
		
		public MissionEventOverrides() {
		}
		
		public MissionEventOverrides(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public OnboardingFlowTemplate IntroFlow {
			get {
				// Asks _IsPropertyDirty with the cached flow and the current id, so a changed
				// IntroFlow_id leads to a fresh lookup.
				if (_IsPropertyDirty(_IntroFlow, IntroFlow_id)) {
					_IntroFlow = GetDb<com.torvinex.pangolin.config.GameConfig>().GetOnboardingFlowById(IntroFlow_id);
				}
				return _IntroFlow;
			}
			set {
				// A null value stores an empty id, which Write then leaves out.
				IntroFlow_id = value == null ? string.Empty : value.id;
				_IntroFlow = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public OnboardingFlowTemplate OutroFlow {
			get {
				// Same lookup as IntroFlow, but for OutroFlow_id and key 14.
				if (_IsPropertyDirty(_OutroFlow, OutroFlow_id)) {
					_OutroFlow = GetDb<com.torvinex.pangolin.config.GameConfig>().GetOnboardingFlowById(OutroFlow_id);
				}
				return _OutroFlow;
			}
			set {
				OutroFlow_id = value == null ? string.Empty : value.id;
				_OutroFlow = value;
			}
		}

		/// <summary>
		/// Keys here are numbered apart from EventTemplate's.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					BackgroundImage = _input.ReadString();
					break;
				case 2:
					CharacterSprite = _input.ReadString();
					break;
				case 3:
					CharacterBgSprite = _input.ReadString();
					break;
				case 4:
					VehicleSprite = _input.ReadString();
					break;
				case 5:
					MissionStampSprite = _input.ReadString();
					break;
				case 6:
					ExternalLinkUrl = _input.ReadString();
					break;
				case 7:
					EventVehiclePrefab = _input.ReadString();
					break;
				case 8:
					EventBigVehiclePrefab = _input.ReadString();
					break;
				case 9:
					PickupCurrency_General = _input.ReadString();
					break;
				case 10:
					PickupCurrency1 = _input.ReadString();
					break;
				case 11:
					PickupCurrency2 = _input.ReadString();
					break;
				case 12:
					PickupCurrency3 = _input.ReadString();
					break;
				case 13:
					IntroFlow_id = _input.ReadString();
					break;
				case 14:
					OutroFlow_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// With every string empty, no key is written at all, since this class has no
		/// always-written id. MissionTemplate writes an instance of this class under its key 17.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(BackgroundImage)) _output.Write(1, BackgroundImage);
			if(!string.IsNullOrEmpty(CharacterSprite)) _output.Write(2, CharacterSprite);
			if(!string.IsNullOrEmpty(CharacterBgSprite)) _output.Write(3, CharacterBgSprite);
			if(!string.IsNullOrEmpty(VehicleSprite)) _output.Write(4, VehicleSprite);
			if(!string.IsNullOrEmpty(MissionStampSprite)) _output.Write(5, MissionStampSprite);
			if(!string.IsNullOrEmpty(ExternalLinkUrl)) _output.Write(6, ExternalLinkUrl);
			if(!string.IsNullOrEmpty(EventVehiclePrefab)) _output.Write(7, EventVehiclePrefab);
			if(!string.IsNullOrEmpty(EventBigVehiclePrefab)) _output.Write(8, EventBigVehiclePrefab);
			if(!string.IsNullOrEmpty(PickupCurrency_General)) _output.Write(9, PickupCurrency_General);
			if(!string.IsNullOrEmpty(PickupCurrency1)) _output.Write(10, PickupCurrency1);
			if(!string.IsNullOrEmpty(PickupCurrency2)) _output.Write(11, PickupCurrency2);
			if(!string.IsNullOrEmpty(PickupCurrency3)) _output.Write(12, PickupCurrency3);
			if(!string.IsNullOrEmpty(IntroFlow_id)) _output.Write(13, IntroFlow_id);
			if(!string.IsNullOrEmpty(OutroFlow_id)) _output.Write(14, OutroFlow_id);
		}
	}
}
