/*
 * Defines configuration records that serialize themselves key by key, covering rewards, spawn
 * restrictions, stat conditions and requirements, subscription and system settings, tags,
 * leaderboard constants and tutorial actions. ReadKey handles one incoming key at a time. Write
 * emits fields, usually leaving out those still equal to their initializer, so an absent key on
 * read keeps the initializer value. Subclasses of Reward, Requirement and TutorialPhaseAction
 * first write their parent's fields, then their own fields as a single nested object under one
 * key, with a per-instance _rwself flag that switches ReadKey and Write into nested mode. String
 * *_id fields are the stored form of references, and matching properties resolve them lazily
 * through GetDb lookups and cache the result.
 */
using System.Linq;
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class SkinReward : Reward {
		/// <summary>
		/// True only while this instance's own nested object is being read or written. It makes
		/// ReadKey and Write handle the subclass fields instead of delegating to Reward. It is
		/// cleared afterwards so the next top-level call starts in outer mode.
		/// </summary>
		private bool _rwself;
		[DefaultValue("")]
		public string Skin_id = string.Empty;
		
		public SkinReward() {
		}
		
		public SkinReward(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		private SkinConfig _Skin;
		[JsonFx.Json.JsonIgnore]
		public SkinConfig Skin {
			// Calls the GameConfig lookup on Skin_id only when _IsPropertyDirty reports the cache
			// out of step with the id; otherwise it returns the cached object.
			get {
				if (_IsPropertyDirty(_Skin, Skin_id)) {
					_Skin = GetDb<com.torvinex.pangolin.config.GameConfig>().GetSkinConfigById(Skin_id);
				}
				return _Skin;
			}
			// Updates id and cache together. A null value stores an empty id, and Write still
			// sends that empty id because Skin_id is written unconditionally.
			set {
				Skin_id = value == null ? string.Empty : value.id;
				_Skin = value;
			}
		}

		/// <summary>
		/// Outer key 6 carries this class's nested object, and every other outer key goes to
		/// Reward. Inside the nested object, key numbering restarts at 1, so inner keys cannot
		/// clash with the base class's keys.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						Skin_id = _input.ReadString();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 6) {
				// The flag is set before ReadObject(this) so the nested keys re-enter this method
				// in nested mode. It is cleared afterwards so later outer keys reach the base
				// class again.
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		/// <summary>
		/// Writes Reward's fields, then re-enters this method through the nested write under key 6
		/// with the flag set, so the nested object holds only Skin_id. Key 6 here must match the
		/// key ReadKey tests for.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				_output.Write(1, Skin_id);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(6, this, encodeType:true);
				_rwself = false;
			}
		}
	}
	public partial class SpawnRestriction : RakshaItem {
		[JsonFx.Json.JsonIgnore]
		private EventTemplate _activeEvent;
		[DefaultValue(UpgradeType.None)]
		public UpgradeType playerUpgradeType = UpgradeType.None;
		[DefaultValue(0)]
		public int playerUpgradeLevel = 0;
		[DefaultValue(UpgradeType.None)]
		public UpgradeType playerVehicleUpgradeType = UpgradeType.None;
		[DefaultValue(0)]
		public int playerVehicleUpgradeLevel = 0;
		[DefaultValue(0)]
		public int playerVehicleLevel = 0;
		[DefaultValue(0)]
		public int playerLevel = 0;
		[DefaultValue(false)]
		public bool playerUpgradeUnlocked = false;
		[DefaultValue(false)]
		public bool playerVehicleUpgradeUnlocked = false;
		[DefaultValue(0)]
		public int dronesUnlocked = 0;
		[DefaultValue(StatType.None)]
		public StatType statType = StatType.None;
		[DefaultValue(0)]
		public int transformationsUnlocked = 0;
		[DefaultValue(0L)]
		public long statAmount = 0L;
		[DefaultValue("")]
		public string activeEvent_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private VehicleTemplate _maxActiveVehicleTemplate;
		[DefaultValue(0L)]
		public long maxActiveVehicle = 0L;
		[DefaultValue("")]
		public string maxActiveVehicleTemplate_id = string.Empty;
		/// <summary>
		/// Filled on the first read of activeMissions and then kept. Unlike the single references,
		/// it is not checked against its ids again.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private MissionTemplate[] _activeMissions;
		/// <summary>
		/// Always written under key 19, even when empty; if key 19 is absent on read, this empty
		/// array remains.
		/// </summary>
		public string[] activeMissions_id = new string[] {};
		[DefaultValue(false)]
		public bool anyEventMission = false;
		[DefaultValue("")]
		public string activePlayerBuff_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private Tag _activePlayerBuffTag;
		[DefaultValue("")]
		public string activePlayerBuffTag_id = string.Empty;
		
		public SpawnRestriction() {
		}
		
		public SpawnRestriction(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public EventTemplate activeEvent {
			get {
				if (_IsPropertyDirty(_activeEvent, activeEvent_id)) {
					_activeEvent = GetDb<com.torvinex.pangolin.config.GameConfig>().GetEventDatabaseById(activeEvent_id);
				}
				return _activeEvent;
			}
			set {
				activeEvent_id = value == null ? string.Empty : value.id;
				_activeEvent = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public VehicleTemplate maxActiveVehicleTemplate {
			get {
				if (_IsPropertyDirty(_maxActiveVehicleTemplate, maxActiveVehicleTemplate_id)) {
					_maxActiveVehicleTemplate = GetDb<com.torvinex.pangolin.config.GameConfig>().GetNpcVehicleDatabaseById(maxActiveVehicleTemplate_id);
				}
				return _maxActiveVehicleTemplate;
			}
			set {
				maxActiveVehicleTemplate_id = value == null ? string.Empty : value.id;
				_maxActiveVehicleTemplate = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public MissionTemplate[] activeMissions {
			get {
				if(_activeMissions == null) {
					_activeMissions = GetDb<com.torvinex.pangolin.config.GameConfig>().GetMissionDatabaseList(activeMissions_id);
				}
				return _activeMissions;
			}
			set {
				activeMissions_id = _GetListIds<MissionTemplate>(value, (o) => o.id);
				_activeMissions = value;
			}
		}
		[JsonFx.Json.JsonIgnore]
		private PlayerBuffTemplate _activePlayerBuff;
		[JsonFx.Json.JsonIgnore]
		public PlayerBuffTemplate activePlayerBuff {
			get {
				if (_IsPropertyDirty(_activePlayerBuff, activePlayerBuff_id)) {
					_activePlayerBuff = GetDb<com.torvinex.pangolin.config.GameConfig>().GetPlayerBuffTemplateById(activePlayerBuff_id);
				}
				return _activePlayerBuff;
			}
			set {
				// PlayerBuffTemplate exposes its key as Id rather than id, unlike the other
				// referenced types here.
				activePlayerBuff_id = value == null ? string.Empty : value.Id;
				_activePlayerBuff = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public Tag activePlayerBuffTag {
			get {
				if (_IsPropertyDirty(_activePlayerBuffTag, activePlayerBuffTag_id)) {
					_activePlayerBuffTag = GetDb<com.torvinex.pangolin.config.GameConfig>().GetTagById(activePlayerBuffTag_id);
				}
				return _activePlayerBuffTag;
			}
			set {
				activePlayerBuffTag_id = value == null ? string.Empty : value.id;
				_activePlayerBuffTag = value;
			}
		}

		/// <summary>
		/// Enum fields travel as unsigned integers and are cast back. Keys 7, 12 and 16 have no
		/// case, so like any unknown key they are skipped without error.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					playerUpgradeType = (UpgradeType)_input.ReadUint();
					break;
				case 2:
					playerUpgradeLevel = _input.ReadInt();
					break;
				case 3:
					playerVehicleUpgradeType = (UpgradeType)_input.ReadUint();
					break;
				case 4:
					playerVehicleUpgradeLevel = _input.ReadInt();
					break;
				case 5:
					playerVehicleLevel = _input.ReadInt();
					break;
				case 6:
					playerLevel = _input.ReadInt();
					break;
				case 8:
					playerUpgradeUnlocked = _input.ReadBool();
					break;
				case 9:
					playerVehicleUpgradeUnlocked = _input.ReadBool();
					break;
				case 10:
					dronesUnlocked = _input.ReadInt();
					break;
				case 11:
					statType = (StatType)_input.ReadUint();
					break;
				case 13:
					transformationsUnlocked = _input.ReadInt();
					break;
				case 14:
					statAmount = _input.ReadLong();
					break;
				case 15:
					activeEvent_id = _input.ReadString();
					break;
				case 17:
					maxActiveVehicle = _input.ReadLong();
					break;
				case 18:
					maxActiveVehicleTemplate_id = _input.ReadString();
					break;
				case 19:
					activeMissions_id = _input.ReadStrings();
					break;
				case 20:
					anyEventMission = _input.ReadBool();
					break;
				case 21:
					activePlayerBuff_id = _input.ReadString();
					break;
				case 22:
					activePlayerBuffTag_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Each field is left out when it equals its initializer, and the reader restores that
		/// value simply by not touching the field. For example, playerLevel 0 writes nothing, while
		/// playerLevel 3 writes key 6 with 3. Changing a default means changing the initializer,
		/// the DefaultValue attribute and the comparison here together.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(playerUpgradeType != UpgradeType.None) _output.Write(1, (uint)playerUpgradeType);
			if(playerUpgradeLevel != 0) _output.Write(2, playerUpgradeLevel);
			if(playerVehicleUpgradeType != UpgradeType.None) _output.Write(3, (uint)playerVehicleUpgradeType);
			if(playerVehicleUpgradeLevel != 0) _output.Write(4, playerVehicleUpgradeLevel);
			if(playerVehicleLevel != 0) _output.Write(5, playerVehicleLevel);
			if(playerLevel != 0) _output.Write(6, playerLevel);
			if(playerUpgradeUnlocked != false) _output.Write(8, playerUpgradeUnlocked);
			if(playerVehicleUpgradeUnlocked != false) _output.Write(9, playerVehicleUpgradeUnlocked);
			if(dronesUnlocked != 0) _output.Write(10, dronesUnlocked);
			if(statType != StatType.None) _output.Write(11, (uint)statType);
			if(transformationsUnlocked != 0) _output.Write(13, transformationsUnlocked);
			if(statAmount != 0L) _output.Write(14, statAmount);
			if(!string.IsNullOrEmpty(activeEvent_id)) _output.Write(15, activeEvent_id);
			if(maxActiveVehicle != 0L) _output.Write(17, maxActiveVehicle);
			if(!string.IsNullOrEmpty(maxActiveVehicleTemplate_id)) _output.Write(18, maxActiveVehicleTemplate_id);
			_output.Write(19, activeMissions_id);
			if(anyEventMission != false) _output.Write(20, anyEventMission);
			if(!string.IsNullOrEmpty(activePlayerBuff_id)) _output.Write(21, activePlayerBuff_id);
			if(!string.IsNullOrEmpty(activePlayerBuffTag_id)) _output.Write(22, activePlayerBuffTag_id);
		}
	}
	public partial class StackTraceFrameMatcher : RakshaItem {
		[DefaultValue("")]
		public string declaringType = string.Empty;
		[DefaultValue("")]
		public string methodName = string.Empty;
		
		public StackTraceFrameMatcher() {
		}
		
		public StackTraceFrameMatcher(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					declaringType = _input.ReadString();
					break;
				case 2:
					methodName = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Empty strings are not written, and a missing key leaves the field at string.Empty, so
		/// empty and absent round-trip to the same value.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(declaringType)) _output.Write(1, declaringType);
			if(!string.IsNullOrEmpty(methodName)) _output.Write(2, methodName);
		}
	}
	public partial class StartRaceAction : TutorialPhaseAction {
		/// <summary>
		/// Same nested-mode flag as in SkinReward, here paired with outer key 2.
		/// </summary>
		private bool _rwself;
		[JsonFx.Json.JsonIgnore]
		private ZoneTemplate _zoneTemplate;
		[DefaultValue("")]
		public string zoneTemplate_id = string.Empty;
		
		public StartRaceAction() {
		}
		
		public StartRaceAction(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public ZoneTemplate zoneTemplate {
			get {
				if (_IsPropertyDirty(_zoneTemplate, zoneTemplate_id)) {
					_zoneTemplate = GetDb<com.torvinex.pangolin.config.GameConfig>().GetZoneDatabaseById(zoneTemplate_id);
				}
				return _zoneTemplate;
			}
			set {
				zoneTemplate_id = value == null ? string.Empty : value.id;
				_zoneTemplate = value;
			}
		}

		/// <summary>
		/// Outer key 2 is this class's nested object, and it is the same key
		/// TutorialPhaseAction.ReadAndCreate looks for when choosing StartRaceAction. Inner key 1
		/// is the zone id.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						zoneTemplate_id = _input.ReadString();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 2) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		/// <summary>
		/// TutorialPhaseAction.Write emits nothing, so the output is only the nested object under
		/// key 2. An empty zoneTemplate_id gives an empty nested object.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(zoneTemplate_id)) _output.Write(1, zoneTemplate_id);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(2, this, encodeType:true);
				_rwself = false;
			}
		}
	}
	public partial class StatCondition : RakshaItem {
		[DefaultValue(StatType.None)]
		public StatType Stat = StatType.None;
		[DefaultValue(EqualityType.EqualTo)]
		public EqualityType Test = EqualityType.EqualTo;
		[DefaultValue(StatScopeType.Global)]
		public StatScopeType Scope = StatScopeType.Global;
		[DefaultValue(0L)]
		public long Amount = 0L;
		[DefaultValue("")]
		public string Id = string.Empty;
		
		public StatCondition() {
		}
		
		public StatCondition(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Keys start at 5; keys 1 to 4 and 6 have no case and are skipped.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 5:
					Stat = (StatType)_input.ReadUint();
					break;
				case 7:
					Test = (EqualityType)_input.ReadUint();
					break;
				case 8:
					Scope = (StatScopeType)_input.ReadUint();
					break;
				case 9:
					Amount = _input.ReadLong();
					break;
				case 10:
					Id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Test and Scope are compared against EqualTo and Global rather than zero, so those two
		/// values are the ones left out and restored from the initializers on read.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(Stat != StatType.None) _output.Write(5, (uint)Stat);
			if(Test != EqualityType.EqualTo) _output.Write(7, (uint)Test);
			if(Scope != StatScopeType.Global) _output.Write(8, (uint)Scope);
			if(Amount != 0L) _output.Write(9, Amount);
			if(!string.IsNullOrEmpty(Id)) _output.Write(10, Id);
		}
	}
	public partial class StatRequirement : Requirement {
		private bool _rwself;
		[DefaultValue(null)]
		public StatCondition StatCondition = null;
		
		public StatRequirement() {
		}
		
		public StatRequirement(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// The nested object under outer key 2 holds a single inner key 1, itself a StatCondition
		/// object read with ReadObject(typeof(StatCondition)).
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						this.StatCondition = (StatCondition)_input.ReadObject(typeof(StatCondition));
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 2) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		/// <summary>
		/// A null StatCondition is not written, so it reads back as null from the field
		/// initializer.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(this.StatCondition != null) _output.Write(1, this.StatCondition, encodeType:true);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(2, this, encodeType:true);
				_rwself = false;
			}
		}
	}
	public partial class StatReward : Reward {
		private bool _rwself;
		/// <summary>
		/// Has no DefaultValue attribute, and Write sends it every time, including StatType.None.
		/// </summary>
		public StatType stat = StatType.None;
		[DefaultValue(0L)]
		public long amount = 0L;
		[DefaultValue(StatAwardType.Set)]
		public StatAwardType awardType = StatAwardType.Set;
		
		public StatReward() {
		}
		
		public StatReward(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Outer key 8 holds the nested object, whose inner keys 1 to 3 map to stat, amount and
		/// awardType.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						stat = (StatType)_input.ReadUint();
						break;
					case 2:
						amount = _input.ReadLong();
						break;
					case 3:
						awardType = (StatAwardType)_input.ReadUint();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 8) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		/// <summary>
		/// Inside the nested object, stat is always written; amount is left out at 0 and awardType
		/// at Set.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				_output.Write(1, (uint)stat);
				if(amount != 0L) _output.Write(2, amount);
				if(awardType != StatAwardType.Set) _output.Write(3, (uint)awardType);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(8, this, encodeType:true);
				_rwself = false;
			}
		}
	}
	public partial class StringMatcher : RakshaItem {
		/// <summary>
		/// Written under key 1 on every Write, even when empty; if the key is missing on read, this
		/// empty array remains.
		/// </summary>
		public string[] requiredStrings = new string[] {};
		
		public StringMatcher() {
		}
		
		public StringMatcher(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					requiredStrings = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, requiredStrings);
		}
	}
	public partial class SubscriptionConfig : RakshaItem {
		/// <summary>
		/// Written unconditionally under key 1, even when empty.
		/// </summary>
		public string id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private ChestTemplate _periodChest;
		[DefaultValue("")]
		public string periodChest_id = string.Empty;
		/// <summary>
		/// redeemPeriod and periodRedeemLimit use the Z read and write variants and are written
		/// every time, defaults included. ReadIntZ in ReadKey and WriteZ in Write must stay paired.
		/// </summary>
		public int redeemPeriod = 86400;
		public int periodRedeemLimit = 1;
		[JsonFx.Json.JsonIgnore]
		private com.torvinex.sharedlang.Translation _name;
		[DefaultValue("")]
		public string name_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private PlayerBuffTemplate _playerBuff;
		[DefaultValue("")]
		public string playerBuff_id = string.Empty;
		
		public SubscriptionConfig() {
		}
		
		public SubscriptionConfig(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Same lazy lookup as the other references, against the chest entries in GameConfig.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		public ChestTemplate periodChest {
			get {
				if (_IsPropertyDirty(_periodChest, periodChest_id)) {
					_periodChest = GetDb<com.torvinex.pangolin.config.GameConfig>().GetChestDatabaseById(periodChest_id);
				}
				return _periodChest;
			}
			set {
				periodChest_id = value == null ? string.Empty : value.id;
				_periodChest = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public com.torvinex.sharedlang.Translation name {
			get {
				if (_IsPropertyDirty(_name, name_id)) {
					_name = GetDb<com.torvinex.sharedlang.LangConfig>().GetTranslationById(name_id);
				}
				return _name;
			}
			set {
				name_id = value == null ? string.Empty : value.id;
				_name = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public PlayerBuffTemplate playerBuff {
			get {
				if (_IsPropertyDirty(_playerBuff, playerBuff_id)) {
					_playerBuff = GetDb<com.torvinex.pangolin.config.GameConfig>().GetPlayerBuffTemplateById(playerBuff_id);
				}
				return _playerBuff;
			}
			set {
				playerBuff_id = value == null ? string.Empty : value.Id;
				_playerBuff = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					periodChest_id = _input.ReadString();
					break;
				case 3:
					redeemPeriod = _input.ReadIntZ();
					break;
				case 4:
					periodRedeemLimit = _input.ReadIntZ();
					break;
				case 5:
					name_id = _input.ReadString();
					break;
				case 6:
					playerBuff_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// id, redeemPeriod and periodRedeemLimit are always written; the three reference ids are
		/// left out when empty.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(periodChest_id)) _output.Write(2, periodChest_id);
			_output.WriteZ(3, redeemPeriod);
			_output.WriteZ(4, periodRedeemLimit);
			if(!string.IsNullOrEmpty(name_id)) _output.Write(5, name_id);
			if(!string.IsNullOrEmpty(playerBuff_id)) _output.Write(6, playerBuff_id);
		}
	}
	public partial class SubscriptionReward : Reward {
		private bool _rwself;
		[DefaultValue("")]
		public string orderId = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private SubscriptionConfig _subscriptionConfig;
		[DefaultValue("")]
		public string subscriptionConfig_id = string.Empty;
		[DefaultValue(0L)]
		public long subscriptionStartTimestamp = 0L;
		[DefaultValue(0L)]
		public long subscriptionExpiryTimestamp = 0L;
		
		public SubscriptionReward() {
		}
		
		public SubscriptionReward(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public SubscriptionConfig subscriptionConfig {
			get {
				if (_IsPropertyDirty(_subscriptionConfig, subscriptionConfig_id)) {
					_subscriptionConfig = GetDb<com.torvinex.pangolin.config.GameConfig>().GetSubscriptionConfigById(subscriptionConfig_id);
				}
				return _subscriptionConfig;
			}
			set {
				subscriptionConfig_id = value == null ? string.Empty : value.id;
				_subscriptionConfig = value;
			}
		}

		/// <summary>
		/// Outer key 7 holds the nested object; inner keys 1 to 4 are the order id, config id and
		/// the two timestamps.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						orderId = _input.ReadString();
						break;
					case 2:
						subscriptionConfig_id = _input.ReadString();
						break;
					case 3:
						// Both timestamps are read with ReadLongZ to match the WriteZ calls in
						// Write.
						subscriptionStartTimestamp = _input.ReadLongZ();
						break;
					case 4:
						subscriptionExpiryTimestamp = _input.ReadLongZ();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 7) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		/// <summary>
		/// subscriptionConfig_id is written even when empty, while orderId and the timestamps are
		/// left out at their defaults.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(orderId)) _output.Write(1, orderId);
				_output.Write(2, subscriptionConfig_id);
				if(subscriptionStartTimestamp != 0L) _output.WriteZ(3, subscriptionStartTimestamp);
				if(subscriptionExpiryTimestamp != 0L) _output.WriteZ(4, subscriptionExpiryTimestamp);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(7, this, encodeType:true);
				_rwself = false;
			}
		}
	}
	public partial class SystemConfig : RakshaItem {
		[DefaultValue(0)]
		public int MaxRewardsToFetch = 0;
		[DefaultValue(0)]
		public int ClaimedRewardTTLSeconds = 0;
		[DefaultValue(0)]
		public int MaxLeaderboardItemsPerRequest = 0;
		[DefaultValue("")]
		public string CCSEmailAddress = string.Empty;
		/// <summary>
		/// 20 here and 300000 below are both the initializer and the value Write compares against,
		/// so each must change in both places.
		/// </summary>
		[DefaultValue(20)]
		public int LogstashHistoryLength = 20;
		[DefaultValue(300000)]
		public int EventStartRandomOffset = 300000;
		public string[] UnsupportedDeviceModels = new string[] {};
		public int[] ignoredErrorCodes = new int[] {};
		public StackTraceFrameMatcher[] ignoredStackTraceMatches = new StackTraceFrameMatcher[] {};
		public StringMatcher[] ignoredMessageMatches = new StringMatcher[] {};
		
		public SystemConfig() {
		}
		
		public SystemConfig(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Object arrays are read with ReadObjects and cast to typed arrays of the element class.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					MaxRewardsToFetch = _input.ReadInt();
					break;
				case 2:
					ClaimedRewardTTLSeconds = _input.ReadInt();
					break;
				case 3:
					MaxLeaderboardItemsPerRequest = _input.ReadInt();
					break;
				case 4:
					CCSEmailAddress = _input.ReadString();
					break;
				case 5:
					LogstashHistoryLength = _input.ReadInt();
					break;
				case 6:
					EventStartRandomOffset = _input.ReadInt();
					break;
				case 7:
					UnsupportedDeviceModels = _input.ReadStrings();
					break;
				case 8:
					ignoredErrorCodes = _input.ReadInts();
					break;
				case 9:
					ignoredStackTraceMatches = (StackTraceFrameMatcher[])_input.ReadObjects(typeof(StackTraceFrameMatcher));
					break;
				case 10:
					ignoredMessageMatches = (StringMatcher[])_input.ReadObjects(typeof(StringMatcher));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Scalars are left out at their defaults. The string and int arrays under keys 7 and 8 are
		/// written every time, and the object arrays under keys 9 and 10 only when non-null.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(MaxRewardsToFetch != 0) _output.Write(1, MaxRewardsToFetch);
			if(ClaimedRewardTTLSeconds != 0) _output.Write(2, ClaimedRewardTTLSeconds);
			if(MaxLeaderboardItemsPerRequest != 0) _output.Write(3, MaxLeaderboardItemsPerRequest);
			if(!string.IsNullOrEmpty(CCSEmailAddress)) _output.Write(4, CCSEmailAddress);
			if(LogstashHistoryLength != 20) _output.Write(5, LogstashHistoryLength);
			if(EventStartRandomOffset != 300000) _output.Write(6, EventStartRandomOffset);
			_output.Write(7, UnsupportedDeviceModels);
			_output.Write(8, ignoredErrorCodes);
			if(ignoredStackTraceMatches != null)
				_output.Write(9, ignoredStackTraceMatches);
			if(ignoredMessageMatches != null)
				_output.Write(10, ignoredMessageMatches);
		}
	}
	public partial class Tag : RakshaItem {
		/// <summary>
		/// Always written under key 1, unlike the other string fields of Tag.
		/// </summary>
		public string id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private com.torvinex.sharedlang.Translation _name;
		[DefaultValue("")]
		public string name_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private com.torvinex.sharedlang.Translation _desc;
		[DefaultValue("")]
		public string desc_id = string.Empty;
		[DefaultValue("")]
		public string icon = string.Empty;
		
		public Tag() {
		}
		
		public Tag(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public com.torvinex.sharedlang.Translation name {
			get {
				if (_IsPropertyDirty(_name, name_id)) {
					_name = GetDb<com.torvinex.sharedlang.LangConfig>().GetTranslationById(name_id);
				}
				return _name;
			}
			set {
				name_id = value == null ? string.Empty : value.id;
				_name = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public com.torvinex.sharedlang.Translation desc {
			get {
				if (_IsPropertyDirty(_desc, desc_id)) {
					_desc = GetDb<com.torvinex.sharedlang.LangConfig>().GetTranslationById(desc_id);
				}
				return _desc;
			}
			set {
				desc_id = value == null ? string.Empty : value.id;
				_desc = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					name_id = _input.ReadString();
					break;
				case 3:
					desc_id = _input.ReadString();
					break;
				case 4:
					icon = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(name_id)) _output.Write(2, name_id);
			if(!string.IsNullOrEmpty(desc_id)) _output.Write(3, desc_id);
			if(!string.IsNullOrEmpty(icon)) _output.Write(4, icon);
		}
	}
	public partial class TopLeaderboardConstants : RakshaItem {
		[DefaultValue(50)]
		public int Size = 50;
		[DefaultValue(300f)]
		public float MinTimeBetweenFetches = 300f;
		[DefaultValue(50)]
		public int FetchChunkSize = 50;
		
		public TopLeaderboardConstants() {
		}
		
		public TopLeaderboardConstants(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Size = _input.ReadInt();
					break;
				case 2:
					MinTimeBetweenFetches = _input.ReadFloat();
					break;
				case 3:
					FetchChunkSize = _input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// MinTimeBetweenFetches is compared to 300f exactly, so any other float, however close, is
		/// written.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(Size != 50) _output.Write(1, Size);
			if(MinTimeBetweenFetches != 300f) _output.Write(2, MinTimeBetweenFetches);
			if(FetchChunkSize != 50) _output.Write(3, FetchChunkSize);
		}
	}
	public partial class TutorialPhaseAction : RakshaItem, DerivedRakshaItem {
		public TutorialPhaseAction() {
		}
		
		public TutorialPhaseAction(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// A base instance receiving key 2 or 3 reads that nested object into itself, and the inner
		/// keys come back through this same switch. Inner keys other than 2 and 3 are skipped.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 2:
				case 3:
					_input.ReadObject(this);
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Hides an inherited member of the same name. It picks the concrete type from the first
		/// field header that names one: key 2 gives StartRaceAction, key 3 gives OpenDialogAction,
		/// and other headers are skipped. A header of 0 stops the scan and leaves a plain
		/// TutorialPhaseAction.
		/// </summary>
		public static new TutorialPhaseAction ReadAndCreate(ProtoInput _input) {
			// The checkpoint lets the stream be rewound after the scan, so every header skipped
			// while choosing the type is read again in full.
			var oldPosition = _input.StartCheckPoint();
			TutorialPhaseAction result = null;
			while (result == null) {
				var fieldID = _input.ReadFieldHeader();
				if (fieldID == 0) break;
				switch (fieldID) {
					case 2:
						result = new StartRaceAction();
						break;
					case 3:
						result = new OpenDialogAction();
						break;
					default:
						_input.Skip();
						break;
				}
			}
			if (result == null) result = new TutorialPhaseAction();
			_input.RestoreCheckpoint(oldPosition);
			// Reads the whole message from the start into the chosen instance, whose ReadKey then
			// routes its own nested key.
			_input.ReadObject(result);
			return result;
		}

		/// <summary>
		/// Writes nothing, so subclasses calling base.Write add no outer fields before their nested
		/// object.
		/// </summary>
		public override void Write(ProtoOutput _output) {

		}
	}
}
