/*
 * Holds one event's configuration: display text, sprite, texture and colour names, two prefab
 * names, four pickup currency names, a minimum player level, an online-to-start flag and four
 * timestamps. It also links to missions and to intro and outro onboarding flows, but stores only
 * their ids; the linked objects are looked up in GameConfig through GetDb on first use and cached
 * in private fields that JsonIgnore keeps out of JSON. ReadKey and Write share one key map, 1 to
 * 32. Write leaves out fields still at their defaults, and ReadKey gets those back from the field
 * initialisers, so a round trip gives the same values.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class EventTemplate : RakshaItem {
		/// <summary>
		/// Has no DefaultValue and is written under key 1 even when empty, unlike the optional
		/// strings below.
		/// </summary>
		public string id = string.Empty;
		[DefaultValue(false)]
		public bool Enabled = false;
		[DefaultValue("")]
		public string Name = string.Empty;
		[DefaultValue("")]
		public string Desc = string.Empty;
		[DefaultValue("")]
		public string AllMissionsCompleted = string.Empty;
		[DefaultValue("")]
		public string EventEnded = string.Empty;
		[DefaultValue("")]
		public string Image = string.Empty;
		[DefaultValue("")]
		public string CharacterSprite = string.Empty;
		[DefaultValue("")]
		public string CharacterBgSprite = string.Empty;
		[DefaultValue("")]
		public string MissionStampSprite = string.Empty;
		[DefaultValue("")]
		public string VehicleSprite = string.Empty;
		[DefaultValue("")]
		public string CarTexture = string.Empty;
		[DefaultValue("")]
		public string Colour1 = string.Empty;
		[DefaultValue("")]
		public string Colour2 = string.Empty;
		[DefaultValue("")]
		public string Colour3 = string.Empty;
		[DefaultValue("")]
		public string DecalSprite = string.Empty;
		[DefaultValue("")]
		public string DecalTint = string.Empty;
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
		[DefaultValue(0)]
		public int MinPlayerLevel = 0;
		[DefaultValue(false)]
		public bool MustGoOnlineToStart = false;
		[DefaultValue(0L)]
		public long ShowDateMsecs = 0L;
		/// <summary>
		/// Zero means unset here and in the other three timestamps: Write omits key 27, and a read
		/// without it leaves 0.
		/// </summary>
		[DefaultValue(0L)]
		public long StartDateMsecs = 0L;
		[DefaultValue(0L)]
		public long EndDateMsecs = 0L;
		[DefaultValue(0L)]
		public long HideDateMsecs = 0L;
		/// <summary>
		/// Filled from EventMissions_id on the first get of EventMissions; it stays null until
		/// then.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private MissionTemplate[] _EventMissions;
		/// <summary>
		/// The serialised form of EventMissions; key 30 is written even when this array is empty.
		/// </summary>
		public string[] EventMissions_id = new string[] {};
		[JsonFx.Json.JsonIgnore]
		private OnboardingFlowTemplate _IntroFlow;
		[DefaultValue("")]
		public string IntroFlow_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private OnboardingFlowTemplate _OutroFlow;
		[DefaultValue("")]
		public string OutroFlow_id = string.Empty;
		
		public EventTemplate() {
		}
		
		public EventTemplate(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// The cache is rebuilt only while it is null, so a later direct change to EventMissions_id
		/// is not seen here. Assign through the setter to change both. IntroFlow and OutroFlow
		/// instead ask _IsPropertyDirty with the cache and the current id.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		public MissionTemplate[] EventMissions {
			get {
				if(_EventMissions == null) {
					_EventMissions = GetDb<com.torvinex.pangolin.config.GameConfig>().GetMissionDatabaseList(EventMissions_id);
				}
				return _EventMissions;
			}
			set {
				// Each mission's id is taken through _GetListIds, so the ids written under key 30
				// match the array cached on the next line.
				EventMissions_id = _GetListIds<MissionTemplate>(value, (o) => o.id);
				_EventMissions = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public OnboardingFlowTemplate IntroFlow {
			get {
				// Reloads only when _IsPropertyDirty reports the cache stale for IntroFlow_id.
				// Otherwise it returns the object already held.
				if (_IsPropertyDirty(_IntroFlow, IntroFlow_id)) {
					_IntroFlow = GetDb<com.torvinex.pangolin.config.GameConfig>().GetOnboardingFlowById(IntroFlow_id);
				}
				return _IntroFlow;
			}
			set {
				// A null flow empties IntroFlow_id, so Write then leaves out key 31.
				IntroFlow_id = value == null ? string.Empty : value.id;
				_IntroFlow = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public OnboardingFlowTemplate OutroFlow {
			get {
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
		/// Returns StartDateMsecs as stored, with no conversion; it is 0 when key 27 was never
		/// read.
		/// </summary>
		public long GetStartDate() {
			return StartDateMsecs;
		}

		/// <summary>
		/// Handles one key at a time. Each case reads one value of its field's type, and its number
		/// must match the one Write uses for that field.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Enabled = _input.ReadBool();
					break;
				case 3:
					Name = _input.ReadString();
					break;
				case 4:
					Desc = _input.ReadString();
					break;
				case 5:
					AllMissionsCompleted = _input.ReadString();
					break;
				case 6:
					EventEnded = _input.ReadString();
					break;
				case 7:
					Image = _input.ReadString();
					break;
				case 8:
					CharacterSprite = _input.ReadString();
					break;
				case 9:
					CharacterBgSprite = _input.ReadString();
					break;
				case 10:
					MissionStampSprite = _input.ReadString();
					break;
				case 11:
					VehicleSprite = _input.ReadString();
					break;
				case 12:
					CarTexture = _input.ReadString();
					break;
				case 13:
					Colour1 = _input.ReadString();
					break;
				case 14:
					Colour2 = _input.ReadString();
					break;
				case 15:
					Colour3 = _input.ReadString();
					break;
				case 16:
					DecalSprite = _input.ReadString();
					break;
				case 17:
					DecalTint = _input.ReadString();
					break;
				case 18:
					EventVehiclePrefab = _input.ReadString();
					break;
				case 19:
					EventBigVehiclePrefab = _input.ReadString();
					break;
				case 20:
					PickupCurrency_General = _input.ReadString();
					break;
				case 21:
					PickupCurrency1 = _input.ReadString();
					break;
				case 22:
					PickupCurrency2 = _input.ReadString();
					break;
				case 23:
					PickupCurrency3 = _input.ReadString();
					break;
				case 24:
					MinPlayerLevel = _input.ReadInt();
					break;
				case 25:
					MustGoOnlineToStart = _input.ReadBool();
					break;
				case 26:
					ShowDateMsecs = _input.ReadLong();
					break;
				case 27:
					StartDateMsecs = _input.ReadLong();
					break;
				case 28:
					EndDateMsecs = _input.ReadLong();
					break;
				case 29:
					HideDateMsecs = _input.ReadLong();
					break;
				case 30:
					// Replaces the whole id array but does not clear _EventMissions, so a cache
					// built before this read is kept.
					EventMissions_id = _input.ReadStrings();
					break;
				case 31:
					IntroFlow_id = _input.ReadString();
					break;
				case 32:
					OutroFlow_id = _input.ReadString();
					break;
				// Unknown keys are skipped rather than rejected, so data with extra keys still
				// loads.
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Writes keys in ascending order. With only an id set, the output is key 1 plus key 30
		/// with an empty array.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// Only true is written; a missing key 2 reads back as the false initialiser.
			if(Enabled != false) _output.Write(2, Enabled);
			if(!string.IsNullOrEmpty(Name)) _output.Write(3, Name);
			if(!string.IsNullOrEmpty(Desc)) _output.Write(4, Desc);
			if(!string.IsNullOrEmpty(AllMissionsCompleted)) _output.Write(5, AllMissionsCompleted);
			if(!string.IsNullOrEmpty(EventEnded)) _output.Write(6, EventEnded);
			if(!string.IsNullOrEmpty(Image)) _output.Write(7, Image);
			if(!string.IsNullOrEmpty(CharacterSprite)) _output.Write(8, CharacterSprite);
			if(!string.IsNullOrEmpty(CharacterBgSprite)) _output.Write(9, CharacterBgSprite);
			if(!string.IsNullOrEmpty(MissionStampSprite)) _output.Write(10, MissionStampSprite);
			if(!string.IsNullOrEmpty(VehicleSprite)) _output.Write(11, VehicleSprite);
			if(!string.IsNullOrEmpty(CarTexture)) _output.Write(12, CarTexture);
			if(!string.IsNullOrEmpty(Colour1)) _output.Write(13, Colour1);
			if(!string.IsNullOrEmpty(Colour2)) _output.Write(14, Colour2);
			if(!string.IsNullOrEmpty(Colour3)) _output.Write(15, Colour3);
			if(!string.IsNullOrEmpty(DecalSprite)) _output.Write(16, DecalSprite);
			if(!string.IsNullOrEmpty(DecalTint)) _output.Write(17, DecalTint);
			if(!string.IsNullOrEmpty(EventVehiclePrefab)) _output.Write(18, EventVehiclePrefab);
			if(!string.IsNullOrEmpty(EventBigVehiclePrefab)) _output.Write(19, EventBigVehiclePrefab);
			if(!string.IsNullOrEmpty(PickupCurrency_General)) _output.Write(20, PickupCurrency_General);
			if(!string.IsNullOrEmpty(PickupCurrency1)) _output.Write(21, PickupCurrency1);
			if(!string.IsNullOrEmpty(PickupCurrency2)) _output.Write(22, PickupCurrency2);
			if(!string.IsNullOrEmpty(PickupCurrency3)) _output.Write(23, PickupCurrency3);
			if(MinPlayerLevel != 0) _output.Write(24, MinPlayerLevel);
			if(MustGoOnlineToStart != false) _output.Write(25, MustGoOnlineToStart);
			if(ShowDateMsecs != 0L) _output.Write(26, ShowDateMsecs);
			if(StartDateMsecs != 0L) _output.Write(27, StartDateMsecs);
			if(EndDateMsecs != 0L) _output.Write(28, EndDateMsecs);
			if(HideDateMsecs != 0L) _output.Write(29, HideDateMsecs);
			// Written unconditionally, so an empty mission list still produces a key 30 entry.
			_output.Write(30, EventMissions_id);
			if(!string.IsNullOrEmpty(IntroFlow_id)) _output.Write(31, IntroFlow_id);
			if(!string.IsNullOrEmpty(OutroFlow_id)) _output.Write(32, OutroFlow_id);
		}
	}
}
