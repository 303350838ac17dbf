/// <summary>
/// The game's analytics fields, grouped as the event schemas use them.
/// </summary>
public static class PangolinAnalyticEvents
{
	/// <summary>
	/// Keys use the client: prefix. AllianceParameters is the only other group that does; every
	/// other group uses attributes:.
	/// </summary>
	public static class PangolinClientParameters
	{
		/// <summary>
		/// Readonly fixes only the array reference. Any code holding All can still overwrite its
		/// elements, which changes the names for every reader.
		/// </summary>
		public static readonly string[] All = { "client:player_id", "client:player_local_id", "client:connection" };
	}

	public static class RaceParameters
	{
		/// <summary>
		/// Per-race fields: start position, time and score breakdown, pickups, kills, the last
		/// obstacle met, continues and premium spent, and boost use and balances. They end with the
		/// vehicle id and its weapon and upgrade levels.
		/// </summary>
		public static readonly string[] All = {
			"attributes:race_league_multiplier", "attributes:race_id", "attributes:player_level", "attributes:race_league",
			"attributes:race_position_start", "attributes:race_time", "attributes:race_total_score", "attributes:race_distance_score",
			"attributes:race_kill_score", "attributes:race_bonus_score", "attributes:race_pickup_transformations",
			"attributes:race_pickup_speed_boost", "attributes:race_pickup_score_multiplier", "attributes:vehicles_destroyed",
			"attributes:rivals_destroyed", "attributes:race_league_boss_defeated", "attributes:race_last_obstacle",
			"attributes:race_last_obstacle_time", "attributes:race_continues_used", "attributes:race_premium_spent",
			"attributes:boost_megaboost", "attributes:boost_startnitro", "attributes:boost_xpdoubler",
			"attributes:balance_megaboost", "attributes:balance_startnitro", "attributes:balance_xpdoubler", "attributes:race_death",
			"attributes:vehicle_id", "attributes:main_weapon_1_level", "attributes:main_weapon_2_level",
			"attributes:side_weapon_1_level", "attributes:side_weapon_2_level", "attributes:side_weapon_3_level",
			"attributes:armor_level", "attributes:nitro_level", "attributes:magnet_level", "attributes:repair_level",
			"attributes:score_multiplier_level", "attributes:double_fire_level", "attributes:talon_level",
			"attributes:vulcan_level", "attributes:tempest_level",
		};
	}

	public static class InGamePurchaseParameters
	{
		/// <summary>
		/// attributes:race_id is the same key RaceParameters uses. The other fields start with ig_
		/// and describe the item, the currency spent and the currency balances.
		/// </summary>
		public static readonly string[] All = {
			"attributes:race_id", "attributes:ig_item", "attributes:ig_item_group", "attributes:ig_item_quantity",
			"attributes:ig_currency_type_spend", "attributes:ig_currency_quantity_spend", "attributes:ig_gem_balance",
			"attributes:ig_cash_balance", "attributes:ig_fuel_balance", "attributes:ig_xp_balance",
		};
	}

	public static class MissionsParameters
	{
		public static readonly string[] All = { "attributes:mission_id", "attributes:live_event_id", "attributes:mission_active_num" };
	}

	public static class TutorialParameters
	{
		public static readonly string[] All = { "attributes:tutorial_flow", "attributes:tutorial_phase_id", "attributes:tutorial_phase_name" };
	}

	public static class UserPropParameters
	{
		public static readonly string[] All = { "attributes:player_profile_image", "attributes:player_language" };
	}

	public static class RewardsParameters
	{
		public static readonly string[] All = { "attributes:reward_source" };
	}

	public static class AdParameters
	{
		public static readonly string[] All = { "attributes:ad_format", "attributes:ad_time_remaining", "attributes:ad_reward" };
	}

	public static class AppViewParameters
	{
		/// <summary>
		/// A one-entry group, like RewardsParameters and DeeplinkParameters.
		/// </summary>
		public static readonly string[] All = { "attributes:app_funnel_page" };
	}

	public static class InAppPurchaseParameters
	{
		/// <summary>
		/// The amount appears twice, as US cents and as the local amount paid with its currency.
		/// The store's order id and purchase token sit beside them.
		/// </summary>
		public static readonly string[] All = {
			"attributes:iap_sku", "attributes:iap_usd_cents", "attributes:iap_local_paid", "attributes:iap_local_currency",
			"attributes:iap_crate_id", "attributes:iap_order_id", "attributes:iap_purchase_token",
		};
	}

	public static class DeeplinkParameters
	{
		public static readonly string[] All = { "attributes:linkref" };
	}

	public static class MusicParameters
	{
		public static readonly string[] All = {
			"attributes:artist_name", "attributes:track_name", "attributes:interrupt_action", "attributes:track_started_seconds_ago",
		};
	}

	public static class AllianceParameters
	{
		/// <summary>
		/// Uses the same client: prefix as PangolinClientParameters, for the alliance id and name,
		/// the member id and the role.
		/// </summary>
		public static readonly string[] All = { "client:alliance_id", "client:alliance_name", "client:member_id", "client:alliance_role" };
	}
}
