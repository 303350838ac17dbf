/*
 * Builds and sends the game's analytics events. Each public Track method creates a string-keyed
 * parameter dictionary, fills in its own event-specific keys, merges in shared groups from the
 * Add...Parameters helpers, and passes the event name and dictionary to Analytics.LogEvent. Every
 * helper writes through the indexer, so a key written twice keeps the last value instead of
 * throwing. Values are read from App.Instance and GameConfigHandler.Instance at call time, so each
 * event reflects the profile, network and config as they stand at that moment. The static
 * SessionStartTime field is the only state the class holds, and TrackSessionStart writes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.torvinex.logging;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.alliances;

/// <summary>
/// Every member is static except DoOnLoggedIn, which is an instance method and virtual so that a
/// subclass can replace how login is reported.
/// </summary>
public class PangolinAnalytics
{

	/// <summary>
	/// Holds default(DateTime) until TrackSessionStart sets it to the UTC time just before the
	/// session.start event is logged. TrackSessionEnd does not reset it.
	/// </summary>
	public static DateTime SessionStartTime;
	
	/// <summary>
	/// Reads the id from the Analytics singleton on every call instead of caching it, so it always
	/// returns the session that instance currently holds.
	/// </summary>
	public static Guid GetSessionId (){
		return Analytics.GetInstance().SessionId;
	}

	/// <summary>
	/// Reports login using the profile's server-or-local id and the same version literal that
	/// AddApplicationParameters writes. Change both literals together, or login reports and event
	/// parameters will show different versions.
	/// </summary>
	protected virtual void DoOnLoggedIn() {
		PlayerProfile profile = App.Instance.Profile;
		AnalyticsLoggerManager.instance.OnLoggedIn(profile.GetServerOrLocalClide(), "1.35.1.5168");
	}
	
    /// <summary>
    /// Uses indexer assignment, so calling this twice on one dictionary replaces both attribution
    /// keys rather than throwing.
    /// </summary>
    public static void AddAttributionParameters (Dictionary<string, object> parameters){
        parameters["attribution:id"] = AppsFlyer.getAppsFlyerId();
        parameters["attribution:provider"] = "AppsFlyer";
    }

    /// <summary>
    /// Returns a compile-time constant rather than a configured value. AddApplicationParameters is
    /// the only caller here.
    /// </summary>
    public static string GetAppId(){
		return "00000000-0000-0000-0000-000000000000";
    }
    
	/// <summary>
	/// Needs GameConfigHandler.Instance to exist, because config_version is read from it with no
	/// guard. AddClientParameters, by contrast, tolerates early startup.
	/// </summary>
	public static void AddApplicationParameters (Dictionary<string, object> parameters){
		parameters["application:app_id"] = GetAppId();
		parameters["application:app_version"] = "1.35.1.5168";
		parameters["application:config_version"] = GameConfigHandler.Instance.Version;
		parameters["application:unity_version"] = UnityEngine.Application.unityVersion;
		parameters["application:package_name"] = UnityEngine.Application.identifier;
		parameters["application:title"] = "Fastlane: Road to Revenge";
	}

	/// <summary>
	/// Handles partial startup step by step. With no App.Instance nothing is added. With no
	/// profile, the two ids are skipped but the connection key is still written.
	/// </summary>
	public static void AddClientParameters (Dictionary<string, object> parameters){
		if ( App.Instance != null )
		{
			var profile = App.Instance.Profile;
			if ( profile != null ) {
				// Both ids are written side by side, so the analytics side can join players
				// whether or not a server id has been assigned yet.
				parameters["client:player_id"] = profile.ServerClide;
				parameters["client:player_local_id"] = profile.LocalClide;
			}
			// Need to check for null as on startup we arent setup yet
			parameters["client:connection"] = (App.Instance.Network == null) ? "NetworkNotInitialised" : App.Instance.Network.State.ToString().ToLower();
		}
	}

	/// <summary>
	/// Reads variant assignments from the text after '+' in the config version. Example:
	/// "12+colors=red;;speed" gives "colors=red;;speed", which splits on ';' into ["colors=red",
	/// "", "speed"]. The empty entry is dropped, and "speed" splits into one part and is also
	/// dropped. The result is one entry, {name: colors, variant: red}. An entry such as "a=b=c"
	/// splits into three parts and is dropped too.
	/// </summary>
	public static void AddTestingParameters (Dictionary<string, object> parameters){
		string version = GameConfigHandler.Instance.Data.GetVersion();
		int variantPartIndex = version.IndexOf('+');
		// Adds no root:testing key at all when there is no '+' or when '+' is the last character.
		// Downstream data can therefore tell "no variants" apart from "variants present but none
		// valid".
		if ( variantPartIndex != -1 &&  variantPartIndex + 1 < version.Length ) {
			// We have some variant data
			string variantPart = version.Substring (variantPartIndex + 1);
			string[] variantNameVariantArrays = variantPart.Split (';');
			// ToArray runs the query immediately. If every entry is filtered out, the stored value
			// is an empty array rather than a missing key.
			parameters["root:testing"] = variantNameVariantArrays
				.Where (variantPart1 => variantPart1.Length > 0)
				.Select (variantPart1 => variantPart1.Split ('='))
				.Where (variantSplitArray => variantSplitArray.Length == 2)
				.Select (variantSplitArray => (new Dictionary<string, object> {{"name", variantSplitArray[0]}, {"variant",variantSplitArray[1]}})).ToArray ();
		}
	}
	/// <summary>
	/// Records the current vehicle's weapon and armor upgrade levels, the account-wide pickup
	/// levels, and the levels of the three transformation vehicles. The app instance, profile,
	/// garage, current vehicle and its template are all dereferenced without checks, so they must
	/// already be loaded.
	/// </summary>
	public static void AddVehicleParameters (Dictionary<string,object> parameters){
		PlayerProfile profile = App.Instance.Profile;
		VehicleProfileTO vehicle = profile.Garage.CurrentVehicle;
		VehicleTemplate template = GameConfigHandler.Instance.Data.GetPlayerVehicleDatabaseById(vehicle.Template);
		parameters["attributes:vehicle_id"] = template.id;
		// Weapon and armor levels are read per vehicle from the garage. The pickup levels below
		// come from the profile, so switching vehicles does not change them.
		parameters["attributes:main_weapon_1_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.MainWeapon1).ToString();
		parameters["attributes:main_weapon_2_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.MainWeapon2).ToString();
		parameters["attributes:side_weapon_1_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.SideWeapon1).ToString();
		parameters["attributes:side_weapon_2_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.SideWeapon2).ToString();
		parameters["attributes:side_weapon_3_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.SideWeapon3).ToString();
		parameters["attributes:armor_level"] = profile.Garage.GetUpgradeLevel(vehicle, UpgradeType.Armor).ToString();
		// Pickup1 to Pickup5 map to the nitro, magnet, repair, score multiplier and double fire
		// keys by position. Reordering these lines would change which level each key reports.
		parameters["attributes:nitro_level"] = profile.GetUpgradeLevel( UpgradeType.Pickup1 ).ToString();
		parameters["attributes:magnet_level"] = profile.GetUpgradeLevel( UpgradeType.Pickup2 ).ToString();
		parameters["attributes:repair_level"] = profile.GetUpgradeLevel( UpgradeType.Pickup3 ).ToString();
		parameters["attributes:score_multiplier_level"] = profile.GetUpgradeLevel( UpgradeType.Pickup4 ).ToString();
		parameters["attributes:double_fire_level"] = profile.GetUpgradeLevel( UpgradeType.Pickup5 ).ToString();
		// Indexes the transformation database by the body type's integer value, which assumes the
		// database is ordered to match VehicleBodyType. List.Find returns the first garage vehicle
		// with that template, or null if there is none.
		var talonTransformationVehicle = profile.Garage.Vehicles.Find( s => s.Template == GameConfigHandler.Instance.Data.TransformationVehicleDatabase[(int) VehicleBodyType.Dart].id );
		// The reported key names differ from the body type names: Dart is reported as talon,
		// Chopper as vulcan and JetPlane as tempest.
		parameters["attributes:talon_level"] = profile.Garage.GetUpgradeLevel(talonTransformationVehicle, UpgradeType.Buff).ToString();
		var vulcanTransformationVehicle = profile.Garage.Vehicles.Find( s => s.Template == GameConfigHandler.Instance.Data.TransformationVehicleDatabase[(int) VehicleBodyType.Chopper].id );
		parameters["attributes:vulcan_level"] = profile.Garage.GetUpgradeLevel(vulcanTransformationVehicle, UpgradeType.Buff).ToString();
		var superTransformationVehicle = profile.Garage.Vehicles.Find( s => s.Template == GameConfigHandler.Instance.Data.TransformationVehicleDatabase[(int) VehicleBodyType.JetPlane].id );
		parameters["attributes:tempest_level"] = profile.Garage.GetUpgradeLevel(superTransformationVehicle, UpgradeType.Buff).ToString();
	}

	/// <summary>
	/// Builds the race summary shared by race.end and race.death. The league multiplier key is
	/// written only when a league room entry is found, so it is absent for players without one.
	/// Most other values are converted to strings.
	/// </summary>
	public static void AddCommonRaceParameters(GameSessionModel gameSession, Dictionary<string, object> parameters){
		var leagueRoomEntryTemplate = GameConfigHandler.Instance.GetLeagueRoomEntry(gameSession.Player);
		if( leagueRoomEntryTemplate != null ) {
			parameters["attributes:race_league_multiplier"] = leagueRoomEntryTemplate.multiplier;
		}
		parameters["attributes:race_id"] = gameSession.RaceID.ToString();
		parameters["attributes:player_level"] = gameSession.Player.Resources.Get(ResourceType.Level).ToString();
		parameters["attributes:race_league"] = gameSession.Player.LeagueTier.ToString();
		parameters["attributes:race_position_start"] = gameSession.Player.LeaguePosition.ToString();
		parameters["attributes:race_time"] = gameSession.DriveTime.ToString();
		parameters["attributes:race_total_score"] = gameSession.ScoreTracking.TotalScore.ToString();
		parameters["attributes:race_distance_score"] = gameSession.ScoreTracking.DistanceScore.ToString();
		parameters["attributes:race_kill_score"] = gameSession.ScoreTracking.KillScore.ToString();
		parameters["attributes:race_bonus_score"] = gameSession.ScoreTracking.BonusScore.ToString();
		parameters["attributes:race_pickup_transformations"] = gameSession.Player.Stats.Get(StatType.PickupTransformation,StatScopeType.Race).ToString();
		parameters["attributes:race_pickup_speed_boost"] = gameSession.Player.Stats.Get(StatType.PickupSpeedBoost, StatScopeType.Race).ToString();
		parameters["attributes:race_pickup_score_multiplier"] = gameSession.Player.Stats.Get(StatType.PickupScoreMultiplier, StatScopeType.Race).ToString();
		parameters["attributes:vehicles_destroyed"] = gameSession.Player.Stats.Get(StatType.VehiclesDestroyed, StatScopeType.Race).ToString();
		parameters["attributes:rivals_destroyed"] = gameSession.Player.Stats.Get(StatType.RivalsKilled, StatScopeType.Race).ToString();
		parameters["attributes:race_league_boss_defeated"] = gameSession.LeaguePromotionBossDefeated.ToString();
		parameters["attributes:race_last_obstacle"] = gameSession.LastObstacleSpawned.ToString();
		parameters["attributes:race_last_obstacle_time"] = gameSession.LastObstacleSpawnTime.ToString();
		parameters["attributes:race_continues_used"] = gameSession.ContinueCount.ToString();
		parameters["attributes:race_premium_spent"] = gameSession.PremiumSpent.ToString();
		// Boost selections are written as the literal strings "True" and "False". The three
		// balance keys that follow hold the remaining quantity of the same boost resources.
		parameters["attributes:boost_megaboost"] = gameSession.Player.RaceBoosts.IsSelectedByQuantityResource(ResourceType.BoostPickupTimeIncrease) ? "True" : "False";
		parameters["attributes:boost_startnitro"] = gameSession.Player.RaceBoosts.IsSelectedByQuantityResource(ResourceType.BoostInitialNitro) ? "True" : "False";
		parameters["attributes:boost_xpdoubler"] =  gameSession.Player.RaceBoosts.IsSelectedByQuantityResource(ResourceType.BoostXpIncrease) ? "True" : "False";
		parameters["attributes:balance_megaboost"] = gameSession.Player.Resources.Get(ResourceType.BoostPickupTimeIncrease).ToString();
		parameters["attributes:balance_startnitro"] = gameSession.Player.Resources.Get(ResourceType.BoostInitialNitro).ToString();
		parameters["attributes:balance_xpdoubler"] = gameSession.Player.Resources.Get(ResourceType.BoostXpIncrease).ToString();
	}
	#region Session
	/// <summary>
	/// Writes the application, client, attribution and testing groups. It stamps SessionStartTime
	/// immediately before logging, so the recorded start is as close as possible to when the event
	/// is sent.
	/// </summary>
	public static void TrackSessionStart () {
		var eventName = "session.start";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		AddAttributionParameters (eventParameters);
		AddTestingParameters(eventParameters);
		SessionStartTime = System.DateTime.UtcNow;
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Uses the same four shared groups as session.start, plus whatever
	/// Analytics.AddSessionEndParameters contributes.
	/// </summary>
	public static void TrackSessionEnd () {
		var eventName = "session.end";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		AddAttributionParameters (eventParameters);
		AddTestingParameters(eventParameters);
		Analytics.AddSessionEndParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);

	}
	#endregion
	#region App
	/// <summary>
	/// The funnel page is written first. The helpers only write application: and client: keys, so
	/// nothing overwrites it.
	/// </summary>
	public static void TrackAppView (string appFunnelPage) {
		var eventName = "app.view";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:app_funnel_page"] = appFunnelPage;
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	public static void TrackAppCrash () {
		var eventName = "app.crash";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion
	#region Ad

	/// <summary>
	/// The offer, start and complete events share TrackAd; only the event name passed in differs.
	/// </summary>
	public static void TrackAdOffer (AdsType type, long timeRemaining, string reward) {
		var eventName = "ad.offer";
		TrackAd(eventName, type, timeRemaining, reward);
	}

	public static void TrackAdStart (AdsType type, long timeRemaining, string reward) {
		var eventName = "ad.start";
		TrackAd(eventName, type, timeRemaining, reward);
	}

	public static void TrackAdComplete(AdsType type, long timeRemaining, string reward) {
		var eventName = "ad.complete";
		TrackAd(eventName, type, timeRemaining, reward);
	}

	/// <summary>
	/// Each ad event carries the three ad attributes plus the application and client groups. Unlike
	/// the session events, it has no attribution or testing parameters.
	/// </summary>
	static void TrackAd (string eventName, AdsType type, long timeRemaining, string reward) {
		
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:ad_format"] = type;
		eventParameters["attributes:ad_time_remaining"] = timeRemaining.ToString();
		eventParameters["attributes:ad_reward"] = reward;
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	#endregion
	#region User
	/// <summary>
	/// Dereferences App.Instance.Profile directly, so it must run after the profile is loaded, even
	/// though AddClientParameters alone would tolerate a missing profile.
	/// </summary>
	public static void TrackUserProperties () {
		var eventName = "user.properties";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:player_profile_image"] = App.Instance.Profile.ProfileImage;
		eventParameters["attributes:player_language"] = DeviceSettings.Language;
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	#endregion
	#region IAP
	/// <summary>
	/// Logs only for shop items backed by an IAP chest; any other item returns early and nothing is
	/// logged. Store-side SKU details may be absent, in which case currency and price both fall
	/// back to "MissingSkuDetails". The SKU template from config has no such fallback.
	/// </summary>
	public static void TrackShopItemActivated(ShopItemTemplate itemTemplate)
	{		
		var iapChestTemplate = App.Instance.Profile.Shop.GetIapChestTemplate( itemTemplate );
		if( iapChestTemplate == null ) {
			return;
		}
		var eventName = "bundle.start";
		var skuDetails = PangolinIAP.GetSkuDetails( iapChestTemplate );	
		var skuTemplate = GameConfigHandler.Instance.Data.GetInAppPurchaseSkuDatabaseById( iapChestTemplate.sku_id );
		var eventParameters = new Dictionary<string,object>();
		eventParameters["attributes:iap_crate_id"] = iapChestTemplate.id;
		eventParameters["attributes:iap_local_currency"] = (skuDetails == null) ? "MissingSkuDetails" : skuDetails.CurrencyCode;
		eventParameters["attributes:iap_local_paid"] = (skuDetails == null) ? "MissingSkuDetails" : skuDetails.GetPriceValue();
		eventParameters["attributes:iap_sku"] = iapChestTemplate.sku_id;
		eventParameters["attributes:iap_usd_cents"] = skuTemplate.nominalUsdCentsValue;
		AddApplicationParameters (eventParameters);
		AddClientParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion
	#region Reward

	/// <summary>
	/// The item group is the runtime class name of the reward, so an instance of a subclass named
	/// ChestReward reports "ChestReward". A null reward reports "UnknownReward".
	/// </summary>
	public static void TrackReward(Reward reward, string reward_source, string item, long quantity) {
		var eventName = "reward.receive";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:ig_item"] = item;
		eventParameters["attributes:ig_item_group"] = (reward == null) ? "UnknownReward" : reward.GetType().Name;
		eventParameters["attributes:ig_item_quantity"] = quantity.ToString();
		eventParameters["attributes:reward_source"] = reward_source;
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion
	#region Race
	/// <summary>
	/// Logs race.end first, then seven race.collect events. Four are resource totals from the
	/// session, using the ResourceType overload. Three are pickup stat counts, using the string
	/// overload. One race end therefore produces eight LogEvent calls, in this order.
	/// </summary>
	public static void TrackRaceEnd(GameSessionModel gameSession) {
		var eventName = "race.end";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		AddCommonRaceParameters(gameSession, eventParameters);
		AddVehicleParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
		// Track Collects
		TrackRaceCollect(gameSession, ResourceType.SoftCurrency1, gameSession.SessionResources.Get(ResourceType.SoftCurrency1));
		TrackRaceCollect(gameSession, ResourceType.PremiumCurrency, gameSession.SessionResources.Get(ResourceType.PremiumCurrency));
		TrackRaceCollect(gameSession, ResourceType.Xp, gameSession.SessionResources.Get(ResourceType.Xp));
		TrackRaceCollect(gameSession, ResourceType.PickupCurrency1, gameSession.SessionResources.Get(ResourceType.PickupCurrency1));
		// Passing a string selects the overload that tags the item group "Pickup". Passing a
		// ResourceType selects the one that tags it "Resource".
		TrackRaceCollect(gameSession, StatType.PickupTransformation.ToString(), gameSession.Player.Stats.Get(StatType.PickupTransformation, StatScopeType.Race));
		TrackRaceCollect(gameSession, StatType.PickupScoreMultiplier.ToString(), gameSession.Player.Stats.Get(StatType.PickupScoreMultiplier, StatScopeType.Race));
		TrackRaceCollect(gameSession, StatType.PickupSpeedBoost.ToString(), gameSession.Player.Stats.Get(StatType.PickupSpeedBoost, StatScopeType.Race));
	}

	/// <summary>
	/// Carries only the application and client groups plus the race id, not the full race summary.
	/// Rows are linked back to their race.end through race_id.
	/// </summary>
	public static void TrackRaceCollect(GameSessionModel gameSession, string item, long amount){
		var eventName = "race.collect";
		var eventParameters = new Dictionary<string, object>();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		eventParameters["attributes:race_id"] = gameSession.RaceID.ToString();
		eventParameters["attributes:ig_item"] = item; 
		eventParameters["attributes:ig_item_group"] = "Pickup";
		eventParameters["attributes:ig_item_quantity"] = amount.ToString();
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// ig_item is the enum member name, so ResourceType.Xp is reported as "Xp".
	/// </summary>
	public static void TrackRaceCollect(GameSessionModel gameSession, ResourceType type, int amount) {
		var eventName = "race.collect";
		var eventParameters = new Dictionary<string, object>();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		eventParameters["attributes:race_id"] = gameSession.RaceID.ToString();
		eventParameters["attributes:ig_item"] = type.ToString(); 
		eventParameters["attributes:ig_item_group"] = "Resource";
		eventParameters["attributes:ig_item_quantity"] = amount.ToString();
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Includes the Analytics session parameters and the common race summary but not the vehicle
	/// parameters. The death cause is the damage type and id joined by an underscore, so type
	/// Missile with id 3 becomes "Missile_3".
	/// </summary>
	public static void TrackRaceDeath(GameSessionModel gameSession, DamageSource damageSource){
		var eventName = "race.death";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.AddSessionParameters(eventParameters);
		AddCommonRaceParameters(gameSession, eventParameters);
		eventParameters["attributes:race_death"] = damageSource.type + "_" + damageSource.id;
		Analytics.LogEvent(eventName, eventParameters);

	}
	#endregion
	#region InGame
	/// <summary>
	/// The quantity is always "1". The two spend keys are added only when the item has a cost, so
	/// free items have no currency keys.
	/// </summary>
	public static void TrackIGPurchase(ShopItemTemplate item) {
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:ig_item"] = item.Id;
		eventParameters["attributes:ig_item_group"] = "ShopItem";
		eventParameters["attributes:ig_item_quantity"] = "1"; // All shop items buy one of chosen item

		if ( item.Cost != null ) {
			eventParameters["attributes:ig_currency_type_spend"] = item.Cost.type.ToString();
			eventParameters["attributes:ig_currency_quantity_spend"] = item.Cost.amount.ToString();
		}
		
		TrackIGPurchase( eventParameters );
	}
	
	/// <summary>
	/// Encodes the upgrade into the item and group strings. Id "car7", category "Garage", Armor and
	/// level 4 give ig_item "car7|Armor|4" and group "Garage|Upgrade".
	/// </summary>
	public static void TrackIGPurchase(String id, String category, UpgradeType upgrade, int level, Resource cost = null) {
		var eventParameters = new Dictionary<string, object>();
		eventParameters["attributes:ig_item"] = string.Format("{0}|{1}|{2}",id,upgrade,level);
		eventParameters["attributes:ig_item_group"] = string.Format("{0}|Upgrade",category);
		eventParameters["attributes:ig_item_quantity"] = "1"; // All upgrade items buy one of chosen item

		if ( cost != null ) {
			eventParameters["attributes:ig_currency_type_spend"] = cost.type.ToString();
			eventParameters["attributes:ig_currency_quantity_spend"] = cost.amount.ToString();
		}
		TrackIGPurchase( eventParameters );
	}

	/// <summary>
	/// Reports the id unchanged and the group as "category|Purchase", with no upgrade or level
	/// parts.
	/// </summary>
	public static void TrackIGPurchase(String id, String category, Resource cost = null) {
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:ig_item"] = string.Format("{0}",id);
		eventParameters["attributes:ig_item_group"] = string.Format("{0}|Purchase",category);
		eventParameters["attributes:ig_item_quantity"] = "1"; // All purchase items buy one of chosen item

		if ( cost != null ) {
			eventParameters["attributes:ig_currency_type_spend"] = cost.type.ToString();
			eventParameters["attributes:ig_currency_quantity_spend"] = cost.amount.ToString();
		}
		TrackIGPurchase( eventParameters );
	}

	/// <summary>
	/// Reports "id|upgrade" with group "category|Unlock". It differs from the upgrade overload only
	/// by having no level argument, which is how calls choose between the two.
	/// </summary>
	public static void TrackIGPurchase(String id, String category, UpgradeType upgrade, Resource cost = null) {
		var eventParameters = new Dictionary<string, object>();
		eventParameters["attributes:ig_item"] = string.Format("{0}|{1}",id,upgrade);
		eventParameters["attributes:ig_item_group"] = string.Format("{0}|Unlock",category);
		eventParameters["attributes:ig_item_quantity"] = "1"; // All unlock items buy one of chosen item
		if ( cost != null ) {
			eventParameters["attributes:ig_currency_type_spend"] = cost.type.ToString();
			eventParameters["attributes:ig_currency_quantity_spend"] = cost.amount.ToString();
		}
		TrackIGPurchase( eventParameters );
	}

	/// <summary>
	/// Final step for every ig.purchase overload. It adds to the caller's dictionary in place, then
	/// records the current gem, cash, fuel and xp balances. Those balances are read at call time,
	/// so whether they show the amount before or after the spend depends on when the caller invokes
	/// this.
	/// </summary>
	public static void TrackIGPurchase(Dictionary<string, object> parameters) {
		var eventName = "ig.purchase";
		AddApplicationParameters (parameters);
		AddClientParameters (parameters);
		parameters["attributes:ig_gem_balance"] = App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency).ToString();
		parameters["attributes:ig_cash_balance"] = App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1).ToString();
		parameters["attributes:ig_fuel_balance"] = App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency2).ToString();
		parameters["attributes:ig_xp_balance"] = App.Instance.Profile.Resources.Get(ResourceType.Xp).ToString();
		Analytics.LogEvent(eventName, parameters);
	}
	/// <summary>
	/// Stores the missing amount, not the full price, under the spend quantity key. cost only
	/// supplies the currency type and must be non-null.
	/// </summary>
	public static void TrackInGameInsufficientPurchase(String itemId, Resource cost, int missingAmount) {
		var eventName = "ig.insufficient";
		var eventParameters = new Dictionary<string, object> ();
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		eventParameters["attributes:ig_currency_quantity_spend"] = missingAmount;
		eventParameters["attributes:ig_currency_type_spend"] = cost.type.ToString();
		eventParameters["attributes:ig_item"] = itemId;
		eventParameters["attributes:ig_item_quantity"] = "1"; // For this event, they can only be buying 1;
		Analytics.LogEvent(eventName, eventParameters);

	}
	#endregion
	#region Mission
	/// <summary>
	/// The live event id is added only when it is non-empty. The active mission count falls back to
	/// 0 if the app, profile or missions are not available yet.
	/// </summary>
	public static void TrackMissionStart (string missionId, string liveEventId)
	{
		var eventName = "mission.start";

		var eventParameters = new Dictionary<string, object> ();
        eventParameters["attributes:mission_id"] = missionId;
		
		if ( !String.IsNullOrEmpty( liveEventId )) {
	        eventParameters["attributes:live_event_id"] = liveEventId;
		}
		eventParameters["attributes:mission_active_num"] = ( App.Instance != null && App.Instance.Profile != null && App.Instance.Profile.Missions != null ) ? App.Instance.Profile.Missions.ActiveMissionCount : 0;

		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same parameters and guards as mission.start; only the event name differs.
	/// </summary>
	public static void TrackMissionComplete (string missionId, string liveEventId)
	{
		var eventName = "mission.complete";

		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:mission_id"] = missionId;

		if ( !String.IsNullOrEmpty( liveEventId )) {
			eventParameters["attributes:live_event_id"] = liveEventId;
		}
		eventParameters["attributes:mission_active_num"] = ( App.Instance != null && App.Instance.Profile != null && App.Instance.Profile.Missions != null ) ? App.Instance.Profile.Missions.ActiveMissionCount : 0;

		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same parameters and guards as mission.start, logged when a mission is claimed.
	/// </summary>
	public static void TrackMissionClaimed (string missionId, string liveEventId)
	{
		var eventName = "mission.claimed";

		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:mission_id"] = missionId;

		if ( !String.IsNullOrEmpty( liveEventId )) {
			eventParameters["attributes:live_event_id"] = liveEventId;
		}
		eventParameters["attributes:mission_active_num"] = ( App.Instance != null && App.Instance.Profile != null && App.Instance.Profile.Missions != null ) ? App.Instance.Profile.Missions.ActiveMissionCount : 0;

		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion
	
	#region Tutorial
	/// <summary>
	/// The phase number is converted to a string; the flow and phase names pass through unchanged.
	/// </summary>
	public static void TrackTutorial(string onboarding_flow_name, int tutorial_phase, string tutorial_name) {
		var eventName = "tutorial.progress";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters["attributes:tutorial_flow"] = onboarding_flow_name;
		eventParameters["attributes:tutorial_phase_id"] = tutorial_phase.ToString();
		eventParameters["attributes:tutorial_phase_name"] = tutorial_name;
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion
	
	#region Analytics Usage
    /// <summary>
    /// Includes the testing group so that a newly loaded config version's variant assignments are
    /// reported along with the change.
    /// </summary>
    public static void TrackConfigChange()
    {
	    var eventName = "config.change";
		var eventParameters = new Dictionary<string, object> ();
		AddTestingParameters(eventParameters);
	    Analytics.AddSessionParameters(eventParameters);
	    AddApplicationParameters(eventParameters);
	    AddClientParameters(eventParameters);
	    Analytics.LogEvent(eventName, eventParameters);
    }
	#endregion

	#region Apple Music
	/// <summary>
	/// Carries only the shared testing, session, application and client groups; the event name
	/// alone records the successful sync.
	/// </summary>
	public static void TrackAppleMusicSync()
	{
		var eventName = "applemusicsync.success";
		var eventParameters = new Dictionary<string, object> ();
		AddTestingParameters(eventParameters);
		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters(eventParameters);
		AddClientParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion

	#region Deeplink
	/// <summary>
	/// Passes linkref through unchanged, so the handled and redeem events for one link can be
	/// matched by that value.
	/// </summary>
	public static void TrackDeeplinkHandled(string linkref)
	{
		var eventName = "deeplinkhandled.success";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters ["attributes:linkref"] = linkref;
		AddTestingParameters(eventParameters);
		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters(eventParameters);
		AddClientParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same shape as the handled event, logged when a deep link is redeemed.
	/// </summary>
	public static void TrackDeeplinkRedeem(string linkref)
	{
		var eventName = "deeplinkredeem.success";
		var eventParameters = new Dictionary<string, object> ();
		eventParameters ["attributes:linkref"] = linkref;
		AddTestingParameters(eventParameters);
		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters(eventParameters);
		AddClientParameters(eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion

	#region Music in Game

	/// <summary>
	/// Formats the seconds with two decimals, so 12.3 becomes "12.30". The format uses the current
	/// culture, so the decimal separator can vary by device locale.
	/// </summary>
	public static void TrackMusicInterrupted(string currentTrackArtist, string currentTrackName, string skipAction, double secondsPlayedFor)
	{
		var eventParameters = new Dictionary<string, object>
		{
			{ "attributes:artist_name", currentTrackArtist },
			{ "attributes:track_name", currentTrackName },
			{ "attributes:interrupt_action", skipAction },
			{ "attributes:track_started_seconds_ago", secondsPlayedFor.ToString("0.00") }
		};
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.AddSessionParameters(eventParameters);
		Analytics.LogEvent("music.interrupt", eventParameters);
	}
	#endregion

	#region Alliances

	/// <summary>
	/// Alliance keys use the client: prefix. Their names do not clash with those from
	/// AddClientParameters, so both sets survive. The alliance and its Data must be non-null.
	/// </summary>
	public static void TrackAllianceCreated(IAlliance alliance)
	{
		var eventName = "alliance.create";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same alliance id and name keys as alliance.create, logged when the player joins an alliance.
	/// </summary>
	public static void TrackAllianceJoined(IAlliance alliance)
	{
		var eventName = "alliance.join";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// member_id identifies the member being kicked, which is separate from the acting player's id
	/// that AddClientParameters adds.
	/// </summary>
	public static void TrackAllianceMemberKicked(IAlliance alliance, string allianceMemberId)
	{
		var eventName = "alliance.kick";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;
		eventParameters["client:member_id"] = allianceMemberId;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same alliance id and name keys as the other alliance events, logged when the player leaves.
	/// </summary>
	public static void TrackAllianceLeave(IAlliance alliance)
	{
		var eventName = "alliance.leave";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// The role is passed in and stored as a plain string, with no lookup or conversion.
	/// </summary>
	public static void TrackAllianceMemberRoleUpdate(IAlliance alliance, string allianceRole)
	{
		var eventName = "alliance.role.update";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;
		eventParameters["client:alliance_role"] = allianceRole;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Logged when a join request is sent; it carries the target alliance's id and name.
	/// </summary>
	public static void TrackAllianceJoinRequested(IAlliance alliance)
	{
		var eventName = "alliance.joinrequest.sent";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Logged when a pending join request is cancelled; same keys as the request event.
	/// </summary>
	public static void TrackAllianceJoinRequestCancelled(IAlliance alliance)
	{
		var eventName = "alliance.joinrequest.cancel";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// member_id identifies the requester being accepted, alongside the acting player's own client
	/// ids.
	/// </summary>
	public static void TrackAllianceJoinRequestAccepted(IAlliance alliance, string allianceMemberId)
	{
		var eventName = "alliance.joinrequest.accept";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;
		eventParameters["client:member_id"] = allianceMemberId;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Same keys as the accept event; only the event name differs.
	/// </summary>
	public static void TrackAllianceJoinRequestRejected(IAlliance alliance, string allianceMemberId)
	{
		var eventName = "alliance.joinrequest.reject";
		var eventParameters = new Dictionary<string, object>();
		eventParameters["client:alliance_id"] = alliance.Id;
		eventParameters["client:alliance_name"] = alliance.Data.name;
		eventParameters["client:member_id"] = allianceMemberId;

		Analytics.AddSessionParameters(eventParameters);
		AddApplicationParameters (eventParameters);
		AddClientParameters (eventParameters);
		Analytics.LogEvent(eventName, eventParameters);
	}
	#endregion

}
