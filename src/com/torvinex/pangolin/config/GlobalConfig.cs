/*
 * Holds the game-wide configuration record and moves it to and from a keyed binary stream. ReadKey
 * is handed one numbered key at a time and stores the matching field. Write emits the fields in
 * ascending key order and leaves out most of those that still hold their default. Fields that
 * point to other records are kept as id strings, and those strings are what gets serialized. The
 * JsonIgnore-marked properties turn the ids into objects on demand through GetDb<GameConfig>() and
 * cache them in private fields, and their setters keep each id and its cached object in step.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class GlobalConfig : RakshaItem
	{
		/// <summary>
		/// Always written under key 1, even when empty, unlike the other id and text strings below,
		/// which Write omits when they are null or empty.
		/// </summary>
		public string      id = string.Empty;
			/// <summary>
			/// A value of 0 is the default and is not written. A reader that never sees key 2 keeps
			/// whatever the field already holds.
			/// </summary>
			[System.ComponentModel.DefaultValue(0)]
		public int         SaveVersion;
			[System.ComponentModel.DefaultValue(0)]
		public int         MinimumSaveVersion;
			[System.ComponentModel.DefaultValue(0)]
		public int         StartingPremiumCurrency;
			[System.ComponentModel.DefaultValue(0)]
		public int         StartingSoftCurrency1;
			[System.ComponentModel.DefaultValue(0)]
		public int         ActiveMissionCount;
			/// <summary>
			/// Holds the id that the StartingVehicle property resolves; ReadKey and Write carry
			/// this string under key 8, not the resolved object.
			/// </summary>
			[System.ComponentModel.DefaultValue("")]
		public string      StartingVehicle_id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      PlayerUpgradeSet_id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      PlayerDataTableKeyLive = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      PlayerDataTableKeyDebug = string.Empty;
			/// <summary>
			/// The initializer, the DefaultValue attribute and the check in Write all use 600. A
			/// value of 600 is therefore never written, and a fresh instance read without key 22
			/// ends up with 600 again, so change all three together.
			/// </summary>
			[System.ComponentModel.DefaultValue(600)]
		public int         PlayerBuffPruneTime = 600;
			/// <summary>
			/// Nested record read and written as a whole object under key 12; null means absent and
			/// is skipped by Write.
			/// </summary>
			[System.ComponentModel.DefaultValue(null)]
		public BalanceConstants BalanceConstants; /// FIRST LEVEL PROP TYPE = CLASS:BalanceConstants
			[System.ComponentModel.DefaultValue("")]
		public string      TransformationLootTable_id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      InvulnerableBuff_id = string.Empty;
			[System.ComponentModel.DefaultValue(0)]
		public int         KeyRechargeSeconds;
			[System.ComponentModel.DefaultValue(0)]
		public int         StartingMaxSoftCurrency2;
		/// <summary>
		/// Starts as an empty array rather than null. Write passes key 19 on unconditionally, and
		/// ReadStrings replaces the whole array.
		/// </summary>
		public string[]    StartingMissionFlow_id = new string[0];
			[System.ComponentModel.DefaultValue(null)]
		public VideoAdConstants VideoAdConstants; /// FIRST LEVEL PROP TYPE = CLASS:VideoAdConstants
			[System.ComponentModel.DefaultValue(0)]
		public int         MaxPlayersPerRoom;
			[System.ComponentModel.DefaultValue("")]
		public string      ServerAwardedChestConfig_id = string.Empty;
		public string[]    onboardingFlows_id = new string[0];
			[System.ComponentModel.DefaultValue(0)]
		public int         MaxPremiumPerRace;
			/// <summary>
			/// A long, so key 27 is read with ReadLong; Write skips it when it equals 600, matching
			/// the initializer.
			/// </summary>
			[System.ComponentModel.DefaultValue(600)]
		public long        MaxRunLengthInSeconds = 600;
			/// <summary>
			/// Key 28 is written only when the lane count differs from 5.
			/// </summary>
			[System.ComponentModel.DefaultValue(5)]
		public int         NumLanes = 5;
			/// <summary>
			/// This float default and the ones below are compared with exact equality in Write. A
			/// value that differs from the literal even in its last bit is still written.
			/// </summary>
			[System.ComponentModel.DefaultValue(0.01f)]
		public float       PlayerLevelScoreMultiplier = 0.01f;
			[System.ComponentModel.DefaultValue(0.00066666666f)]
		public float       DistanceScoreMod = 0.00066666666f;
			[System.ComponentModel.DefaultValue(1.2f)]
		public float       ShiftingFactor = 1.2f;
		/// <summary>
		/// Array of nested records read with ReadObjects under key 32. Write skips it only when
		/// null, so an empty array is still passed to the output.
		/// </summary>
		public BotTemplate[] DefaultBots = new BotTemplate[0]; /// FIRST LEVEL PROP TYPE = CLASS:BotTemplate
			[System.ComponentModel.DefaultValue("")]
		public string      EndLevelInvulnerableBuff_id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      LoadingScreenConfig_id = string.Empty;
			[System.ComponentModel.DefaultValue(0)]
		public int         JobRechargeSeconds;
			[System.ComponentModel.DefaultValue(null)]
		public Resource    RewardForRating; /// FIRST LEVEL PROP TYPE = CLASS:Resource
			[System.ComponentModel.DefaultValue("")]
		public string      IOSRatingURL = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      AndroidRatingURL = string.Empty;
			[System.ComponentModel.DefaultValue(null)]
		public TopLeaderboardConstants TopLeaderboardConstants; /// FIRST LEVEL PROP TYPE = CLASS:TopLeaderboardConstants
			[System.ComponentModel.DefaultValue("")]
		public string      TimedBoostBuffTag_id = string.Empty;
		public string[]    PreCacheSprites = new string[0];
		public string[]    PreCacheTextures = new string[0];
		public string[]    PreCacheDialogs = new string[0];
			[System.ComponentModel.DefaultValue(0)]
		public int         ExtraPlayersToLoadInLeagueRoom;
			[System.ComponentModel.DefaultValue("")]
		public string      TermsAndConditionsUrl = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      PrivacyPolicyUrl = string.Empty;
		public string[]    Table = new string[0];
			[System.ComponentModel.DefaultValue("")]
		public string      ContinueBuff_id = string.Empty;
			[System.ComponentModel.DefaultValue(0)]
		public int         RecoveryCodeFieldMaxCharacters;
			[System.ComponentModel.DefaultValue("")]
		public string      RaceLimitedXpBuffTag_id = string.Empty;
			[System.ComponentModel.DefaultValue(0)]
		public int         EntriesToDeleteOnSwitchingTier;

		/// <summary>
		/// Parameterless constructor; the other overload passes the RakshaRoot to the base class.
		/// </summary>
		public GlobalConfig ()
		{
		}

		public GlobalConfig (RakshaRoot root) : base(root)
		{
		}

		/// <summary>
		/// Each single-reference property follows one pattern. The getter asks _IsPropertyDirty
		/// whether the cached object still fits the current id and, if not, fetches it again by id
		/// from GetDb&lt;GameConfig&gt;(). The setter stores the new object and rewrites the id.
		/// JsonIgnore keeps the resolved object out of JSON serialization, so only the id field is
		/// carried.
		/// </summary>
		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:VehicleTemplate
		public VehicleTemplate StartingVehicle
		{
			get
			{
				if(_IsPropertyDirty(_StartingVehicle, StartingVehicle_id))
				{
					_StartingVehicle = GetDb<GameConfig>().GetPlayerVehicleDatabaseById(StartingVehicle_id);
				}
				return _StartingVehicle;
			}
			set
			{
				// A null object stores an empty id, which Write then omits, so clearing the
				// property removes key 8 from the output.
				StartingVehicle_id = value == null ? string.Empty : value.id;
				_StartingVehicle = value;
			}
		}
		private VehicleTemplate _StartingVehicle;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:PlayerUpgrades
		public PlayerUpgrades PlayerUpgradeSet
		{
			get
			{
				if(_IsPropertyDirty(_PlayerUpgradeSet, PlayerUpgradeSet_id))
				{
					_PlayerUpgradeSet = GetDb<GameConfig>().GetPlayerUpgradesDatabaseById(PlayerUpgradeSet_id);
				}
				return _PlayerUpgradeSet;
			}
			set
			{
				PlayerUpgradeSet_id = value == null ? string.Empty : value.id;
				_PlayerUpgradeSet = value;
			}
		}
		private PlayerUpgrades _PlayerUpgradeSet;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:LootTableTemplate
		public LootTableTemplate TransformationLootTable
		{
			get
			{
				if(_IsPropertyDirty(_TransformationLootTable, TransformationLootTable_id))
				{
					_TransformationLootTable = GetDb<GameConfig>().GetLootTableDatabaseById(TransformationLootTable_id);
				}
				return _TransformationLootTable;
			}
			set
			{
				TransformationLootTable_id = value == null ? string.Empty : value.id;
				_TransformationLootTable = value;
			}
		}
		private LootTableTemplate _TransformationLootTable;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:BuffTemplate
		public BuffTemplate InvulnerableBuff
		{
			get
			{
				if(_IsPropertyDirty(_InvulnerableBuff, InvulnerableBuff_id))
				{
					_InvulnerableBuff = GetDb<GameConfig>().GetBuffDatabaseById(InvulnerableBuff_id);
				}
				return _InvulnerableBuff;
			}
			set
			{
				InvulnerableBuff_id = value == null ? string.Empty : value.id;
				_InvulnerableBuff = value;
			}
		}
		private BuffTemplate _InvulnerableBuff;

		/// <summary>
		/// Array references are cached differently: the getter fetches the list only while the
		/// cache is null. It is not refreshed when StartingMissionFlow_id is later replaced
		/// directly, for example by ReadKey, so assigning through this setter is what keeps the two
		/// in step.
		/// </summary>
		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:MissionTemplate
		public MissionTemplate[] StartingMissionFlow
		{
			get
			{
				if(_StartingMissionFlow == null)
				{
					_StartingMissionFlow = GetDb<GameConfig>().GetMissionDatabaseList(StartingMissionFlow_id);
				}
				return _StartingMissionFlow;
			}
			set
			{
				// _GetListIds is given o => o.id to pull each template's id into the string array
				// that gets serialized.
				StartingMissionFlow_id = _GetListIds<MissionTemplate>(value, o => o.id);
				_StartingMissionFlow = value;
			}
		}
		private MissionTemplate[] _StartingMissionFlow;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:ChestTemplate
		public ChestTemplate ServerAwardedChestConfig
		{
			get
			{
				if(_IsPropertyDirty(_ServerAwardedChestConfig, ServerAwardedChestConfig_id))
				{
					_ServerAwardedChestConfig = GetDb<GameConfig>().GetChestDatabaseById(ServerAwardedChestConfig_id);
				}
				return _ServerAwardedChestConfig;
			}
			set
			{
				ServerAwardedChestConfig_id = value == null ? string.Empty : value.id;
				_ServerAwardedChestConfig = value;
			}
		}
		private ChestTemplate _ServerAwardedChestConfig;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:OnboardingFlowTemplate
		public OnboardingFlowTemplate[] onboardingFlows
		{
			get
			{
				if(_onboardingFlows == null)
				{
					_onboardingFlows = GetDb<GameConfig>().GetOnboardingFlowsList(onboardingFlows_id);
				}
				return _onboardingFlows;
			}
			set
			{
				onboardingFlows_id = _GetListIds<OnboardingFlowTemplate>(value, o => o.id);
				_onboardingFlows = value;
			}
		}
		private OnboardingFlowTemplate[] _onboardingFlows; /// LAST LEVEL PROP TYPE = DB_OBJ:OnboardingFlowTemplate

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:BuffTemplate
		public BuffTemplate EndLevelInvulnerableBuff
		{
			get
			{
				if(_IsPropertyDirty(_EndLevelInvulnerableBuff, EndLevelInvulnerableBuff_id))
				{
					_EndLevelInvulnerableBuff = GetDb<GameConfig>().GetBuffDatabaseById(EndLevelInvulnerableBuff_id);
				}
				return _EndLevelInvulnerableBuff;
			}
			set
			{
				EndLevelInvulnerableBuff_id = value == null ? string.Empty : value.id;
				_EndLevelInvulnerableBuff = value;
			}
		}
		private BuffTemplate _EndLevelInvulnerableBuff;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:LoadingScreenConfig
		public LoadingScreenConfig LoadingScreenConfig
		{
			get
			{
				if(_IsPropertyDirty(_LoadingScreenConfig, LoadingScreenConfig_id))
				{
					_LoadingScreenConfig = GetDb<GameConfig>().GetLoadingScreenConfigById(LoadingScreenConfig_id);
				}
				return _LoadingScreenConfig;
			}
			set
			{
				LoadingScreenConfig_id = value == null ? string.Empty : value.id;
				_LoadingScreenConfig = value;
			}
		}
		private LoadingScreenConfig _LoadingScreenConfig;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:Tag
		public Tag TimedBoostBuffTag
		{
			get
			{
				if(_IsPropertyDirty(_TimedBoostBuffTag, TimedBoostBuffTag_id))
				{
					_TimedBoostBuffTag = GetDb<GameConfig>().GetTagById(TimedBoostBuffTag_id);
				}
				return _TimedBoostBuffTag;
			}
			set
			{
				TimedBoostBuffTag_id = value == null ? string.Empty : value.id;
				_TimedBoostBuffTag = value;
			}
		}
		private Tag _TimedBoostBuffTag;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:BuffTemplate
		public BuffTemplate ContinueBuff
		{
			get
			{
				if(_IsPropertyDirty(_ContinueBuff, ContinueBuff_id))
				{
					_ContinueBuff = GetDb<GameConfig>().GetBuffDatabaseById(ContinueBuff_id);
				}
				return _ContinueBuff;
			}
			set
			{
				ContinueBuff_id = value == null ? string.Empty : value.id;
				_ContinueBuff = value;
			}
		}
		private BuffTemplate _ContinueBuff;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:Tag
		public Tag RaceLimitedXpBuffTag
		{
			get
			{
				if(_IsPropertyDirty(_RaceLimitedXpBuffTag, RaceLimitedXpBuffTag_id))
				{
					_RaceLimitedXpBuffTag = GetDb<GameConfig>().GetTagById(RaceLimitedXpBuffTag_id);
				}
				return _RaceLimitedXpBuffTag;
			}
			set
			{
				RaceLimitedXpBuffTag_id = value == null ? string.Empty : value.id;
				_RaceLimitedXpBuffTag = value;
			}
		}
		private Tag _RaceLimitedXpBuffTag;

		/// <summary>
		/// Called once per key found in the input, and the key is matched by number, so keys may
		/// arrive in any order. Each case reads the same value type that Write used for that key.
		/// Fields whose key never appears keep their current values.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				SaveVersion = _input.ReadInt();
				break;
			case 3:
				MinimumSaveVersion = _input.ReadInt();
				break;
			case 4:
				StartingPremiumCurrency = _input.ReadInt();
				break;
			case 5:
				StartingSoftCurrency1 = _input.ReadInt();
				break;
			case 7:
				ActiveMissionCount = _input.ReadInt();
				break;
			case 8:
				StartingVehicle_id = _input.ReadString();
				break;
			case 9:
				PlayerUpgradeSet_id = _input.ReadString();
				break;
			case 10:
				PlayerDataTableKeyLive = _input.ReadString();
				break;
			case 11:
				PlayerDataTableKeyDebug = _input.ReadString();
				break;
			case 12:
				// Nested records are read through ReadObject with their type and cast back to it.
				BalanceConstants = (BalanceConstants) _input.ReadObject(typeof(BalanceConstants));
				break;
			case 14:
				TransformationLootTable_id = _input.ReadString();
				break;
			case 15:
				InvulnerableBuff_id = _input.ReadString();
				break;
			case 17:
				KeyRechargeSeconds = _input.ReadInt();
				break;
			case 18:
				StartingMaxSoftCurrency2 = _input.ReadInt();
				break;
			case 19:
				StartingMissionFlow_id = _input.ReadStrings();
				break;
			case 20:
				VideoAdConstants = (VideoAdConstants) _input.ReadObject(typeof(VideoAdConstants));
				break;
			case 21:
				MaxPlayersPerRoom = _input.ReadInt();
				break;
			case 22:
				// Read as a plain int under key 22; where the field sits among the declarations
				// has no bearing on its key number.
				PlayerBuffPruneTime = _input.ReadInt();
				break;
			case 23:
				ServerAwardedChestConfig_id = _input.ReadString();
				break;
			case 25:
				onboardingFlows_id = _input.ReadStrings();
				break;
			case 26:
				MaxPremiumPerRace = _input.ReadInt();
				break;
			case 27:
				MaxRunLengthInSeconds = _input.ReadLong();
				break;
			case 28:
				NumLanes = _input.ReadInt();
				break;
			case 29:
				PlayerLevelScoreMultiplier = _input.ReadFloat();
				break;
			case 30:
				DistanceScoreMod = _input.ReadFloat();
				break;
			case 31:
				ShiftingFactor = _input.ReadFloat();
				break;
			case 32:
				// ReadObjects returns the BotTemplate items for key 32, cast to the typed array.
				DefaultBots = (BotTemplate[]) _input.ReadObjects(typeof(BotTemplate));
				break;
			case 33:
				EndLevelInvulnerableBuff_id = _input.ReadString();
				break;
			case 34:
				LoadingScreenConfig_id = _input.ReadString();
				break;
			case 35:
				JobRechargeSeconds = _input.ReadInt();
				break;
			case 36:
				RewardForRating = (Resource) _input.ReadObject(typeof(Resource));
				break;
			case 37:
				IOSRatingURL = _input.ReadString();
				break;
			case 38:
				AndroidRatingURL = _input.ReadString();
				break;
			case 39:
				TopLeaderboardConstants = (TopLeaderboardConstants) _input.ReadObject(typeof(TopLeaderboardConstants));
				break;
			case 41:
				TimedBoostBuffTag_id = _input.ReadString();
				break;
			case 42:
				PreCacheSprites = _input.ReadStrings();
				break;
			case 43:
				PreCacheTextures = _input.ReadStrings();
				break;
			case 44:
				PreCacheDialogs = _input.ReadStrings();
				break;
			case 45:
				ExtraPlayersToLoadInLeagueRoom = _input.ReadInt();
				break;
			case 46:
				TermsAndConditionsUrl = _input.ReadString();
				break;
			case 47:
				PrivacyPolicyUrl = _input.ReadString();
				break;
			case 48:
				Table = _input.ReadStrings();
				break;
			case 49:
				ContinueBuff_id = _input.ReadString();
				break;
			case 50:
				RecoveryCodeFieldMaxCharacters = _input.ReadInt();
				break;
			case 51:
				RaceLimitedXpBuffTag_id = _input.ReadString();
				break;
			case 52:
				EntriesToDeleteOnSwitchingTier = _input.ReadInt();
				break;
			// Any key with no case, including unused numbers such as 6, 13, 16, 24 and 40, is
			// passed to Skip rather than read into a field. Input carrying keys this class does
			// not know still reads.
			default:
				_input.Skip();
				break;
			}
		}

		/// <summary>
		/// Writes keys in ascending order. Scalars and strings are written only when they differ
		/// from their defaults: 0, empty, null, or the initializer values such as 600, 5 and 0.01f.
		/// The id and the string arrays under keys 19, 25, 42, 43, 44 and 48 are always passed on.
		/// </summary>
		public override void Write(ProtoOutput _output)
		{
			_output.Write(1, id);
			if(SaveVersion != 0)
			{
				_output.Write(2, SaveVersion);
			}
			if(MinimumSaveVersion != 0)
			{
				_output.Write(3, MinimumSaveVersion);
			}
			if(StartingPremiumCurrency != 0)
			{
				_output.Write(4, StartingPremiumCurrency);
			}
			if(StartingSoftCurrency1 != 0)
			{
				_output.Write(5, StartingSoftCurrency1);
			}
			if(ActiveMissionCount != 0)
			{
				_output.Write(7, ActiveMissionCount);
			}
			if(!string.IsNullOrEmpty(StartingVehicle_id))
			{
				_output.Write(8, StartingVehicle_id);
			}
			if(!string.IsNullOrEmpty(PlayerUpgradeSet_id))
			{
				_output.Write(9, PlayerUpgradeSet_id);
			}
			if(!string.IsNullOrEmpty(PlayerDataTableKeyLive))
			{
				_output.Write(10, PlayerDataTableKeyLive);
			}
			if(!string.IsNullOrEmpty(PlayerDataTableKeyDebug))
			{
				_output.Write(11, PlayerDataTableKeyDebug);
			}
			if(BalanceConstants != null)
			{
				// The true argument is passed for every nested record (keys 12, 20, 36 and 39) and
				// not for the DefaultBots array.
				_output.Write(12, BalanceConstants, true);
			}
			if(!string.IsNullOrEmpty(TransformationLootTable_id))
			{
				_output.Write(14, TransformationLootTable_id);
			}
			if(!string.IsNullOrEmpty(InvulnerableBuff_id))
			{
				_output.Write(15, InvulnerableBuff_id);
			}
			if(KeyRechargeSeconds != 0)
			{
				_output.Write(17, KeyRechargeSeconds);
			}
			if(StartingMaxSoftCurrency2 != 0)
			{
				_output.Write(18, StartingMaxSoftCurrency2);
			}
			// String arrays are passed on with no null or empty check, unlike the single ids.
			_output.Write(19, StartingMissionFlow_id);
			if(this.VideoAdConstants != null)
			{
				_output.Write(20, VideoAdConstants, true);
			}
			if(MaxPlayersPerRoom != 0)
			{
				_output.Write(21, MaxPlayersPerRoom);
			}
			// Compared with 600 rather than 0 because 600 is the field's initializer, so a value
			// of 0 is written here.
			if(PlayerBuffPruneTime != 600)
			{
				_output.Write(22, PlayerBuffPruneTime);
			}
			if(!string.IsNullOrEmpty(ServerAwardedChestConfig_id))
			{
				_output.Write(23, ServerAwardedChestConfig_id);
			}
			_output.Write(25, onboardingFlows_id);
			if(MaxPremiumPerRace != 0)
			{
				_output.Write(26, MaxPremiumPerRace);
			}
			// Example: a run length of 600 is skipped, while 900 is written under key 27 as a
			// long.
			if(MaxRunLengthInSeconds != 600)
			{
				_output.Write(27, MaxRunLengthInSeconds);
			}
			if(NumLanes != 5)
			{
				_output.Write(28, NumLanes);
			}
			if(PlayerLevelScoreMultiplier != 0.01f)
			{
				_output.Write(29, PlayerLevelScoreMultiplier);
			}
			if(DistanceScoreMod != 0.00066666666f)
			{
				_output.Write(30, DistanceScoreMod);
			}
			if(ShiftingFactor != 1.2f)
			{
				_output.Write(31, ShiftingFactor);
			}
			// Null is the only case skipped; a zero-length array still goes to the output.
			if(DefaultBots != null) {
				_output.Write(32, DefaultBots);}
			if(!string.IsNullOrEmpty(EndLevelInvulnerableBuff_id))
			{
				_output.Write(33, EndLevelInvulnerableBuff_id);
			}
			if(!string.IsNullOrEmpty(LoadingScreenConfig_id))
			{
				_output.Write(34, LoadingScreenConfig_id);
			}
			if(JobRechargeSeconds != 0)
			{
				_output.Write(35, JobRechargeSeconds);
			}
			if(RewardForRating != null)
			{
				_output.Write(36, RewardForRating, true);
			}
			if(!string.IsNullOrEmpty(IOSRatingURL))
			{
				_output.Write(37, IOSRatingURL);
			}
			if(!string.IsNullOrEmpty(AndroidRatingURL))
			{
				_output.Write(38, AndroidRatingURL);
			}
			if(this.TopLeaderboardConstants != null)
			{
				_output.Write(39, TopLeaderboardConstants, true);
			}
			if(!string.IsNullOrEmpty(TimedBoostBuffTag_id))
			{
				_output.Write(41, TimedBoostBuffTag_id);
			}
			_output.Write(42, PreCacheSprites);
			_output.Write(43, PreCacheTextures);
			_output.Write(44, PreCacheDialogs);
			if(ExtraPlayersToLoadInLeagueRoom != 0)
			{
				_output.Write(45, ExtraPlayersToLoadInLeagueRoom);
			}
			if(!string.IsNullOrEmpty(TermsAndConditionsUrl))
			{
				_output.Write(46, TermsAndConditionsUrl);
			}
			if(!string.IsNullOrEmpty(PrivacyPolicyUrl))
			{
				_output.Write(47, PrivacyPolicyUrl);
			}
			_output.Write(48, Table);
			if(!string.IsNullOrEmpty(ContinueBuff_id))
			{
				_output.Write(49, ContinueBuff_id);
			}
			if(RecoveryCodeFieldMaxCharacters != 0)
			{
				_output.Write(50, RecoveryCodeFieldMaxCharacters);
			}
			if(!string.IsNullOrEmpty(RaceLimitedXpBuffTag_id))
			{
				_output.Write(51, RaceLimitedXpBuffTag_id);
			}
			if(EntriesToDeleteOnSwitchingTier != 0)
			{
				_output.Write(52, EntriesToDeleteOnSwitchingTier);
			}
		}
	}

}
