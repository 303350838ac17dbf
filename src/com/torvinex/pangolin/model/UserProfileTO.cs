/*
 * Keeps a player's profile as a tree of serializable records and converts it to and from a keyed
 * binary stream. ReadKey maps each key number to one field and reads its value with the matching
 * ProtoInput call, while Write emits each field under the same key number, so the two tables must
 * be changed together. Nested records such as vehicles, drones, missions and purchases are read
 * and written as their own RakshaItem types. Most fields are left out on write while they hold
 * their initial value, so a reader that finds a key missing keeps the field initializer.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.model{
public partial class UserProfileTO : raksha.RakshaItem {
	/// <summary>
	/// Neither constructor sets a field, so both leave every field at its initializer; the
	/// RakshaRoot overload only passes the root on to RakshaItem.
	/// </summary>
	public UserProfileTO() {
	}
	public UserProfileTO(RakshaRoot root) : base(root) {
	}
	
	#region keys
	
	/// <summary>
	/// Keys are written in hex here but in decimal in Write. For example, case 0x10 matches
	/// Write(16, LeagueTier) and 0x3c matches Write(60, SelectedBoosts). Numbers with no case, such
	/// as 0x5 or 0xf, reach the default branch.
	/// </summary>
	protected override void ReadKey(int _key, ProtoInput _input){
		switch(_key){
		case 0x1:
		LocalClide = _input.ReadString();
		break;
		case 0x2:
		// The Type argument and the array cast name the same element type, so they have to be
		// changed together for each object-array key.
		Resources = (com.torvinex.pangolin.config.Resource[])_input.ReadObjects(typeof(com.torvinex.pangolin.config.Resource));
		break;
		case 0x3:
		CurrentVehicleId = _input.ReadString();
		break;
		case 0x4:
		Vehicles = (VehicleProfileTO[])_input.ReadObjects(typeof(VehicleProfileTO));
		break;
		case 0x6:
		Drones = (DroneProfileTO[])_input.ReadObjects(typeof(DroneProfileTO));
		break;
		case 0x7:
		Stats = (StatEntryTO[])_input.ReadObjects(typeof(StatEntryTO));
		break;
		case 0x8:
		Name = _input.ReadString();
		break;
		case 0x9:
		ProfileImage = _input.ReadString();
		break;
		case 0xa:
		// Write leaves Version out when it is 0, so a stream without key 0xa leaves the field at
		// its initial 0.
		Version = _input.ReadInt();
		break;
		case 0xb:
		ItemUpgrades = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
		break;
		case 0xc:
		Missions = (MissionEntryTO[])_input.ReadObjects(typeof(MissionEntryTO));
		break;
		case 0xd:
		MissionRank = _input.ReadString();
		break;
		case 0xe:
		MaxKeys = _input.ReadInt();
		break;
		case 0x10:
		// LeagueTier starts at 1, not 0, and Write leaves it out only when it equals 1, so a
		// stream without key 0x10 reads back as tier 1.
		LeagueTier = _input.ReadInt();
		break;
		case 0x11:
		LeaguePosition = _input.ReadInt();
		break;
		case 0x12:
		LeagueBossKilled = _input.ReadBool();
		break;
		case 0x14:
		// String lists use ReadStrings, and Write passes these arrays on with no null or empty
		// check.
		CompletedTutorials = _input.ReadStrings();
		break;
		case 0x15:
		AvailableVehicles = _input.ReadStrings();
		break;
		case 0x16:
		CompletedMissions = _input.ReadStrings();
		break;
		case 0x17:
		VideoEvents = (VideoEntryTO[])_input.ReadObjects(typeof(VideoEntryTO));
		break;
		case 0x18:
		DayStats = (StatEntryTO[])_input.ReadObjects(typeof(StatEntryTO));
		break;
		case 0x19:
		LastSaveSecs = _input.ReadInt();
		break;
		case 0x1a:
		VideoAdsCooldown = _input.ReadInt();
		break;
		case 0x1b:
		IsBot = _input.ReadBool();
		break;
		case 0x1c:
		RegistrationDateTs = _input.ReadLong();
		break;
		case 0x1e:
		ActiveBuffs = (ActiveBuffTO[])_input.ReadObjects(typeof(ActiveBuffTO));
		break;
		case 0x1f:
		KeyChargeProgress = _input.ReadFloat();
		break;
		case 0x20:
		// ReadLongZ is paired with WriteZ for key 32 in Write, and the same pairing is used for
		// JobChargeTsMs; both sides of a pair change together.
		KeyChargeTsMs = _input.ReadLongZ();
		break;
		case 0x21:
		BoxedGachaRecords = (BoxedGachaRecordTO[])_input.ReadObjects(typeof(BoxedGachaRecordTO));
		break;
		case 0x22:
		CompletedOnboardingFlows = _input.ReadStrings();
		break;
		case 0x23:
		ServerClide = _input.ReadString();
		break;
		case 0x24:
		RequireNewName = _input.ReadBool();
		break;
		case 0x25:
		IsInMaintenanceMode = _input.ReadBool();
		break;
		case 0x26:
		JobChargeProgress = _input.ReadFloat();
		break;
		case 0x27:
		JobChargeTsMs = _input.ReadLongZ();
		break;
		case 0x28:
		Events = (EventEntryTO[])_input.ReadObjects(typeof(EventEntryTO));
		break;
		case 0x2b:
		UnlockedSkins = _input.ReadStrings();
		break;
		case 0x2d:
		CurrentVehicleTemplateId = _input.ReadString();
		break;
		case 0x2e:
		ShopItemRecords = (ShopItemRecordTO[])_input.ReadObjects(typeof(ShopItemRecordTO));
		break;
		case 0x2f:
		ShopCooldownStart = _input.ReadLong();
		break;
		case 0x30:
		UnseenSkins = _input.ReadStrings();
		break;
		case 0x31:
		CurrentSubscriptions = (CurrentSubscription[])_input.ReadObjects(typeof(CurrentSubscription));
		break;
		case 0x32:
		RedeemedDeepLinkRewards = _input.ReadStrings();
		break;
		case 0x33:
		// Counters is a single nested object read with ReadObject, not an array; it stays null
		// when key 0x33 is absent.
		Counters = (UserCounters)_input.ReadObject(typeof(UserCounters));
		break;
		case 0x34:
		DeeplinkRef = _input.ReadString();
		break;
		case 0x35:
		// SendId is an unsigned 64-bit value read with ReadUlong.
		SendId = _input.ReadUlong();
		break;
		case 0x36:
		SanitisedName = _input.ReadString();
		break;
		case 0x37:
		ShopNextOfferNotification = _input.ReadLong();
		break;
		case 0x38:
		ShopNextOfferNotificationShown = _input.ReadBool();
		break;
		case 0x39:
		PurchaseDayStats = (PurchaseDayStat[])_input.ReadObjects(typeof(PurchaseDayStat));
		break;
		case 0x3a:
		LastLoginTimes = _input.ReadLongs();
		break;
		case 0x3b:
		PurchaseRecords = (PurchaseRecord[])_input.ReadObjects(typeof(PurchaseRecord));
		break;
		case 0x3c:
		SelectedBoosts = _input.ReadStrings();
		break;
		default:
		// Any key with no case here goes to Skip instead of raising an error, so a stream with
		// extra keys still reaches the fields this class lists.
		_input.Skip();
		break;
		}
	}
	
	#endregion
	/// <summary>
	/// Keys go out in ascending order. Scalars and most strings are written only when they differ
	/// from their initial value. Object arrays are written whenever they are non-null, so the empty
	/// arrays the fields start with still reach the output call.
	/// </summary>
	public override void Write(ProtoOutput _output){
		if( !string.IsNullOrEmpty(LocalClide) ) {
			_output.Write(1,LocalClide);
		}
		if(Resources != null) {
			_output.Write(2,(ProtoItem[])Resources);
		}
		if( !string.IsNullOrEmpty(CurrentVehicleId) ) {
			_output.Write(3,CurrentVehicleId);
		}
		if(Vehicles != null) {
			_output.Write(4,(ProtoItem[])Vehicles);
		}
		if(Drones != null) {
			_output.Write(6,(ProtoItem[])Drones);
		}
		if(Stats != null) {
			_output.Write(7,(ProtoItem[])Stats);
		}
		if( !string.IsNullOrEmpty(Name) ) {
			_output.Write(8,Name);
		}
		if( !string.IsNullOrEmpty(ProfileImage) ) {
			_output.Write(9,ProfileImage);
		}
		if(Version != 0) {
			_output.Write(10,Version);
		}
		if(ItemUpgrades != null) {
			_output.Write(11,(ProtoItem[])ItemUpgrades);
		}
		if(Missions != null) {
			_output.Write(12,(ProtoItem[])Missions);
		}
		if(MissionRank!=string.Empty) {
			_output.Write(13,MissionRank);
		}
		if(MaxKeys != 0) {
			_output.Write(14,MaxKeys);
		}
		// Tier 1 is the initial value, so it is the value that is left out.
		if(LeagueTier != 1) {
			_output.Write(16,LeagueTier);
		}
		if(LeaguePosition != 0) {
			_output.Write(17,LeaguePosition);
		}
		if(LeagueBossKilled != false) {
			_output.Write(18,LeagueBossKilled);
		}
		// String arrays are handed to the writer with no guard, unlike the object arrays above.
		_output.Write(20,CompletedTutorials);
		_output.Write(21,AvailableVehicles);
		_output.Write(22,CompletedMissions);
		if(VideoEvents != null) {
			_output.Write(23,(ProtoItem[])VideoEvents);
		}
		if(DayStats != null) {
			_output.Write(24,(ProtoItem[])DayStats);
		}
		if(LastSaveSecs != 0) {
			_output.Write(25,LastSaveSecs);
		}
		if(VideoAdsCooldown != 0) {
			_output.Write(26,VideoAdsCooldown);
		}
		if(IsBot != false) {
			_output.Write(27,IsBot);
		}
		// A timestamp of 0L counts as unset and is left out.
		if(RegistrationDateTs != 0L) {
			_output.Write(28,RegistrationDateTs);
		}
		if(ActiveBuffs != null) {
			_output.Write(30,(ProtoItem[])ActiveBuffs);
		}
		if(KeyChargeProgress != 0f) {
			_output.Write(31,KeyChargeProgress);
		}
		if(KeyChargeTsMs != 0L) {
			_output.WriteZ(32,KeyChargeTsMs);
		}
		if(BoxedGachaRecords != null) {
			_output.Write(33,(ProtoItem[])BoxedGachaRecords);
		}
		_output.Write(34,CompletedOnboardingFlows);
		if( !string.IsNullOrEmpty(ServerClide) ) {
			_output.Write(35,ServerClide);
		}
		if(RequireNewName != false) {
			_output.Write(36,RequireNewName);
		}
		if(IsInMaintenanceMode != false) {
			_output.Write(37,IsInMaintenanceMode);
		}
		if(JobChargeProgress != 0f) {
			_output.Write(38,JobChargeProgress);
		}
		if(JobChargeTsMs != 0L) {
			_output.WriteZ(39,JobChargeTsMs);
		}
		if(Events != null) {
			_output.Write(40,(ProtoItem[])Events);
		}
		_output.Write(43,UnlockedSkins);
		if( !string.IsNullOrEmpty(CurrentVehicleTemplateId) ) {
			_output.Write(45,CurrentVehicleTemplateId);
		}
		if(ShopItemRecords != null) {
			_output.Write(46,(ProtoItem[])ShopItemRecords);
		}
		if(ShopCooldownStart != 0L) {
			_output.Write(47,ShopCooldownStart);
		}
		_output.Write(48,UnseenSkins);
		if(CurrentSubscriptions != null) {
			_output.Write(49,(ProtoItem[])CurrentSubscriptions);
		}
		_output.Write(50,RedeemedDeepLinkRewards);
		if(Counters != null) {
			// The nested Counters object is written under key 51 with an extra true argument that
			// the array writes do not pass.
			_output.Write(51,(ProtoItem)Counters,true);
		}
		if( !string.IsNullOrEmpty(DeeplinkRef) ) {
			_output.Write(52,DeeplinkRef);
		}
		// SendId is unsigned; comparing it with 0L still tests for zero.
		if(SendId != 0L) {
			_output.Write(53,SendId);
		}
		if( !string.IsNullOrEmpty(SanitisedName) ) {
			_output.Write(54,SanitisedName);
		}
		if(ShopNextOfferNotification != 0L) {
			_output.Write(55,ShopNextOfferNotification);
		}
		if(ShopNextOfferNotificationShown != false) {
			_output.Write(56,ShopNextOfferNotificationShown);
		}
		if(PurchaseDayStats != null) {
			_output.Write(57,(ProtoItem[])PurchaseDayStats);
		}
		// LastLoginTimes is a long array, also written without a guard.
		_output.Write(58,LastLoginTimes);
		if(PurchaseRecords != null) {
			_output.Write(59,(ProtoItem[])PurchaseRecords);
		}
		_output.Write(60,SelectedBoosts);
	}

	#region fields
	
	#region Version
	/// <summary>
	/// For most fields, the [DefaultValue] attribute, the initializer and the omit check in Write
	/// all name the same value. Changing one of them without the others makes a written and re-read
	/// profile differ from the original.
	/// </summary>
	[DefaultValue(0)]
	public int Version;
	#endregion
	#region LocalClide
	[DefaultValue("")]
	public string LocalClide = string.Empty;
	#endregion
	#region Resources
    /// <summary>
    /// Arrays start empty rather than null, so code working on a freshly built profile can loop
    /// over them without a null check.
    /// </summary>
    public Resource[] Resources = new Resource[0];
	#endregion
	#region CurrentVehicleId
	[DefaultValue("")]
	public string CurrentVehicleId = string.Empty;
	#endregion
	#region Vehicles
	public VehicleProfileTO[] Vehicles = new VehicleProfileTO[0];
	#endregion
	#region Drones
	public DroneProfileTO[] Drones = new DroneProfileTO[0];
	#endregion
	#region MissionRank
	/// <summary>
	/// MissionRank has no initializer, so it starts as null.
	/// </summary>
	[DefaultValue(null)]
	public string MissionRank;
	#endregion
	#region Stats
	public StatEntryTO[] Stats = new StatEntryTO[0];
	#endregion
	#region Name
	[DefaultValue("")]
	public string Name = string.Empty;
	#endregion
	#region ProfileImage
	[DefaultValue("")]
	public string ProfileImage = string.Empty;
	#endregion
	#region ItemUpgrades
	public UpgradeItem[] ItemUpgrades = new UpgradeItem[0];
	#endregion
	#region Missions
	public MissionEntryTO[] Missions = new MissionEntryTO[0];
	#endregion
	#region MaxKeys
	[DefaultValue(0)]
	public int MaxKeys;
	#endregion
	#region LeagueTier
	[DefaultValue(1)]
	public int LeagueTier = 1;
	#endregion
	#region LeaguePosition
	[DefaultValue(0)]
	public int LeaguePosition;
	#endregion
	#region LeagueBossKilled
	[DefaultValue(false)]
	public bool LeagueBossKilled;
	#endregion
	#region CompletedTutorials
	public string[] CompletedTutorials = new string[0];
	#endregion
	#region AvailableVehicles
	public string[] AvailableVehicles = new string[0];
	#endregion
	#region CompletedMissions
	public string[] CompletedMissions = new string[0];
	#endregion
	#region VideoEvents
	public VideoEntryTO[] VideoEvents = new VideoEntryTO[0];
	#endregion
	#region DayStats
	public StatEntryTO[] DayStats = new StatEntryTO[0];
	#endregion
	#region LastSaveSecs
	[DefaultValue(0)]
	public int LastSaveSecs;
	#endregion
	#region VideoAdsCooldown
	[DefaultValue(0)]
	public int VideoAdsCooldown;
	#endregion
	#region IsBot
	[DefaultValue(false)]
	public bool IsBot;
	#endregion
	#region RegistrationDateTs
	[DefaultValue(0L)]
	public long RegistrationDateTs;
	#endregion
	#region ActiveBuffs
	public ActiveBuffTO[] ActiveBuffs = new ActiveBuffTO[0];
	#endregion
	#region KeyChargeProgress
	[DefaultValue(0f)]
	public float KeyChargeProgress;
	#endregion
	#region KeyChargeTsMs
	[DefaultValue(0L)]
	public long KeyChargeTsMs;
	#endregion
	#region BoxedGachaRecords
	public BoxedGachaRecordTO[] BoxedGachaRecords = new BoxedGachaRecordTO[0];
	#endregion
	#region CompletedOnboardingFlows
	public string[] CompletedOnboardingFlows = new string[0];
	#endregion
	#region ServerClide
	[DefaultValue("")]
	public string ServerClide = string.Empty;
	#endregion
	#region RequireNewName
	[DefaultValue(false)]
	public bool RequireNewName;
	#endregion
	#region IsInMaintenanceMode
	[DefaultValue(false)]
	public bool IsInMaintenanceMode;
	#endregion
	#region JobChargeProgress
	[DefaultValue(0f)]
	public float JobChargeProgress;
	#endregion
	#region JobChargeTsMs
	[DefaultValue(0L)]
	public long JobChargeTsMs;
	#endregion
	#region Events
	public EventEntryTO[] Events = new EventEntryTO[0];
	#endregion
	#region UnlockedSkins
	public string[] UnlockedSkins = new string[0];
	#endregion
	#region CurrentVehicleTemplateId
	[DefaultValue("")]
	public string CurrentVehicleTemplateId = string.Empty;
	#endregion
	#region ShopItemRecords
	public ShopItemRecordTO[] ShopItemRecords = new ShopItemRecordTO[0];
	#endregion
	#region ShopCooldownStart
	[DefaultValue(0L)]
	public long ShopCooldownStart;
	#endregion
	#region UnseenSkins
	public string[] UnseenSkins = new string[0];
	#endregion
	#region CurrentSubscriptions
	public CurrentSubscription[] CurrentSubscriptions = new CurrentSubscription[0];
	#endregion
	#region RedeemedDeepLinkRewards
	public string[] RedeemedDeepLinkRewards = new string[0];
	#endregion
	#region Counters
	/// <summary>
	/// Counters is the only nested record that starts as null instead of as an empty array.
	/// </summary>
	[DefaultValue(null)]
	public UserCounters Counters;
	#endregion
	#region DeeplinkRef
	[DefaultValue("")]
	public string DeeplinkRef = string.Empty;
	#endregion
	#region SendId
	[DefaultValue(0)]
	public ulong SendId;
	#endregion
	#region SanitisedName
	[DefaultValue("")]
	public string SanitisedName = string.Empty;
	#endregion
	#region ShopNextOfferNotification
	[DefaultValue(0L)]
	public long ShopNextOfferNotification;
	#endregion
	#region ShopNextOfferNotificationShown
	[DefaultValue(false)]
	public bool ShopNextOfferNotificationShown;
	#endregion
	#region PurchaseDayStats
	public PurchaseDayStat[] PurchaseDayStats = new PurchaseDayStat[0];
	#endregion
	#region LastLoginTimes
	public long[] LastLoginTimes = new long[0];
	#endregion
	#region PurchaseRecords
	public PurchaseRecord[] PurchaseRecords = new PurchaseRecord[0];
	#endregion
	#region SelectedBoosts
	public string[] SelectedBoosts = new string[0];
	#endregion
	
	#endregion
}

}
