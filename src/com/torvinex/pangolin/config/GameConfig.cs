/*
 * Holds the game's configuration tables as typed arrays, reads and writes them as numbered fields,
 * and offers id lookups backed by lazily built caches. Each table has a public array, a private
 * ArrayByIdCache, a by-id getter and two batch getters that call the by-id getter once per
 * requested id. A by-id getter rebuilds its cache from the current array whenever the cache is
 * null or IsValidFor rejects that array. An array replaced through ReadKey or by direct assignment
 * is therefore checked at the next lookup, not when it is assigned. ReadKey and Write share field
 * numbers, and Write skips null members and values equal to their defaults.
 */
using System;

using raksha;

namespace com.torvinex.pangolin.config {
    /// <summary>
    /// Each table below has a public array, filled by ReadKey or by a caller, a private cache keyed
    /// by each element's id, and three getters. Nothing in this class locks, and the by-id getters
    /// write their cache fields while answering what look like plain reads.
    /// </summary>
    public class GameConfig : RakshaDatabase {
        /// <summary>
        /// Cache for WeaponDatabase, null until GetWeaponDatabaseById first runs with a non-null
        /// id. From here down, each cache field is written only by its own by-id getter. It is
        /// built from the array it indexes, so the getter can ask IsValidFor whether it still fits
        /// whatever array the public field holds at lookup time.
        /// </summary>
        ArrayByIdCache weaponDatabasesById;
        ArrayByIdCache playerVehicleDatabasesById;
        ArrayByIdCache roadChunkDatabasesById;
        ArrayByIdCache projectileDatabasesById;
        ArrayByIdCache pickupDatabasesById;
        ArrayByIdCache lootTableDatabasesById;
        ArrayByIdCache buffDatabasesById;
        ArrayByIdCache obstacleDatabasesById;
        ArrayByIdCache obstacleSequenceDatabasesById;
        ArrayByIdCache npcVehicleDatabasesById;
        ArrayByIdCache moveSequenceDatabasesById;
        ArrayByIdCache weaponProgressionDatabasesById;
        ArrayByIdCache droneDatabasesById;
        ArrayByIdCache bossVehicleDatabasesById;
        ArrayByIdCache destructionDatabasesById;
        ArrayByIdCache roadOverlayDatabasesById;
        ArrayByIdCache playerUpgradesDatabasesById;
        ArrayByIdCache rivalVehicleDatabasesById;
        ArrayByIdCache missionDatabasesById;
        ArrayByIdCache missionRankDatabasesById;
        ArrayByIdCache transformationVehicleDatabasesById;
        ArrayByIdCache zoneDatabasesById;
        ArrayByIdCache zoneFaunaDatabasesById;
        ArrayByIdCache playerLevelDatabasesById;
        ArrayByIdCache featureFlagDatabasesById;
        ArrayByIdCache leagueRoomDatabasesById;
        ArrayByIdCache leagueBossVehicleDatabasesById;
        ArrayByIdCache tutorialDatabasesById;
        ArrayByIdCache videoEventDatabasesById;
        ArrayByIdCache chestDatabasesById;
        /// <summary>
        /// This cache and the ones for ShopItems and ChestTemplateItems are keyed by an Id
        /// property. The other caches use a lower-case id.
        /// </summary>
        ArrayByIdCache playerBuffTemplatesById;
        ArrayByIdCache shopItemsById;
        ArrayByIdCache tutorialPhasesById;
        ArrayByIdCache onboardingFlowsById;
        ArrayByIdCache inAppPurchaseSkuDatabasesById;
        ArrayByIdCache inAppPurchaseChestDatabasesById;
        ArrayByIdCache localNotificationsById;
        ArrayByIdCache loadingScreenConfigsById;
        ArrayByIdCache eventDatabasesById;
        ArrayByIdCache skinConfigsById;
        ArrayByIdCache chestTemplateItemsById;
        ArrayByIdCache subscriptionConfigsById;
        ArrayByIdCache deeplinkRewardsById;
        ArrayByIdCache tagsById;
        ArrayByIdCache crewLogosById;
        ArrayByIdCache deviceModelUIsById;
        ArrayByIdCache requirementDatabasesById;
        ArrayByIdCache raceBoostTemplatesById;
        /// <summary>
        /// Tables start as empty arrays, not null, so the getters can read Length on a fresh
        /// instance without throwing. ReadKey replaces a whole array and never appends to it.
        /// </summary>
        public WeaponTemplate[] WeaponDatabase = new WeaponTemplate[0];
        /// <summary>
        /// One of six VehicleTemplate tables, with the NPC, boss, rival, transformation and league
        /// boss ones. Each has its own cache and field number, so the same id can resolve to
        /// different templates in different tables.
        /// </summary>
        public VehicleTemplate[] PlayerVehicleDatabase = new VehicleTemplate[0];
        public RoadChunkTemplate[] RoadChunkDatabase = new RoadChunkTemplate[0];
        public ProjectileTemplate[] ProjectileDatabase = new ProjectileTemplate[0];
        public PickupTemplate[] PickupDatabase = new PickupTemplate[0];
        public LootTableTemplate[] LootTableDatabase = new LootTableTemplate[0];
        public BuffTemplate[] BuffDatabase = new BuffTemplate[0];
        public ObstacleTemplate[] ObstacleDatabase = new ObstacleTemplate[0];
        public ObstacleSequenceTemplate[] ObstacleSequenceDatabase = new ObstacleSequenceTemplate[0];
        /// <summary>
        /// Field 10. It has the same element type as PlayerVehicleDatabase, but its getter only
        /// ever searches this array.
        /// </summary>
        public VehicleTemplate[] NpcVehicleDatabase = new VehicleTemplate[0];
        public MoveSequenceTemplate[] MoveSequenceDatabase = new MoveSequenceTemplate[0];
        public WeaponProgressionTemplate[] WeaponProgressionDatabase = new WeaponProgressionTemplate[0];
        public DroneTemplate[] DroneDatabase = new DroneTemplate[0];
        public VehicleTemplate[] BossVehicleDatabase = new VehicleTemplate[0];
        public DestructionTemplate[] DestructionDatabase = new DestructionTemplate[0];
        /// <summary>
        /// Shares RoadChunkTemplate with RoadChunkDatabase, but it is read and written under field
        /// 16 instead of 3 and is indexed by its own cache.
        /// </summary>
        public RoadChunkTemplate[] RoadOverlayDatabase = new RoadChunkTemplate[0];
        public PlayerUpgrades[] PlayerUpgradesDatabase = new PlayerUpgrades[0];
        public VehicleTemplate[] RivalVehicleDatabase = new VehicleTemplate[0];
        public MissionTemplate[] MissionDatabase = new MissionTemplate[0];
        public MissionRankTemplate[] MissionRankDatabase = new MissionRankTemplate[0];
        public VehicleTemplate[] TransformationVehicleDatabase = new VehicleTemplate[0];
        public ZoneTemplate[] ZoneDatabase = new ZoneTemplate[0];
        public ZoneFaunaTemplate[] ZoneFaunaDatabase = new ZoneFaunaTemplate[0];
        public PlayerLevelTemplate[] PlayerLevelDatabase = new PlayerLevelTemplate[0];
        public FeatureFlag[] FeatureFlagDatabase = new FeatureFlag[0];
        public LeagueRoomTemplate[] LeagueRoomDatabase = new LeagueRoomTemplate[0];
        public VehicleTemplate[] LeagueBossVehicleDatabase = new VehicleTemplate[0];
        public TutorialTemplate[] TutorialDatabase = new TutorialTemplate[0];
        public VideoEventTemplate[] VideoEventDatabase = new VideoEventTemplate[0];
        public ChestTemplate[] ChestDatabase = new ChestTemplate[0];
        /// <summary>
        /// The field has the same name as its type. Inside this class, PlayerBuffTemplate[i]
        /// indexes this field while typeof(PlayerBuffTemplate) names the type, and C# resolves each
        /// use from context.
        /// </summary>
        public PlayerBuffTemplate[] PlayerBuffTemplate = new PlayerBuffTemplate[0];
        public ShopItemTemplate[] ShopItems = new ShopItemTemplate[0];
        public TutorialPhaseTemplate[] TutorialPhases = new TutorialPhaseTemplate[0];
        public OnboardingFlowTemplate[] OnboardingFlows = new OnboardingFlowTemplate[0];
        public InAppPurchaseSkuTemplate[] InAppPurchaseSkuDatabase = new InAppPurchaseSkuTemplate[0];
        public InAppPurchaseChestTemplate[] InAppPurchaseChestDatabase = new InAppPurchaseChestTemplate[0];
        public LocalNotificationConfig[] LocalNotifications = new LocalNotificationConfig[0];
        /// <summary>
        /// Another field named after its type. In GetLoadingScreenConfigById the declaration
        /// LoadingScreenConfig item uses the type, and LoadingScreenConfig[i] uses this field.
        /// </summary>
        public LoadingScreenConfig[] LoadingScreenConfig = new LoadingScreenConfig[0];
        public EventTemplate[] EventDatabase = new EventTemplate[0];
        public SkinConfig[] SkinConfigs = new SkinConfig[0];
        /// <summary>
        /// Reward elements are read with Reward.ReadAndCreate handed to ReadObjects under field 41.
        /// Lookups key them by their Id property.
        /// </summary>
        public Reward[] ChestTemplateItems = new Reward[0];
        public SubscriptionConfig[] SubscriptionConfigs = new SubscriptionConfig[0];
        public DeeplinkReward[] DeeplinkRewards = new DeeplinkReward[0];
        public Tag[] Tags = new Tag[0];
        public CrewLogoConfig[] CrewLogos = new CrewLogoConfig[0];
        public DeviceUiConfig[] DeviceModelUI = new DeviceUiConfig[0];
        /// <summary>
        /// Read under field 47 through Requirement.ReadAndCreate. It is the second table, after
        /// ChestTemplateItems, whose ReadKey case passes a creation method to ReadObjects.
        /// </summary>
        public Requirement[] RequirementDatabase = new Requirement[0];
        public RaceBoostTemplate[] RaceBoostTemplates = new RaceBoostTemplate[0];
        /// <summary>
        /// DefaultValueAttribute only records metadata, and the field starts as the ordinary null
        /// default. Write sends NewsConfig under field 101 only when it is not null.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NewsConfig NewsConfig;
        /// <summary>
        /// Field 102. Like every single-object config in this class, Write leaves it out while it
        /// is null.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public AllianceConfig AllianceConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public AllianceRecommendationsConfig AllianceRecommendationsConfig;
        /// <summary>
        /// Field 104, the last of the 101–104 block that ReadKey reads with ReadObject instead of
        /// ReadObjects.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ResourcesConfig ResourcesConfig;
        /// <summary>
        /// The attribute's empty string agrees with the initializer and with Write, which omits
        /// version when it is null or empty. GetVersion and SetVersion read and replace this field.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string version = string.Empty;
        /// <summary>
        /// Fields 1001 to 1009 mix single config objects with the two client version strings at
        /// 1005 and 1006, whose defaults "0.2" and "0.3" Write compares against.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public GlobalConfig GlobalConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public SystemConfig SystemConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ValidationConfig ValidationConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetworkConfig NetworkConfig;
        /// <summary>
        /// Gets or sets the minimumClientVersion of GameConfig
        /// </summary>
        /// <value>
        /// The minimumClientVersion
        /// </value>
        [global::System.ComponentModel.DefaultValueAttribute("0.2")]
        public string minimumClientVersion = "0.2";
        /// <summary>
        /// Gets or sets the maximumClientVersion of GameConfig
        /// </summary>
        /// <value>
        /// The maximumClientVersion
        /// </value>
        [global::System.ComponentModel.DefaultValueAttribute("0.3")]
        public string maximumClientVersion = "0.3";
        /// <summary>
        /// ShopConfig, MusicConfig and NameConfig take fields 1007 to 1009. They stay null until
        /// ReadKey or a caller assigns them.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ShopConfig ShopConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MusicConfig MusicConfig;
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NameConfig NameConfig;
        /// <summary>
        /// Gets the WeaponDatabaseById
        /// </summary>
        /// <value>
        /// WeaponDatabaseById
        /// </value>
        public WeaponTemplate GetWeaponDatabaseById(string id) {
            // Returns the element of WeaponDatabase whose id matches. A null id returns null
            // before the cache is touched, so it never triggers a build. Any other id first makes
            // sure the cache fits the current array, then looks the id up. Example: with elements
            // whose ids are "a" and "b", a first call with "b" builds a cache from both and
            // returns the second element. A later call reuses that cache as long as IsValidFor
            // accepts the array.
            object template;
            if (id != null) {
                // Rebuilds when no cache exists yet, or when IsValidFor reports that the cache
                // does not fit the array now in WeaponDatabase, as after ReadKey assigns a new
                // array under field 1. The || short-circuits, so IsValidFor is never called on a
                // null cache.
                if (weaponDatabasesById == null || !weaponDatabasesById.IsValidFor(WeaponDatabase)) {
                    // The new cache receives the array and its length before any entry is added.
                    // Any previous cache object is replaced, not cleared.
                    weaponDatabasesById = new ArrayByIdCache(WeaponDatabase, WeaponDatabase.Length);
                    // Length is read once into l. Entries are assigned in array order, so for a
                    // repeated id the later element is assigned last, and the cache's indexer
                    // decides which one remains.
                    for (int i = 0, l = WeaponDatabase.Length; i < l; i++) {
                        WeaponTemplate item = WeaponDatabase[i];
                        // Null slots are skipped, so an array with gaps still builds; a null slot
                        // simply adds nothing to the cache.
                        if (item != null) {
                            // The element's own id becomes the key, so lookups match whatever id
                            // the stored template carries, not its position in the array.
                            weaponDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                // The lookup runs on the cache kept or built above. Its boolean result is ignored
                // and only the out value is used.
                weaponDatabasesById.TryGetValue(id, out template);
            } else {
                // Null ids never reach the cache, so a null id cannot build it either.
                template = null;
            }
            // The as cast turns null, or any value that is not a WeaponTemplate, into null instead
            // of throwing, so callers must check the result for null.
            return template as WeaponTemplate;
        }
        
        /// <summary>
        /// Looks up each id and returns an array of the same length whose slots line up with ids;
        /// nothing is removed or deduplicated. ids must not be null, because ids.Length is read
        /// first. Example: {"a", null, "a"} gives three slots, with null in slot 1 and the lookup
        /// result for "a" in slots 0 and 2.
        /// </summary>
        public WeaponTemplate[] GetWeaponDatabaseList(string[] ids) {
            int i = ids.Length;
            WeaponTemplate[] weaponList = new WeaponTemplate[i];
            // Walks from the last index down: for three ids, --i turns 3 into 2, then fills slots
            // 2, 1 and 0. The first lookup, which may build the cache, is the one for the last id.
            // An empty ids array skips the loop and returns an empty array.
            for (--i; i >= 0; --i) {
                weaponList[i] = GetWeaponDatabaseById(ids[i]);
            }
            return weaponList;
        }
        
        /// <summary>
        /// List form of GetWeaponDatabaseList. It fills forward from index 0, and the capacity is
        /// preset to ids.Count, so Add never has to grow the list. A null ids list throws at
        /// ids.Count. A null id adds a null entry, which keeps positions aligned with ids.
        /// </summary>
        public global::System.Collections.Generic.List<WeaponTemplate> GetWeaponDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<WeaponTemplate> weaponList = new global::System.Collections.Generic.List<WeaponTemplate>(i);
            for (int j = 0; j < i; j++) {
                weaponList.Add(GetWeaponDatabaseById(ids[j]));
            }
            return weaponList;
        }
        
        /// <summary>
        /// Gets the PlayerVehicleDatabaseById
        /// </summary>
        /// <value>
        /// PlayerVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetPlayerVehicleDatabaseById(string id) {
            // Same lazy build as the weapon getter, over PlayerVehicleDatabase (field 2) and its
            // own cache. Only this table is searched, so an id held only by NpcVehicleDatabase or
            // another vehicle table is not found here, even though the element type is the same.
            object template;
            if (id != null) {
                if (playerVehicleDatabasesById == null || !playerVehicleDatabasesById.IsValidFor(PlayerVehicleDatabase)) {
                    playerVehicleDatabasesById = new ArrayByIdCache(PlayerVehicleDatabase, PlayerVehicleDatabase.Length);
                    for (int i = 0, l = PlayerVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = PlayerVehicleDatabase[i];
                        if (item != null) {
                            playerVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                playerVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// Resolves ids against the player vehicle table only. The result has ids.Length slots, and
        /// a null id leaves its slot null.
        /// </summary>
        public VehicleTemplate[] GetPlayerVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetPlayerVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// List form of the player vehicle batch. An empty ids list returns an empty list without
        /// calling the getter, so the cache is not built by this call.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetPlayerVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetPlayerVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the RoadChunkDatabaseById
        /// </summary>
        /// <value>
        /// RoadChunkDatabaseById
        /// </value>
        public RoadChunkTemplate GetRoadChunkDatabaseById(string id) {
            // Searches RoadChunkDatabase, read under field 3. RoadOverlayDatabase holds the same
            // element type under field 16 but has a separate cache, so this getter never returns
            // overlay entries.
            object template;
            if (id != null) {
                if (roadChunkDatabasesById == null || !roadChunkDatabasesById.IsValidFor(RoadChunkDatabase)) {
                    roadChunkDatabasesById = new ArrayByIdCache(RoadChunkDatabase, RoadChunkDatabase.Length);
                    for (int i = 0, l = RoadChunkDatabase.Length; i < l; i++) {
                        RoadChunkTemplate item = RoadChunkDatabase[i];
                        if (item != null) {
                            roadChunkDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                roadChunkDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as RoadChunkTemplate;
        }
        
        /// <summary>
        /// Example: ids {"x", "y"} fills slot 1 from "y" first, then slot 0 from "x". The reverse
        /// order does not change the result; it only decides which lookup may trigger a rebuild.
        /// </summary>
        public RoadChunkTemplate[] GetRoadChunkDatabaseList(string[] ids) {
            int i = ids.Length;
            RoadChunkTemplate[] roadChunkList = new RoadChunkTemplate[i];
            for (--i; i >= 0; --i) {
                roadChunkList[i] = GetRoadChunkDatabaseById(ids[i]);
            }
            return roadChunkList;
        }
        
        /// <summary>
        /// Forward-filling list version; after the loop, the list's Count equals ids.Count.
        /// </summary>
        public global::System.Collections.Generic.List<RoadChunkTemplate> GetRoadChunkDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<RoadChunkTemplate> roadChunkList = new global::System.Collections.Generic.List<RoadChunkTemplate>(i);
            for (int j = 0; j < i; j++) {
                roadChunkList.Add(GetRoadChunkDatabaseById(ids[j]));
            }
            return roadChunkList;
        }
        
        /// <summary>
        /// Gets the ProjectileDatabaseById
        /// </summary>
        /// <value>
        /// ProjectileDatabaseById
        /// </value>
        public ProjectileTemplate GetProjectileDatabaseById(string id) {
            // Projectile lookup over ProjectileDatabase (field 4). The cache check runs on every
            // non-null call, so replacing ProjectileDatabase between two calls is noticed by the
            // second call's IsValidFor check.
            object template;
            if (id != null) {
                if (projectileDatabasesById == null || !projectileDatabasesById.IsValidFor(ProjectileDatabase)) {
                    projectileDatabasesById = new ArrayByIdCache(ProjectileDatabase, ProjectileDatabase.Length);
                    for (int i = 0, l = ProjectileDatabase.Length; i < l; i++) {
                        ProjectileTemplate item = ProjectileDatabase[i];
                        if (item != null) {
                            projectileDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                projectileDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ProjectileTemplate;
        }
        
        /// <summary>
        /// Slot i receives the projectile for ids[i]. A null ids array throws
        /// NullReferenceException at ids.Length, before the result array is allocated.
        /// </summary>
        public ProjectileTemplate[] GetProjectileDatabaseList(string[] ids) {
            int i = ids.Length;
            ProjectileTemplate[] projectileList = new ProjectileTemplate[i];
            for (--i; i >= 0; --i) {
                projectileList[i] = GetProjectileDatabaseById(ids[i]);
            }
            return projectileList;
        }
        
        /// <summary>
        /// Calls GetProjectileDatabaseById once per element, even for repeated ids, so two copies
        /// of one id cost two cache lookups.
        /// </summary>
        public global::System.Collections.Generic.List<ProjectileTemplate> GetProjectileDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ProjectileTemplate> projectileList = new global::System.Collections.Generic.List<ProjectileTemplate>(i);
            for (int j = 0; j < i; j++) {
                projectileList.Add(GetProjectileDatabaseById(ids[j]));
            }
            return projectileList;
        }
        
        /// <summary>
        /// Gets the PickupDatabaseById
        /// </summary>
        /// <value>
        /// PickupDatabaseById
        /// </value>
        public PickupTemplate GetPickupDatabaseById(string id) {
            // Pickup lookup over PickupDatabase (field 5). A null slot in the array is never
            // indexed, so no id maps to it.
            object template;
            if (id != null) {
                if (pickupDatabasesById == null || !pickupDatabasesById.IsValidFor(PickupDatabase)) {
                    pickupDatabasesById = new ArrayByIdCache(PickupDatabase, PickupDatabase.Length);
                    for (int i = 0, l = PickupDatabase.Length; i < l; i++) {
                        PickupTemplate item = PickupDatabase[i];
                        if (item != null) {
                            pickupDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                pickupDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as PickupTemplate;
        }
        
        /// <summary>
        /// An empty ids array returns a zero-length array. A two-id call such as {"p1", "p2"}
        /// returns two slots in the same order as the ids.
        /// </summary>
        public PickupTemplate[] GetPickupDatabaseList(string[] ids) {
            int i = ids.Length;
            PickupTemplate[] pickupList = new PickupTemplate[i];
            for (--i; i >= 0; --i) {
                pickupList[i] = GetPickupDatabaseById(ids[i]);
            }
            return pickupList;
        }
        
        /// <summary>
        /// List variant. It reads ids[j] at each step rather than taking a snapshot first, so the
        /// list must not change while this runs.
        /// </summary>
        public global::System.Collections.Generic.List<PickupTemplate> GetPickupDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<PickupTemplate> pickupList = new global::System.Collections.Generic.List<PickupTemplate>(i);
            for (int j = 0; j < i; j++) {
                pickupList.Add(GetPickupDatabaseById(ids[j]));
            }
            return pickupList;
        }
        
        /// <summary>
        /// Gets the LootTableDatabaseById
        /// </summary>
        /// <value>
        /// LootTableDatabaseById
        /// </value>
        public LootTableTemplate GetLootTableDatabaseById(string id) {
            // Loot table lookup over LootTableDatabase (field 6). The array must not be null
            // whenever a rebuild is needed, since the rebuild reads its Length.
            object template;
            if (id != null) {
                if (lootTableDatabasesById == null || !lootTableDatabasesById.IsValidFor(LootTableDatabase)) {
                    lootTableDatabasesById = new ArrayByIdCache(LootTableDatabase, LootTableDatabase.Length);
                    for (int i = 0, l = LootTableDatabase.Length; i < l; i++) {
                        LootTableTemplate item = LootTableDatabase[i];
                        if (item != null) {
                            lootTableDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                lootTableDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as LootTableTemplate;
        }
        
        /// <summary>
        /// Slot order follows ids, not the order of LootTableDatabase.
        /// </summary>
        public LootTableTemplate[] GetLootTableDatabaseList(string[] ids) {
            int i = ids.Length;
            LootTableTemplate[] lootTableList = new LootTableTemplate[i];
            for (--i; i >= 0; --i) {
                lootTableList[i] = GetLootTableDatabaseById(ids[i]);
            }
            return lootTableList;
        }
        
        /// <summary>
        /// Builds a new List on each call, so changing the returned list does not change the table.
        /// </summary>
        public global::System.Collections.Generic.List<LootTableTemplate> GetLootTableDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<LootTableTemplate> lootTableList = new global::System.Collections.Generic.List<LootTableTemplate>(i);
            for (int j = 0; j < i; j++) {
                lootTableList.Add(GetLootTableDatabaseById(ids[j]));
            }
            return lootTableList;
        }
        
        /// <summary>
        /// Gets the BuffDatabaseById
        /// </summary>
        /// <value>
        /// BuffDatabaseById
        /// </value>
        public BuffTemplate GetBuffDatabaseById(string id) {
            // Buff lookup over BuffDatabase (field 7). PlayerBuffTemplate is a separate table with
            // a different element type, searched by GetPlayerBuffTemplateById.
            object template;
            if (id != null) {
                if (buffDatabasesById == null || !buffDatabasesById.IsValidFor(BuffDatabase)) {
                    buffDatabasesById = new ArrayByIdCache(BuffDatabase, BuffDatabase.Length);
                    for (int i = 0, l = BuffDatabase.Length; i < l; i++) {
                        BuffTemplate item = BuffDatabase[i];
                        if (item != null) {
                            buffDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                buffDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as BuffTemplate;
        }
        
        /// <summary>
        /// The result array is allocated before any lookup, so its length is fixed at ids.Length
        /// whatever the lookups return.
        /// </summary>
        public BuffTemplate[] GetBuffDatabaseList(string[] ids) {
            int i = ids.Length;
            BuffTemplate[] buffList = new BuffTemplate[i];
            for (--i; i >= 0; --i) {
                buffList[i] = GetBuffDatabaseById(ids[i]);
            }
            return buffList;
        }
        
        /// <summary>
        /// Forward list version of the buff batch. It returns a list even when ids is empty.
        /// </summary>
        public global::System.Collections.Generic.List<BuffTemplate> GetBuffDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<BuffTemplate> buffList = new global::System.Collections.Generic.List<BuffTemplate>(i);
            for (int j = 0; j < i; j++) {
                buffList.Add(GetBuffDatabaseById(ids[j]));
            }
            return buffList;
        }
        
        /// <summary>
        /// Gets the ObstacleDatabaseById
        /// </summary>
        /// <value>
        /// ObstacleDatabaseById
        /// </value>
        public ObstacleTemplate GetObstacleDatabaseById(string id) {
            // Obstacle lookup over ObstacleDatabase (field 8). The cache is created with
            // ObstacleDatabase.Length as its size argument, which counts null slots even though
            // they add no entry.
            object template;
            if (id != null) {
                if (obstacleDatabasesById == null || !obstacleDatabasesById.IsValidFor(ObstacleDatabase)) {
                    obstacleDatabasesById = new ArrayByIdCache(ObstacleDatabase, ObstacleDatabase.Length);
                    for (int i = 0, l = ObstacleDatabase.Length; i < l; i++) {
                        ObstacleTemplate item = ObstacleDatabase[i];
                        if (item != null) {
                            obstacleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                obstacleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ObstacleTemplate;
        }
        
        /// <summary>
        /// Each obstacle slot is filled by its own getter call. There is no bulk lookup, so cost
        /// grows with ids.Length.
        /// </summary>
        public ObstacleTemplate[] GetObstacleDatabaseList(string[] ids) {
            int i = ids.Length;
            ObstacleTemplate[] obstacleList = new ObstacleTemplate[i];
            for (--i; i >= 0; --i) {
                obstacleList[i] = GetObstacleDatabaseById(ids[i]);
            }
            return obstacleList;
        }
        
        /// <summary>
        /// Same per-id calls as the array form, producing a List&lt;ObstacleTemplate&gt; in ids
        /// order.
        /// </summary>
        public global::System.Collections.Generic.List<ObstacleTemplate> GetObstacleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ObstacleTemplate> obstacleList = new global::System.Collections.Generic.List<ObstacleTemplate>(i);
            for (int j = 0; j < i; j++) {
                obstacleList.Add(GetObstacleDatabaseById(ids[j]));
            }
            return obstacleList;
        }
        
        /// <summary>
        /// Gets the ObstacleSequenceDatabaseById
        /// </summary>
        /// <value>
        /// ObstacleSequenceDatabaseById
        /// </value>
        public ObstacleSequenceTemplate GetObstacleSequenceDatabaseById(string id) {
            // Looks up ObstacleSequenceDatabase, filled from field 9. Example: for an array {s1,
            // null, s2} whose elements have ids "one" and "two", the rebuild visits three slots,
            // skips the null and assigns two entries, so "two" finds s2.
            object template;
            if (id != null) {
                if (obstacleSequenceDatabasesById == null || !obstacleSequenceDatabasesById.IsValidFor(ObstacleSequenceDatabase)) {
                    obstacleSequenceDatabasesById = new ArrayByIdCache(ObstacleSequenceDatabase, ObstacleSequenceDatabase.Length);
                    for (int i = 0, l = ObstacleSequenceDatabase.Length; i < l; i++) {
                        ObstacleSequenceTemplate item = ObstacleSequenceDatabase[i];
                        if (item != null) {
                            obstacleSequenceDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                obstacleSequenceDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ObstacleSequenceTemplate;
        }
        
        /// <summary>
        /// Array batch over the obstacle sequence table. Slots are filled from the end, but slot i
        /// still answers ids[i].
        /// </summary>
        public ObstacleSequenceTemplate[] GetObstacleSequenceDatabaseList(string[] ids) {
            int i = ids.Length;
            ObstacleSequenceTemplate[] obstacleSequenceList = new ObstacleSequenceTemplate[i];
            for (--i; i >= 0; --i) {
                obstacleSequenceList[i] = GetObstacleSequenceDatabaseById(ids[i]);
            }
            return obstacleSequenceList;
        }
        
        /// <summary>
        /// List batch; the result's Count equals ids.Count on return.
        /// </summary>
        public global::System.Collections.Generic.List<ObstacleSequenceTemplate> GetObstacleSequenceDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ObstacleSequenceTemplate> obstacleSequenceList = new global::System.Collections.Generic.List<ObstacleSequenceTemplate>(i);
            for (int j = 0; j < i; j++) {
                obstacleSequenceList.Add(GetObstacleSequenceDatabaseById(ids[j]));
            }
            return obstacleSequenceList;
        }
        
        /// <summary>
        /// Gets the NpcVehicleDatabaseById
        /// </summary>
        /// <value>
        /// NpcVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetNpcVehicleDatabaseById(string id) {
            // Searches NpcVehicleDatabase (field 10) through npcVehicleDatabasesById. The local
            // item is typed VehicleTemplate, as in the other vehicle getters; only the source
            // array and the cache field differ.
            object template;
            if (id != null) {
                if (npcVehicleDatabasesById == null || !npcVehicleDatabasesById.IsValidFor(NpcVehicleDatabase)) {
                    npcVehicleDatabasesById = new ArrayByIdCache(NpcVehicleDatabase, NpcVehicleDatabase.Length);
                    for (int i = 0, l = NpcVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = NpcVehicleDatabase[i];
                        if (item != null) {
                            npcVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                npcVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// For ids {"n1", "n2"} against the NPC table this makes two getter calls, "n2" first. The
        /// first of them may build npcVehicleDatabasesById.
        /// </summary>
        public VehicleTemplate[] GetNpcVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetNpcVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// List form of the NPC vehicle batch. A null id adds a null entry, and the list keeps it
        /// rather than skipping it.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetNpcVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetNpcVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the MoveSequenceDatabaseById
        /// </summary>
        /// <value>
        /// MoveSequenceDatabaseById
        /// </value>
        public MoveSequenceTemplate GetMoveSequenceDatabaseById(string id) {
            // Move sequence lookup over MoveSequenceDatabase (field 11). The cache is rebuilt from
            // scratch rather than patched, so after a rebuild it holds only ids present in the
            // current array.
            object template;
            if (id != null) {
                if (moveSequenceDatabasesById == null || !moveSequenceDatabasesById.IsValidFor(MoveSequenceDatabase)) {
                    moveSequenceDatabasesById = new ArrayByIdCache(MoveSequenceDatabase, MoveSequenceDatabase.Length);
                    for (int i = 0, l = MoveSequenceDatabase.Length; i < l; i++) {
                        MoveSequenceTemplate item = MoveSequenceDatabase[i];
                        if (item != null) {
                            moveSequenceDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                moveSequenceDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as MoveSequenceTemplate;
        }
        
        /// <summary>
        /// Returns an empty array, not null, when ids is empty.
        /// </summary>
        public MoveSequenceTemplate[] GetMoveSequenceDatabaseList(string[] ids) {
            int i = ids.Length;
            MoveSequenceTemplate[] moveSequenceList = new MoveSequenceTemplate[i];
            for (--i; i >= 0; --i) {
                moveSequenceList[i] = GetMoveSequenceDatabaseById(ids[i]);
            }
            return moveSequenceList;
        }
        
        /// <summary>
        /// Uses the same forward fill with preset capacity as every GList method in this class.
        /// </summary>
        public global::System.Collections.Generic.List<MoveSequenceTemplate> GetMoveSequenceDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<MoveSequenceTemplate> moveSequenceList = new global::System.Collections.Generic.List<MoveSequenceTemplate>(i);
            for (int j = 0; j < i; j++) {
                moveSequenceList.Add(GetMoveSequenceDatabaseById(ids[j]));
            }
            return moveSequenceList;
        }
        
        /// <summary>
        /// Gets the WeaponProgressionDatabaseById
        /// </summary>
        /// <value>
        /// WeaponProgressionDatabaseById
        /// </value>
        public WeaponProgressionTemplate GetWeaponProgressionDatabaseById(string id) {
            // Weapon progression lookup over WeaponProgressionDatabase (field 12), separate from
            // the weapon table. A weapon id is found here only if the progression table also has
            // an element with that id.
            object template;
            if (id != null) {
                if (weaponProgressionDatabasesById == null || !weaponProgressionDatabasesById.IsValidFor(WeaponProgressionDatabase)) {
                    weaponProgressionDatabasesById = new ArrayByIdCache(WeaponProgressionDatabase, WeaponProgressionDatabase.Length);
                    for (int i = 0, l = WeaponProgressionDatabase.Length; i < l; i++) {
                        WeaponProgressionTemplate item = WeaponProgressionDatabase[i];
                        if (item != null) {
                            weaponProgressionDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                weaponProgressionDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as WeaponProgressionTemplate;
        }
        
        /// <summary>
        /// ids[i] is read once per slot. A null entry leaves slot i null without the cache being
        /// consulted.
        /// </summary>
        public WeaponProgressionTemplate[] GetWeaponProgressionDatabaseList(string[] ids) {
            int i = ids.Length;
            WeaponProgressionTemplate[] weaponProgressionList = new WeaponProgressionTemplate[i];
            for (--i; i >= 0; --i) {
                weaponProgressionList[i] = GetWeaponProgressionDatabaseById(ids[i]);
            }
            return weaponProgressionList;
        }
        
        /// <summary>
        /// An empty list gives an empty result of capacity zero and leaves the cache as it was.
        /// </summary>
        public global::System.Collections.Generic.List<WeaponProgressionTemplate> GetWeaponProgressionDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<WeaponProgressionTemplate> weaponProgressionList = new global::System.Collections.Generic.List<WeaponProgressionTemplate>(i);
            for (int j = 0; j < i; j++) {
                weaponProgressionList.Add(GetWeaponProgressionDatabaseById(ids[j]));
            }
            return weaponProgressionList;
        }
        
        /// <summary>
        /// Gets the DroneDatabaseById
        /// </summary>
        /// <value>
        /// DroneDatabaseById
        /// </value>
        public DroneTemplate GetDroneDatabaseById(string id) {
            // Drone lookup over DroneDatabase (field 13). A call made before ReadKey fills field
            // 13 builds a cache from the empty initial array, and the next call checks it again
            // with IsValidFor.
            object template;
            if (id != null) {
                if (droneDatabasesById == null || !droneDatabasesById.IsValidFor(DroneDatabase)) {
                    droneDatabasesById = new ArrayByIdCache(DroneDatabase, DroneDatabase.Length);
                    for (int i = 0, l = DroneDatabase.Length; i < l; i++) {
                        DroneTemplate item = DroneDatabase[i];
                        if (item != null) {
                            droneDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                droneDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as DroneTemplate;
        }
        
        /// <summary>
        /// Returns a new array each call, so the caller may overwrite slots without changing
        /// DroneDatabase.
        /// </summary>
        public DroneTemplate[] GetDroneDatabaseList(string[] ids) {
            int i = ids.Length;
            DroneTemplate[] droneList = new DroneTemplate[i];
            for (--i; i >= 0; --i) {
                droneList[i] = GetDroneDatabaseById(ids[i]);
            }
            return droneList;
        }
        
        /// <summary>
        /// List form of the drone batch, filled in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<DroneTemplate> GetDroneDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<DroneTemplate> droneList = new global::System.Collections.Generic.List<DroneTemplate>(i);
            for (int j = 0; j < i; j++) {
                droneList.Add(GetDroneDatabaseById(ids[j]));
            }
            return droneList;
        }
        
        /// <summary>
        /// Gets the BossVehicleDatabaseById
        /// </summary>
        /// <value>
        /// BossVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetBossVehicleDatabaseById(string id) {
            // Boss vehicle lookup over BossVehicleDatabase (field 14) and
            // bossVehicleDatabasesById. The league boss table (field 27) is separate and is
            // searched by GetLeagueBossVehicleDatabaseById.
            object template;
            if (id != null) {
                if (bossVehicleDatabasesById == null || !bossVehicleDatabasesById.IsValidFor(BossVehicleDatabase)) {
                    bossVehicleDatabasesById = new ArrayByIdCache(BossVehicleDatabase, BossVehicleDatabase.Length);
                    for (int i = 0, l = BossVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = BossVehicleDatabase[i];
                        if (item != null) {
                            bossVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                bossVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// Resolves against the boss table only; slots line up with ids.
        /// </summary>
        public VehicleTemplate[] GetBossVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetBossVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// List form; for a three-id list it makes three calls and adds three entries, null ones
        /// included.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetBossVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetBossVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the DestructionDatabaseById
        /// </summary>
        /// <value>
        /// DestructionDatabaseById
        /// </value>
        public DestructionTemplate GetDestructionDatabaseById(string id) {
            // Destruction lookup over DestructionDatabase (field 15). The rebuild condition and
            // the null-id rule match the other by-id getters, and the table has its own cache.
            object template;
            if (id != null) {
                if (destructionDatabasesById == null || !destructionDatabasesById.IsValidFor(DestructionDatabase)) {
                    destructionDatabasesById = new ArrayByIdCache(DestructionDatabase, DestructionDatabase.Length);
                    for (int i = 0, l = DestructionDatabase.Length; i < l; i++) {
                        DestructionTemplate item = DestructionDatabase[i];
                        if (item != null) {
                            destructionDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                destructionDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as DestructionTemplate;
        }
        
        /// <summary>
        /// Allocates a DestructionTemplate array of ids.Length and fills it from the last slot
        /// back.
        /// </summary>
        public DestructionTemplate[] GetDestructionDatabaseList(string[] ids) {
            int i = ids.Length;
            DestructionTemplate[] destructionList = new DestructionTemplate[i];
            for (--i; i >= 0; --i) {
                destructionList[i] = GetDestructionDatabaseById(ids[i]);
            }
            return destructionList;
        }
        
        /// <summary>
        /// Forward list version of the destruction batch.
        /// </summary>
        public global::System.Collections.Generic.List<DestructionTemplate> GetDestructionDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<DestructionTemplate> destructionList = new global::System.Collections.Generic.List<DestructionTemplate>(i);
            for (int j = 0; j < i; j++) {
                destructionList.Add(GetDestructionDatabaseById(ids[j]));
            }
            return destructionList;
        }
        
        /// <summary>
        /// Gets the RoadOverlayDatabaseById
        /// </summary>
        /// <value>
        /// RoadOverlayDatabaseById
        /// </value>
        public RoadChunkTemplate GetRoadOverlayDatabaseById(string id) {
            // Searches RoadOverlayDatabase only. The return type is RoadChunkTemplate, the same as
            // GetRoadChunkDatabaseById, so the type alone does not show which table an element
            // came from.
            object template;
            if (id != null) {
                if (roadOverlayDatabasesById == null || !roadOverlayDatabasesById.IsValidFor(RoadOverlayDatabase)) {
                    roadOverlayDatabasesById = new ArrayByIdCache(RoadOverlayDatabase, RoadOverlayDatabase.Length);
                    for (int i = 0, l = RoadOverlayDatabase.Length; i < l; i++) {
                        RoadChunkTemplate item = RoadOverlayDatabase[i];
                        if (item != null) {
                            roadOverlayDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                roadOverlayDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as RoadChunkTemplate;
        }
        
        /// <summary>
        /// Overlay batch. Passing road chunk ids here finds them only if the overlay table also
        /// holds those ids.
        /// </summary>
        public RoadChunkTemplate[] GetRoadOverlayDatabaseList(string[] ids) {
            int i = ids.Length;
            RoadChunkTemplate[] roadOverlayList = new RoadChunkTemplate[i];
            for (--i; i >= 0; --i) {
                roadOverlayList[i] = GetRoadOverlayDatabaseById(ids[i]);
            }
            return roadOverlayList;
        }
        
        /// <summary>
        /// List form of the overlay batch, in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<RoadChunkTemplate> GetRoadOverlayDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<RoadChunkTemplate> roadOverlayList = new global::System.Collections.Generic.List<RoadChunkTemplate>(i);
            for (int j = 0; j < i; j++) {
                roadOverlayList.Add(GetRoadOverlayDatabaseById(ids[j]));
            }
            return roadOverlayList;
        }
        
        /// <summary>
        /// Gets the PlayerUpgradesDatabaseById
        /// </summary>
        /// <value>
        /// PlayerUpgradesDatabaseById
        /// </value>
        public PlayerUpgrades GetPlayerUpgradesDatabaseById(string id) {
            // Lookup over PlayerUpgradesDatabase (field 17). The element type is PlayerUpgrades,
            // and its id is read the same way as a template's id.
            object template;
            if (id != null) {
                if (playerUpgradesDatabasesById == null || !playerUpgradesDatabasesById.IsValidFor(PlayerUpgradesDatabase)) {
                    playerUpgradesDatabasesById = new ArrayByIdCache(PlayerUpgradesDatabase, PlayerUpgradesDatabase.Length);
                    for (int i = 0, l = PlayerUpgradesDatabase.Length; i < l; i++) {
                        PlayerUpgrades item = PlayerUpgradesDatabase[i];
                        if (item != null) {
                            playerUpgradesDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                playerUpgradesDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as PlayerUpgrades;
        }
        
        /// <summary>
        /// Array batch for player upgrades; a null id yields a null slot.
        /// </summary>
        public PlayerUpgrades[] GetPlayerUpgradesDatabaseList(string[] ids) {
            int i = ids.Length;
            PlayerUpgrades[] playerUpgradesList = new PlayerUpgrades[i];
            for (--i; i >= 0; --i) {
                playerUpgradesList[i] = GetPlayerUpgradesDatabaseById(ids[i]);
            }
            return playerUpgradesList;
        }
        
        /// <summary>
        /// List batch for player upgrades; the capacity matches ids.Count.
        /// </summary>
        public global::System.Collections.Generic.List<PlayerUpgrades> GetPlayerUpgradesDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<PlayerUpgrades> playerUpgradesList = new global::System.Collections.Generic.List<PlayerUpgrades>(i);
            for (int j = 0; j < i; j++) {
                playerUpgradesList.Add(GetPlayerUpgradesDatabaseById(ids[j]));
            }
            return playerUpgradesList;
        }
        
        /// <summary>
        /// Gets the RivalVehicleDatabaseById
        /// </summary>
        /// <value>
        /// RivalVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetRivalVehicleDatabaseById(string id) {
            // Rival vehicle lookup over RivalVehicleDatabase (field 18), with its own cache, so
            // rival entries are not found through the player, NPC or boss getters.
            object template;
            if (id != null) {
                if (rivalVehicleDatabasesById == null || !rivalVehicleDatabasesById.IsValidFor(RivalVehicleDatabase)) {
                    rivalVehicleDatabasesById = new ArrayByIdCache(RivalVehicleDatabase, RivalVehicleDatabase.Length);
                    for (int i = 0, l = RivalVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = RivalVehicleDatabase[i];
                        if (item != null) {
                            rivalVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                rivalVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// Array batch over the rival table, filled from the last index back.
        /// </summary>
        public VehicleTemplate[] GetRivalVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetRivalVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// List batch over the rival table, filled from index 0 forward.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetRivalVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetRivalVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the MissionDatabaseById
        /// </summary>
        /// <value>
        /// MissionDatabaseById
        /// </value>
        public MissionTemplate GetMissionDatabaseById(string id) {
            // Mission lookup over MissionDatabase (field 19). Example: with three missions, one of
            // them a null slot, the rebuild creates a cache with size argument 3 and assigns two
            // entries.
            object template;
            if (id != null) {
                if (missionDatabasesById == null || !missionDatabasesById.IsValidFor(MissionDatabase)) {
                    missionDatabasesById = new ArrayByIdCache(MissionDatabase, MissionDatabase.Length);
                    for (int i = 0, l = MissionDatabase.Length; i < l; i++) {
                        MissionTemplate item = MissionDatabase[i];
                        if (item != null) {
                            missionDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                missionDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as MissionTemplate;
        }
        
        /// <summary>
        /// Mission batch. Repeated ids give repeated results at each matching position.
        /// </summary>
        public MissionTemplate[] GetMissionDatabaseList(string[] ids) {
            int i = ids.Length;
            MissionTemplate[] missionList = new MissionTemplate[i];
            for (--i; i >= 0; --i) {
                missionList[i] = GetMissionDatabaseById(ids[i]);
            }
            return missionList;
        }
        
        /// <summary>
        /// Mission list batch. An empty input list returns an empty list.
        /// </summary>
        public global::System.Collections.Generic.List<MissionTemplate> GetMissionDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<MissionTemplate> missionList = new global::System.Collections.Generic.List<MissionTemplate>(i);
            for (int j = 0; j < i; j++) {
                missionList.Add(GetMissionDatabaseById(ids[j]));
            }
            return missionList;
        }
        
        /// <summary>
        /// Gets the MissionRankDatabaseById
        /// </summary>
        /// <value>
        /// MissionRankDatabaseById
        /// </value>
        public MissionRankTemplate GetMissionRankDatabaseById(string id) {
            // Mission rank lookup over MissionRankDatabase (field 20). It is not linked to the
            // mission table: both are searched independently by id.
            object template;
            if (id != null) {
                if (missionRankDatabasesById == null || !missionRankDatabasesById.IsValidFor(MissionRankDatabase)) {
                    missionRankDatabasesById = new ArrayByIdCache(MissionRankDatabase, MissionRankDatabase.Length);
                    for (int i = 0, l = MissionRankDatabase.Length; i < l; i++) {
                        MissionRankTemplate item = MissionRankDatabase[i];
                        if (item != null) {
                            missionRankDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                missionRankDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as MissionRankTemplate;
        }
        
        /// <summary>
        /// Array of ranks aligned with ids, allocated at full length before any lookup.
        /// </summary>
        public MissionRankTemplate[] GetMissionRankDatabaseList(string[] ids) {
            int i = ids.Length;
            MissionRankTemplate[] missionRankList = new MissionRankTemplate[i];
            for (--i; i >= 0; --i) {
                missionRankList[i] = GetMissionRankDatabaseById(ids[i]);
            }
            return missionRankList;
        }
        
        /// <summary>
        /// List of ranks aligned with ids; a null ids list throws at ids.Count.
        /// </summary>
        public global::System.Collections.Generic.List<MissionRankTemplate> GetMissionRankDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<MissionRankTemplate> missionRankList = new global::System.Collections.Generic.List<MissionRankTemplate>(i);
            for (int j = 0; j < i; j++) {
                missionRankList.Add(GetMissionRankDatabaseById(ids[j]));
            }
            return missionRankList;
        }
        
        /// <summary>
        /// Gets the TransformationVehicleDatabaseById
        /// </summary>
        /// <value>
        /// TransformationVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetTransformationVehicleDatabaseById(string id) {
            // Transformation vehicle lookup over TransformationVehicleDatabase (field 21) and its
            // own cache, separate from the five other VehicleTemplate tables.
            object template;
            if (id != null) {
                if (transformationVehicleDatabasesById == null || !transformationVehicleDatabasesById.IsValidFor(TransformationVehicleDatabase)) {
                    transformationVehicleDatabasesById = new ArrayByIdCache(TransformationVehicleDatabase, TransformationVehicleDatabase.Length);
                    for (int i = 0, l = TransformationVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = TransformationVehicleDatabase[i];
                        if (item != null) {
                            transformationVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                transformationVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// Array batch over the transformation table; an empty ids array returns an empty array.
        /// </summary>
        public VehicleTemplate[] GetTransformationVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetTransformationVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// List batch over the transformation table, one getter call per entry.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetTransformationVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetTransformationVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the ZoneDatabaseById
        /// </summary>
        /// <value>
        /// ZoneDatabaseById
        /// </value>
        public ZoneTemplate GetZoneDatabaseById(string id) {
            // Zone lookup over ZoneDatabase (field 22). The first non-null call after the array
            // changes pays for the rebuild; later calls only run the IsValidFor check and the
            // lookup.
            object template;
            if (id != null) {
                if (zoneDatabasesById == null || !zoneDatabasesById.IsValidFor(ZoneDatabase)) {
                    zoneDatabasesById = new ArrayByIdCache(ZoneDatabase, ZoneDatabase.Length);
                    for (int i = 0, l = ZoneDatabase.Length; i < l; i++) {
                        ZoneTemplate item = ZoneDatabase[i];
                        if (item != null) {
                            zoneDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                zoneDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ZoneTemplate;
        }
        
        /// <summary>
        /// Zone batch; for ids {"z1"} the result is a one-slot array holding the lookup for "z1".
        /// </summary>
        public ZoneTemplate[] GetZoneDatabaseList(string[] ids) {
            int i = ids.Length;
            ZoneTemplate[] zoneList = new ZoneTemplate[i];
            for (--i; i >= 0; --i) {
                zoneList[i] = GetZoneDatabaseById(ids[i]);
            }
            return zoneList;
        }
        
        /// <summary>
        /// Zone list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<ZoneTemplate> GetZoneDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ZoneTemplate> zoneList = new global::System.Collections.Generic.List<ZoneTemplate>(i);
            for (int j = 0; j < i; j++) {
                zoneList.Add(GetZoneDatabaseById(ids[j]));
            }
            return zoneList;
        }
        
        /// <summary>
        /// Gets the ZoneFaunaDatabaseById
        /// </summary>
        /// <value>
        /// ZoneFaunaDatabaseById
        /// </value>
        public ZoneFaunaTemplate GetZoneFaunaDatabaseById(string id) {
            // Zone fauna lookup over ZoneFaunaDatabase (field 23), separate from ZoneDatabase, so
            // fauna ids are not resolved through zones.
            object template;
            if (id != null) {
                if (zoneFaunaDatabasesById == null || !zoneFaunaDatabasesById.IsValidFor(ZoneFaunaDatabase)) {
                    zoneFaunaDatabasesById = new ArrayByIdCache(ZoneFaunaDatabase, ZoneFaunaDatabase.Length);
                    for (int i = 0, l = ZoneFaunaDatabase.Length; i < l; i++) {
                        ZoneFaunaTemplate item = ZoneFaunaDatabase[i];
                        if (item != null) {
                            zoneFaunaDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                zoneFaunaDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ZoneFaunaTemplate;
        }
        
        /// <summary>
        /// Fauna batch, filled from the last slot to slot 0.
        /// </summary>
        public ZoneFaunaTemplate[] GetZoneFaunaDatabaseList(string[] ids) {
            int i = ids.Length;
            ZoneFaunaTemplate[] zoneFaunaList = new ZoneFaunaTemplate[i];
            for (--i; i >= 0; --i) {
                zoneFaunaList[i] = GetZoneFaunaDatabaseById(ids[i]);
            }
            return zoneFaunaList;
        }
        
        /// <summary>
        /// Fauna list batch, filled from index 0.
        /// </summary>
        public global::System.Collections.Generic.List<ZoneFaunaTemplate> GetZoneFaunaDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ZoneFaunaTemplate> zoneFaunaList = new global::System.Collections.Generic.List<ZoneFaunaTemplate>(i);
            for (int j = 0; j < i; j++) {
                zoneFaunaList.Add(GetZoneFaunaDatabaseById(ids[j]));
            }
            return zoneFaunaList;
        }
        
        /// <summary>
        /// Gets the PlayerLevelDatabaseById
        /// </summary>
        /// <value>
        /// PlayerLevelDatabaseById
        /// </value>
        public PlayerLevelTemplate GetPlayerLevelDatabaseById(string id) {
            // Player level lookup over PlayerLevelDatabase (field 24). Ids are matched as strings,
            // so a level stored with id "3" is found by "3" and not by any numeric conversion.
            object template;
            if (id != null) {
                if (playerLevelDatabasesById == null || !playerLevelDatabasesById.IsValidFor(PlayerLevelDatabase)) {
                    playerLevelDatabasesById = new ArrayByIdCache(PlayerLevelDatabase, PlayerLevelDatabase.Length);
                    for (int i = 0, l = PlayerLevelDatabase.Length; i < l; i++) {
                        PlayerLevelTemplate item = PlayerLevelDatabase[i];
                        if (item != null) {
                            playerLevelDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                playerLevelDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as PlayerLevelTemplate;
        }
        
        /// <summary>
        /// Array batch over player levels; slots match ids positions.
        /// </summary>
        public PlayerLevelTemplate[] GetPlayerLevelDatabaseList(string[] ids) {
            int i = ids.Length;
            PlayerLevelTemplate[] playerLevelList = new PlayerLevelTemplate[i];
            for (--i; i >= 0; --i) {
                playerLevelList[i] = GetPlayerLevelDatabaseById(ids[i]);
            }
            return playerLevelList;
        }
        
        /// <summary>
        /// List batch over player levels; null ids give null entries.
        /// </summary>
        public global::System.Collections.Generic.List<PlayerLevelTemplate> GetPlayerLevelDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<PlayerLevelTemplate> playerLevelList = new global::System.Collections.Generic.List<PlayerLevelTemplate>(i);
            for (int j = 0; j < i; j++) {
                playerLevelList.Add(GetPlayerLevelDatabaseById(ids[j]));
            }
            return playerLevelList;
        }
        
        /// <summary>
        /// Gets the FeatureFlagDatabaseById
        /// </summary>
        /// <value>
        /// FeatureFlagDatabaseById
        /// </value>
        public FeatureFlag GetFeatureFlagDatabaseById(string id) {
            // Feature flag lookup over FeatureFlagDatabase (field 25). A null result covers both a
            // null id and the as cast rejecting the stored value, so callers cannot tell these
            // cases apart.
            object template;
            if (id != null) {
                if (featureFlagDatabasesById == null || !featureFlagDatabasesById.IsValidFor(FeatureFlagDatabase)) {
                    featureFlagDatabasesById = new ArrayByIdCache(FeatureFlagDatabase, FeatureFlagDatabase.Length);
                    for (int i = 0, l = FeatureFlagDatabase.Length; i < l; i++) {
                        FeatureFlag item = FeatureFlagDatabase[i];
                        if (item != null) {
                            featureFlagDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                featureFlagDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as FeatureFlag;
        }
        
        /// <summary>
        /// Flag batch. The result has one slot per requested id, even when several ids repeat.
        /// </summary>
        public FeatureFlag[] GetFeatureFlagDatabaseList(string[] ids) {
            int i = ids.Length;
            FeatureFlag[] featureFlagList = new FeatureFlag[i];
            for (--i; i >= 0; --i) {
                featureFlagList[i] = GetFeatureFlagDatabaseById(ids[i]);
            }
            return featureFlagList;
        }
        
        /// <summary>
        /// Flag list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<FeatureFlag> GetFeatureFlagDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<FeatureFlag> featureFlagList = new global::System.Collections.Generic.List<FeatureFlag>(i);
            for (int j = 0; j < i; j++) {
                featureFlagList.Add(GetFeatureFlagDatabaseById(ids[j]));
            }
            return featureFlagList;
        }
        
        /// <summary>
        /// Gets the LeagueRoomDatabaseById
        /// </summary>
        /// <value>
        /// LeagueRoomDatabaseById
        /// </value>
        public LeagueRoomTemplate GetLeagueRoomDatabaseById(string id) {
            // League room lookup over LeagueRoomDatabase (field 26) and leagueRoomDatabasesById.
            object template;
            if (id != null) {
                if (leagueRoomDatabasesById == null || !leagueRoomDatabasesById.IsValidFor(LeagueRoomDatabase)) {
                    leagueRoomDatabasesById = new ArrayByIdCache(LeagueRoomDatabase, LeagueRoomDatabase.Length);
                    for (int i = 0, l = LeagueRoomDatabase.Length; i < l; i++) {
                        LeagueRoomTemplate item = LeagueRoomDatabase[i];
                        if (item != null) {
                            leagueRoomDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                leagueRoomDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as LeagueRoomTemplate;
        }
        
        /// <summary>
        /// League room batch, filled backward.
        /// </summary>
        public LeagueRoomTemplate[] GetLeagueRoomDatabaseList(string[] ids) {
            int i = ids.Length;
            LeagueRoomTemplate[] leagueRoomList = new LeagueRoomTemplate[i];
            for (--i; i >= 0; --i) {
                leagueRoomList[i] = GetLeagueRoomDatabaseById(ids[i]);
            }
            return leagueRoomList;
        }
        
        /// <summary>
        /// League room list batch, filled forward.
        /// </summary>
        public global::System.Collections.Generic.List<LeagueRoomTemplate> GetLeagueRoomDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<LeagueRoomTemplate> leagueRoomList = new global::System.Collections.Generic.List<LeagueRoomTemplate>(i);
            for (int j = 0; j < i; j++) {
                leagueRoomList.Add(GetLeagueRoomDatabaseById(ids[j]));
            }
            return leagueRoomList;
        }
        
        /// <summary>
        /// Gets the LeagueBossVehicleDatabaseById
        /// </summary>
        /// <value>
        /// LeagueBossVehicleDatabaseById
        /// </value>
        public VehicleTemplate GetLeagueBossVehicleDatabaseById(string id) {
            // League boss vehicle lookup over LeagueBossVehicleDatabase (field 27). Boss ids from
            // field 14 are not searched here.
            object template;
            if (id != null) {
                if (leagueBossVehicleDatabasesById == null || !leagueBossVehicleDatabasesById.IsValidFor(LeagueBossVehicleDatabase)) {
                    leagueBossVehicleDatabasesById = new ArrayByIdCache(LeagueBossVehicleDatabase, LeagueBossVehicleDatabase.Length);
                    for (int i = 0, l = LeagueBossVehicleDatabase.Length; i < l; i++) {
                        VehicleTemplate item = LeagueBossVehicleDatabase[i];
                        if (item != null) {
                            leagueBossVehicleDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                leagueBossVehicleDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VehicleTemplate;
        }
        
        /// <summary>
        /// League boss batch; a null ids array throws at ids.Length.
        /// </summary>
        public VehicleTemplate[] GetLeagueBossVehicleDatabaseList(string[] ids) {
            int i = ids.Length;
            VehicleTemplate[] vehicleList = new VehicleTemplate[i];
            for (--i; i >= 0; --i) {
                vehicleList[i] = GetLeagueBossVehicleDatabaseById(ids[i]);
            }
            return vehicleList;
        }
        
        /// <summary>
        /// League boss list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<VehicleTemplate> GetLeagueBossVehicleDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VehicleTemplate> vehicleList = new global::System.Collections.Generic.List<VehicleTemplate>(i);
            for (int j = 0; j < i; j++) {
                vehicleList.Add(GetLeagueBossVehicleDatabaseById(ids[j]));
            }
            return vehicleList;
        }
        
        /// <summary>
        /// Gets the TutorialDatabaseById
        /// </summary>
        /// <value>
        /// TutorialDatabaseById
        /// </value>
        public TutorialTemplate GetTutorialDatabaseById(string id) {
            // Tutorial lookup over TutorialDatabase (field 28). TutorialPhases (field 33) is a
            // separate table with its own getter.
            object template;
            if (id != null) {
                if (tutorialDatabasesById == null || !tutorialDatabasesById.IsValidFor(TutorialDatabase)) {
                    tutorialDatabasesById = new ArrayByIdCache(TutorialDatabase, TutorialDatabase.Length);
                    for (int i = 0, l = TutorialDatabase.Length; i < l; i++) {
                        TutorialTemplate item = TutorialDatabase[i];
                        if (item != null) {
                            tutorialDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                tutorialDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as TutorialTemplate;
        }
        
        /// <summary>
        /// Tutorial batch; an empty ids array returns an empty array.
        /// </summary>
        public TutorialTemplate[] GetTutorialDatabaseList(string[] ids) {
            int i = ids.Length;
            TutorialTemplate[] tutorialList = new TutorialTemplate[i];
            for (--i; i >= 0; --i) {
                tutorialList[i] = GetTutorialDatabaseById(ids[i]);
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Tutorial list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<TutorialTemplate> GetTutorialDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<TutorialTemplate> tutorialList = new global::System.Collections.Generic.List<TutorialTemplate>(i);
            for (int j = 0; j < i; j++) {
                tutorialList.Add(GetTutorialDatabaseById(ids[j]));
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Gets the VideoEventDatabaseById
        /// </summary>
        /// <value>
        /// VideoEventDatabaseById
        /// </value>
        public VideoEventTemplate GetVideoEventDatabaseById(string id) {
            // Video event lookup over VideoEventDatabase (field 29). The cache is built on the
            // first call with a non-null id.
            object template;
            if (id != null) {
                if (videoEventDatabasesById == null || !videoEventDatabasesById.IsValidFor(VideoEventDatabase)) {
                    videoEventDatabasesById = new ArrayByIdCache(VideoEventDatabase, VideoEventDatabase.Length);
                    for (int i = 0, l = VideoEventDatabase.Length; i < l; i++) {
                        VideoEventTemplate item = VideoEventDatabase[i];
                        if (item != null) {
                            videoEventDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                videoEventDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as VideoEventTemplate;
        }
        
        /// <summary>
        /// Video event batch, aligned with ids.
        /// </summary>
        public VideoEventTemplate[] GetVideoEventDatabaseList(string[] ids) {
            int i = ids.Length;
            VideoEventTemplate[] videoEventList = new VideoEventTemplate[i];
            for (--i; i >= 0; --i) {
                videoEventList[i] = GetVideoEventDatabaseById(ids[i]);
            }
            return videoEventList;
        }
        
        /// <summary>
        /// Video event list batch, aligned with ids.
        /// </summary>
        public global::System.Collections.Generic.List<VideoEventTemplate> GetVideoEventDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<VideoEventTemplate> videoEventList = new global::System.Collections.Generic.List<VideoEventTemplate>(i);
            for (int j = 0; j < i; j++) {
                videoEventList.Add(GetVideoEventDatabaseById(ids[j]));
            }
            return videoEventList;
        }
        
        /// <summary>
        /// Gets the ChestDatabaseById
        /// </summary>
        /// <value>
        /// ChestDatabaseById
        /// </value>
        public ChestTemplate GetChestDatabaseById(string id) {
            // Chest lookup over ChestDatabase (field 30). InAppPurchaseChestDatabase (field 36)
            // and ChestTemplateItems (field 41) are separate tables with separate getters.
            object template;
            if (id != null) {
                if (chestDatabasesById == null || !chestDatabasesById.IsValidFor(ChestDatabase)) {
                    chestDatabasesById = new ArrayByIdCache(ChestDatabase, ChestDatabase.Length);
                    for (int i = 0, l = ChestDatabase.Length; i < l; i++) {
                        ChestTemplate item = ChestDatabase[i];
                        if (item != null) {
                            chestDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                chestDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as ChestTemplate;
        }
        
        /// <summary>
        /// Chest batch: one slot per id, filled from the end.
        /// </summary>
        public ChestTemplate[] GetChestDatabaseList(string[] ids) {
            int i = ids.Length;
            ChestTemplate[] ChestList = new ChestTemplate[i];
            for (--i; i >= 0; --i) {
                ChestList[i] = GetChestDatabaseById(ids[i]);
            }
            return ChestList;
        }
        
        /// <summary>
        /// Chest list batch, filled from the start.
        /// </summary>
        public global::System.Collections.Generic.List<ChestTemplate> GetChestDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ChestTemplate> chestList = new global::System.Collections.Generic.List<ChestTemplate>(i);
            for (int j = 0; j < i; j++) {
                chestList.Add(GetChestDatabaseById(ids[j]));
            }
            return chestList;
        }
        
        /// <summary>
        /// Gets the PlayerBuffTemplateById
        /// </summary>
        /// <value>
        /// PlayerBuffTemplateById
        /// </value>
        public PlayerBuffTemplate GetPlayerBuffTemplateById(string id) {
            // Looks up the PlayerBuffTemplate table (field 31) through playerBuffTemplatesById.
            // The local is named buff, but the flow is the same: a null id returns null, otherwise
            // the cache is checked, rebuilt if needed, then queried.
            object buff;
            if (id != null) {
                if (playerBuffTemplatesById == null || !playerBuffTemplatesById.IsValidFor(PlayerBuffTemplate)) {
                    playerBuffTemplatesById = new ArrayByIdCache(PlayerBuffTemplate, PlayerBuffTemplate.Length);
                    for (int i = 0, l = PlayerBuffTemplate.Length; i < l; i++) {
                        PlayerBuffTemplate item = PlayerBuffTemplate[i];
                        if (item != null) {
                            // Keys on the Id property rather than id; a change to that property's
                            // name must be made here too.
                            playerBuffTemplatesById[item.Id] = item;
                        }
                        
                    }
                    
                }
                
                playerBuffTemplatesById.TryGetValue(id, out buff);
            } else {
                buff = null;
            }
            return buff as PlayerBuffTemplate;
        }
        
        /// <summary>
        /// Player buff batch; slots line up with ids.
        /// </summary>
        public PlayerBuffTemplate[] GetPlayerBuffTemplateList(string[] ids) {
            int i = ids.Length;
            PlayerBuffTemplate[] buffList = new PlayerBuffTemplate[i];
            for (--i; i >= 0; --i) {
                buffList[i] = GetPlayerBuffTemplateById(ids[i]);
            }
            return buffList;
        }
        
        /// <summary>
        /// Player buff list batch; a null ids list throws at ids.Count.
        /// </summary>
        public global::System.Collections.Generic.List<PlayerBuffTemplate> GetPlayerBuffTemplateGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<PlayerBuffTemplate> buffList = new global::System.Collections.Generic.List<PlayerBuffTemplate>(i);
            for (int j = 0; j < i; j++) {
                buffList.Add(GetPlayerBuffTemplateById(ids[j]));
            }
            return buffList;
        }
        
        /// <summary>
        /// Gets the ShopItemById
        /// </summary>
        /// <value>
        /// ShopItemById
        /// </value>
        public ShopItemTemplate GetShopItemById(string id) {
            // Shop item lookup over ShopItems (field 32), keyed by each item's Id property. The
            // single-item getter is named GetShopItemById, while the batch methods use the plural
            // ShopItems.
            object shopItem;
            if (id != null) {
                if (shopItemsById == null || !shopItemsById.IsValidFor(ShopItems)) {
                    shopItemsById = new ArrayByIdCache(ShopItems, ShopItems.Length);
                    for (int i = 0, l = ShopItems.Length; i < l; i++) {
                        ShopItemTemplate item = ShopItems[i];
                        if (item != null) {
                            // The key comes from Id; an item whose Id differs from the id a caller
                            // uses is not found.
                            shopItemsById[item.Id] = item;
                        }
                        
                    }
                    
                }
                
                shopItemsById.TryGetValue(id, out shopItem);
            } else {
                shopItem = null;
            }
            return shopItem as ShopItemTemplate;
        }
        
        /// <summary>
        /// Shop item batch over ShopItems, one getter call per id.
        /// </summary>
        public ShopItemTemplate[] GetShopItemsList(string[] ids) {
            int i = ids.Length;
            ShopItemTemplate[] shopItemsList = new ShopItemTemplate[i];
            for (--i; i >= 0; --i) {
                shopItemsList[i] = GetShopItemById(ids[i]);
            }
            return shopItemsList;
        }
        
        /// <summary>
        /// Shop item list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<ShopItemTemplate> GetShopItemsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<ShopItemTemplate> shopItemsList = new global::System.Collections.Generic.List<ShopItemTemplate>(i);
            for (int j = 0; j < i; j++) {
                shopItemsList.Add(GetShopItemById(ids[j]));
            }
            return shopItemsList;
        }
        
        /// <summary>
        /// Gets the TutorialPhaseById
        /// </summary>
        /// <value>
        /// TutorialPhaseById
        /// </value>
        public TutorialPhaseTemplate GetTutorialPhaseById(string id) {
            // Tutorial phase lookup over TutorialPhases (field 33). The getter name is singular
            // while the field and batch methods are plural.
            object template;
            if (id != null) {
                if (tutorialPhasesById == null || !tutorialPhasesById.IsValidFor(TutorialPhases)) {
                    tutorialPhasesById = new ArrayByIdCache(TutorialPhases, TutorialPhases.Length);
                    for (int i = 0, l = TutorialPhases.Length; i < l; i++) {
                        TutorialPhaseTemplate item = TutorialPhases[i];
                        if (item != null) {
                            tutorialPhasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                tutorialPhasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as TutorialPhaseTemplate;
        }
        
        /// <summary>
        /// Phase batch; for ids {"p1", null} it returns two slots, the second null.
        /// </summary>
        public TutorialPhaseTemplate[] GetTutorialPhasesList(string[] ids) {
            int i = ids.Length;
            TutorialPhaseTemplate[] tutorialList = new TutorialPhaseTemplate[i];
            for (--i; i >= 0; --i) {
                tutorialList[i] = GetTutorialPhaseById(ids[i]);
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Phase list batch, forward fill.
        /// </summary>
        public global::System.Collections.Generic.List<TutorialPhaseTemplate> GetTutorialPhasesGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<TutorialPhaseTemplate> tutorialList = new global::System.Collections.Generic.List<TutorialPhaseTemplate>(i);
            for (int j = 0; j < i; j++) {
                tutorialList.Add(GetTutorialPhaseById(ids[j]));
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Gets the OnboardingFlowById
        /// </summary>
        /// <value>
        /// OnboardingFlowById
        /// </value>
        public OnboardingFlowTemplate GetOnboardingFlowById(string id) {
            // Onboarding flow lookup over OnboardingFlows (field 34) and onboardingFlowsById.
            object template;
            if (id != null) {
                if (onboardingFlowsById == null || !onboardingFlowsById.IsValidFor(OnboardingFlows)) {
                    onboardingFlowsById = new ArrayByIdCache(OnboardingFlows, OnboardingFlows.Length);
                    for (int i = 0, l = OnboardingFlows.Length; i < l; i++) {
                        OnboardingFlowTemplate item = OnboardingFlows[i];
                        if (item != null) {
                            onboardingFlowsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                onboardingFlowsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as OnboardingFlowTemplate;
        }
        
        /// <summary>
        /// Onboarding flow batch, aligned with ids; the local keeps the name tutorialList but holds
        /// OnboardingFlowTemplate values.
        /// </summary>
        public OnboardingFlowTemplate[] GetOnboardingFlowsList(string[] ids) {
            int i = ids.Length;
            OnboardingFlowTemplate[] tutorialList = new OnboardingFlowTemplate[i];
            for (--i; i >= 0; --i) {
                tutorialList[i] = GetOnboardingFlowById(ids[i]);
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Onboarding flow list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<OnboardingFlowTemplate> GetOnboardingFlowsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<OnboardingFlowTemplate> tutorialList = new global::System.Collections.Generic.List<OnboardingFlowTemplate>(i);
            for (int j = 0; j < i; j++) {
                tutorialList.Add(GetOnboardingFlowById(ids[j]));
            }
            return tutorialList;
        }
        
        /// <summary>
        /// Gets the InAppPurchaseSkuDatabaseById
        /// </summary>
        /// <value>
        /// InAppPurchaseSkuDatabaseById
        /// </value>
        public InAppPurchaseSkuTemplate GetInAppPurchaseSkuDatabaseById(string id) {
            // In-app purchase SKU lookup over InAppPurchaseSkuDatabase (field 35). Matching is by
            // the template's id string only.
            object template;
            if (id != null) {
                if (inAppPurchaseSkuDatabasesById == null || !inAppPurchaseSkuDatabasesById.IsValidFor(InAppPurchaseSkuDatabase)) {
                    inAppPurchaseSkuDatabasesById = new ArrayByIdCache(InAppPurchaseSkuDatabase, InAppPurchaseSkuDatabase.Length);
                    for (int i = 0, l = InAppPurchaseSkuDatabase.Length; i < l; i++) {
                        InAppPurchaseSkuTemplate item = InAppPurchaseSkuDatabase[i];
                        if (item != null) {
                            inAppPurchaseSkuDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                inAppPurchaseSkuDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as InAppPurchaseSkuTemplate;
        }
        
        /// <summary>
        /// SKU batch, filled from the last slot.
        /// </summary>
        public InAppPurchaseSkuTemplate[] GetInAppPurchaseSkuDatabaseList(string[] ids) {
            int i = ids.Length;
            InAppPurchaseSkuTemplate[] inAppPurchaseSkuList = new InAppPurchaseSkuTemplate[i];
            for (--i; i >= 0; --i) {
                inAppPurchaseSkuList[i] = GetInAppPurchaseSkuDatabaseById(ids[i]);
            }
            return inAppPurchaseSkuList;
        }
        
        /// <summary>
        /// SKU list batch, filled from the first entry.
        /// </summary>
        public global::System.Collections.Generic.List<InAppPurchaseSkuTemplate> GetInAppPurchaseSkuDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<InAppPurchaseSkuTemplate> inAppPurchaseSkuList = new global::System.Collections.Generic.List<InAppPurchaseSkuTemplate>(i);
            for (int j = 0; j < i; j++) {
                inAppPurchaseSkuList.Add(GetInAppPurchaseSkuDatabaseById(ids[j]));
            }
            return inAppPurchaseSkuList;
        }
        
        /// <summary>
        /// Gets the InAppPurchaseChestDatabaseById
        /// </summary>
        /// <value>
        /// InAppPurchaseChestDatabaseById
        /// </value>
        public InAppPurchaseChestTemplate GetInAppPurchaseChestDatabaseById(string id) {
            // In-app purchase chest lookup over InAppPurchaseChestDatabase (field 36), separate
            // from ChestDatabase.
            object template;
            if (id != null) {
                if (inAppPurchaseChestDatabasesById == null || !inAppPurchaseChestDatabasesById.IsValidFor(InAppPurchaseChestDatabase)) {
                    inAppPurchaseChestDatabasesById = new ArrayByIdCache(InAppPurchaseChestDatabase, InAppPurchaseChestDatabase.Length);
                    for (int i = 0, l = InAppPurchaseChestDatabase.Length; i < l; i++) {
                        InAppPurchaseChestTemplate item = InAppPurchaseChestDatabase[i];
                        if (item != null) {
                            inAppPurchaseChestDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                inAppPurchaseChestDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as InAppPurchaseChestTemplate;
        }
        
        /// <summary>
        /// Purchase chest batch; a null id yields a null slot.
        /// </summary>
        public InAppPurchaseChestTemplate[] GetInAppPurchaseChestDatabaseList(string[] ids) {
            int i = ids.Length;
            InAppPurchaseChestTemplate[] inAppPurchaseChestList = new InAppPurchaseChestTemplate[i];
            for (--i; i >= 0; --i) {
                inAppPurchaseChestList[i] = GetInAppPurchaseChestDatabaseById(ids[i]);
            }
            return inAppPurchaseChestList;
        }
        
        /// <summary>
        /// Purchase chest list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<InAppPurchaseChestTemplate> GetInAppPurchaseChestDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<InAppPurchaseChestTemplate> inAppPurchaseChestList = new global::System.Collections.Generic.List<InAppPurchaseChestTemplate>(i);
            for (int j = 0; j < i; j++) {
                inAppPurchaseChestList.Add(GetInAppPurchaseChestDatabaseById(ids[j]));
            }
            return inAppPurchaseChestList;
        }
        
        /// <summary>
        /// Gets the LocalNotificationById
        /// </summary>
        /// <value>
        /// LocalNotificationById
        /// </value>
        public LocalNotificationConfig GetLocalNotificationById(string id) {
            // Local notification lookup over LocalNotifications (field 37). The getter name is
            // singular; the table and batch names are plural.
            object template;
            if (id != null) {
                if (localNotificationsById == null || !localNotificationsById.IsValidFor(LocalNotifications)) {
                    localNotificationsById = new ArrayByIdCache(LocalNotifications, LocalNotifications.Length);
                    for (int i = 0, l = LocalNotifications.Length; i < l; i++) {
                        LocalNotificationConfig item = LocalNotifications[i];
                        if (item != null) {
                            localNotificationsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                localNotificationsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as LocalNotificationConfig;
        }
        
        /// <summary>
        /// Notification batch, one slot per id.
        /// </summary>
        public LocalNotificationConfig[] GetLocalNotificationsList(string[] ids) {
            int i = ids.Length;
            LocalNotificationConfig[] localNotificationsList = new LocalNotificationConfig[i];
            for (--i; i >= 0; --i) {
                localNotificationsList[i] = GetLocalNotificationById(ids[i]);
            }
            return localNotificationsList;
        }
        
        /// <summary>
        /// Notification list batch; an empty list returns an empty list.
        /// </summary>
        public global::System.Collections.Generic.List<LocalNotificationConfig> GetLocalNotificationsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<LocalNotificationConfig> localNotificationsList = new global::System.Collections.Generic.List<LocalNotificationConfig>(i);
            for (int j = 0; j < i; j++) {
                localNotificationsList.Add(GetLocalNotificationById(ids[j]));
            }
            return localNotificationsList;
        }
        
        /// <summary>
        /// Gets the LoadingScreenConfigById
        /// </summary>
        /// <value>
        /// LoadingScreenConfigById
        /// </value>
        public LoadingScreenConfig GetLoadingScreenConfigById(string id) {
            // Loading screen lookup over the LoadingScreenConfig array (field 38). Inside this
            // method, LoadingScreenConfig before item names the type, and
            // LoadingScreenConfig.Length and LoadingScreenConfig[i] name the field.
            object template;
            if (id != null) {
                if (loadingScreenConfigsById == null || !loadingScreenConfigsById.IsValidFor(LoadingScreenConfig)) {
                    loadingScreenConfigsById = new ArrayByIdCache(LoadingScreenConfig, LoadingScreenConfig.Length);
                    for (int i = 0, l = LoadingScreenConfig.Length; i < l; i++) {
                        LoadingScreenConfig item = LoadingScreenConfig[i];
                        if (item != null) {
                            loadingScreenConfigsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                loadingScreenConfigsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as LoadingScreenConfig;
        }
        
        /// <summary>
        /// Loading screen batch, aligned with ids.
        /// </summary>
        public LoadingScreenConfig[] GetLoadingScreenConfigList(string[] ids) {
            int i = ids.Length;
            LoadingScreenConfig[] loadingScreenConfigList = new LoadingScreenConfig[i];
            for (--i; i >= 0; --i) {
                loadingScreenConfigList[i] = GetLoadingScreenConfigById(ids[i]);
            }
            return loadingScreenConfigList;
        }
        
        /// <summary>
        /// Loading screen list batch, aligned with ids.
        /// </summary>
        public global::System.Collections.Generic.List<LoadingScreenConfig> GetLoadingScreenConfigGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<LoadingScreenConfig> loadingScreenConfigList = new global::System.Collections.Generic.List<LoadingScreenConfig>(i);
            for (int j = 0; j < i; j++) {
                loadingScreenConfigList.Add(GetLoadingScreenConfigById(ids[j]));
            }
            return loadingScreenConfigList;
        }
        
        /// <summary>
        /// Gets the EventDatabaseById
        /// </summary>
        /// <value>
        /// EventDatabaseById
        /// </value>
        public EventTemplate GetEventDatabaseById(string id) {
            // Event lookup over EventDatabase (field 39) and eventDatabasesById.
            object template;
            if (id != null) {
                if (eventDatabasesById == null || !eventDatabasesById.IsValidFor(EventDatabase)) {
                    eventDatabasesById = new ArrayByIdCache(EventDatabase, EventDatabase.Length);
                    for (int i = 0, l = EventDatabase.Length; i < l; i++) {
                        EventTemplate item = EventDatabase[i];
                        if (item != null) {
                            eventDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                eventDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as EventTemplate;
        }
        
        /// <summary>
        /// Event batch, filled backward from ids.Length - 1.
        /// </summary>
        public EventTemplate[] GetEventDatabaseList(string[] ids) {
            int i = ids.Length;
            EventTemplate[] eventList = new EventTemplate[i];
            for (--i; i >= 0; --i) {
                eventList[i] = GetEventDatabaseById(ids[i]);
            }
            return eventList;
        }
        
        /// <summary>
        /// Event list batch, filled forward from 0.
        /// </summary>
        public global::System.Collections.Generic.List<EventTemplate> GetEventDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<EventTemplate> eventList = new global::System.Collections.Generic.List<EventTemplate>(i);
            for (int j = 0; j < i; j++) {
                eventList.Add(GetEventDatabaseById(ids[j]));
            }
            return eventList;
        }
        
        /// <summary>
        /// Gets the SkinConfigById
        /// </summary>
        /// <value>
        /// SkinConfigById
        /// </value>
        public SkinConfig GetSkinConfigById(string id) {
            // Skin lookup over SkinConfigs (field 40). The local is named skinConfig, but the
            // steps match the other by-id getters.
            object skinConfig;
            if (id != null) {
                if (skinConfigsById == null || !skinConfigsById.IsValidFor(SkinConfigs)) {
                    skinConfigsById = new ArrayByIdCache(SkinConfigs, SkinConfigs.Length);
                    for (int i = 0, l = SkinConfigs.Length; i < l; i++) {
                        SkinConfig item = SkinConfigs[i];
                        if (item != null) {
                            skinConfigsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                skinConfigsById.TryGetValue(id, out skinConfig);
            } else {
                skinConfig = null;
            }
            return skinConfig as SkinConfig;
        }
        
        /// <summary>
        /// Skin batch; ids must be non-null.
        /// </summary>
        public SkinConfig[] GetSkinConfigsList(string[] ids) {
            int i = ids.Length;
            SkinConfig[] skinConfigsList = new SkinConfig[i];
            for (--i; i >= 0; --i) {
                skinConfigsList[i] = GetSkinConfigById(ids[i]);
            }
            return skinConfigsList;
        }
        
        /// <summary>
        /// Skin list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<SkinConfig> GetSkinConfigsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<SkinConfig> skinConfigsList = new global::System.Collections.Generic.List<SkinConfig>(i);
            for (int j = 0; j < i; j++) {
                skinConfigsList.Add(GetSkinConfigById(ids[j]));
            }
            return skinConfigsList;
        }
        
        /// <summary>
        /// Gets the ChestTemplateItemById
        /// </summary>
        /// <value>
        /// ChestTemplateItemById
        /// </value>
        public Reward GetChestTemplateItemById(string id) {
            // Looks up ChestTemplateItems, a Reward array read under field 41, keyed by each
            // Reward's Id. The method returns Reward, not a template type, so callers get whatever
            // Reward subtype ReadAndCreate produced.
            object template;
            if (id != null) {
                if (chestTemplateItemsById == null || !chestTemplateItemsById.IsValidFor(ChestTemplateItems)) {
                    chestTemplateItemsById = new ArrayByIdCache(ChestTemplateItems, ChestTemplateItems.Length);
                    for (int i = 0, l = ChestTemplateItems.Length; i < l; i++) {
                        Reward item = ChestTemplateItems[i];
                        if (item != null) {
                            // Uses Id, like the player buff and shop item caches.
                            chestTemplateItemsById[item.Id] = item;
                        }
                        
                    }
                    
                }
                
                chestTemplateItemsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as Reward;
        }
        
        /// <summary>
        /// Reward batch, aligned with ids.
        /// </summary>
        public Reward[] GetChestTemplateItemsList(string[] ids) {
            int i = ids.Length;
            Reward[] chestTemplateItemList = new Reward[i];
            for (--i; i >= 0; --i) {
                chestTemplateItemList[i] = GetChestTemplateItemById(ids[i]);
            }
            return chestTemplateItemList;
        }
        
        /// <summary>
        /// Reward list batch, aligned with ids.
        /// </summary>
        public global::System.Collections.Generic.List<Reward> GetChestTemplateItemsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<Reward> chestTemplateItemList = new global::System.Collections.Generic.List<Reward>(i);
            for (int j = 0; j < i; j++) {
                chestTemplateItemList.Add(GetChestTemplateItemById(ids[j]));
            }
            return chestTemplateItemList;
        }
        
        /// <summary>
        /// Gets the SubscriptionConfigById
        /// </summary>
        /// <value>
        /// SubscriptionConfigById
        /// </value>
        public SubscriptionConfig GetSubscriptionConfigById(string id) {
            // Subscription lookup over SubscriptionConfigs (field 42) and subscriptionConfigsById.
            object template;
            if (id != null) {
                if (subscriptionConfigsById == null || !subscriptionConfigsById.IsValidFor(SubscriptionConfigs)) {
                    subscriptionConfigsById = new ArrayByIdCache(SubscriptionConfigs, SubscriptionConfigs.Length);
                    for (int i = 0, l = SubscriptionConfigs.Length; i < l; i++) {
                        SubscriptionConfig item = SubscriptionConfigs[i];
                        if (item != null) {
                            subscriptionConfigsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                subscriptionConfigsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as SubscriptionConfig;
        }
        
        /// <summary>
        /// Subscription batch, one getter call per id.
        /// </summary>
        public SubscriptionConfig[] GetSubscriptionConfigsList(string[] ids) {
            int i = ids.Length;
            SubscriptionConfig[] subscriptionConfigsList = new SubscriptionConfig[i];
            for (--i; i >= 0; --i) {
                subscriptionConfigsList[i] = GetSubscriptionConfigById(ids[i]);
            }
            return subscriptionConfigsList;
        }
        
        /// <summary>
        /// Subscription list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<SubscriptionConfig> GetSubscriptionConfigsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<SubscriptionConfig> subscriptionConfigsList = new global::System.Collections.Generic.List<SubscriptionConfig>(i);
            for (int j = 0; j < i; j++) {
                subscriptionConfigsList.Add(GetSubscriptionConfigById(ids[j]));
            }
            return subscriptionConfigsList;
        }
        
        /// <summary>
        /// Gets the DeeplinkRewardById
        /// </summary>
        /// <value>
        /// DeeplinkRewardById
        /// </value>
        public DeeplinkReward GetDeeplinkRewardById(string id) {
            // Deeplink reward lookup over DeeplinkRewards (field 43). DeeplinkReward has its own
            // table and is not searched through ChestTemplateItems.
            object template;
            if (id != null) {
                if (deeplinkRewardsById == null || !deeplinkRewardsById.IsValidFor(DeeplinkRewards)) {
                    deeplinkRewardsById = new ArrayByIdCache(DeeplinkRewards, DeeplinkRewards.Length);
                    for (int i = 0, l = DeeplinkRewards.Length; i < l; i++) {
                        DeeplinkReward item = DeeplinkRewards[i];
                        if (item != null) {
                            deeplinkRewardsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                deeplinkRewardsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as DeeplinkReward;
        }
        
        /// <summary>
        /// Deeplink reward batch; an empty ids array returns an empty array.
        /// </summary>
        public DeeplinkReward[] GetDeeplinkRewardsList(string[] ids) {
            int i = ids.Length;
            DeeplinkReward[] deeplinkRewardList = new DeeplinkReward[i];
            for (--i; i >= 0; --i) {
                deeplinkRewardList[i] = GetDeeplinkRewardById(ids[i]);
            }
            return deeplinkRewardList;
        }
        
        /// <summary>
        /// Deeplink reward list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<DeeplinkReward> GetDeeplinkRewardsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<DeeplinkReward> deeplinkRewardList = new global::System.Collections.Generic.List<DeeplinkReward>(i);
            for (int j = 0; j < i; j++) {
                deeplinkRewardList.Add(GetDeeplinkRewardById(ids[j]));
            }
            return deeplinkRewardList;
        }
        
        /// <summary>
        /// Gets the TagById
        /// </summary>
        /// <value>
        /// TagById
        /// </value>
        public Tag GetTagById(string id) {
            // Tag lookup over Tags (field 44). Tags are found only by exact id match.
            object template;
            if (id != null) {
                if (tagsById == null || !tagsById.IsValidFor(Tags)) {
                    tagsById = new ArrayByIdCache(Tags, Tags.Length);
                    for (int i = 0, l = Tags.Length; i < l; i++) {
                        Tag item = Tags[i];
                        if (item != null) {
                            tagsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                tagsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as Tag;
        }
        
        /// <summary>
        /// Tag batch; repeated ids give repeated results.
        /// </summary>
        public Tag[] GetTagsList(string[] ids) {
            int i = ids.Length;
            Tag[] tagsList = new Tag[i];
            for (--i; i >= 0; --i) {
                tagsList[i] = GetTagById(ids[i]);
            }
            return tagsList;
        }
        
        /// <summary>
        /// Tag list batch, forward fill.
        /// </summary>
        public global::System.Collections.Generic.List<Tag> GetTagsGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<Tag> tagsList = new global::System.Collections.Generic.List<Tag>(i);
            for (int j = 0; j < i; j++) {
                tagsList.Add(GetTagById(ids[j]));
            }
            return tagsList;
        }
        
        /// <summary>
        /// Gets the CrewLogoById
        /// </summary>
        /// <value>
        /// CrewLogoById
        /// </value>
        public CrewLogoConfig GetCrewLogoById(string id) {
            // Crew logo lookup over CrewLogos (field 45) and crewLogosById.
            object template;
            if (id != null) {
                if (crewLogosById == null || !crewLogosById.IsValidFor(CrewLogos)) {
                    crewLogosById = new ArrayByIdCache(CrewLogos, CrewLogos.Length);
                    for (int i = 0, l = CrewLogos.Length; i < l; i++) {
                        CrewLogoConfig item = CrewLogos[i];
                        if (item != null) {
                            crewLogosById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                crewLogosById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as CrewLogoConfig;
        }
        
        /// <summary>
        /// Crew logo batch, aligned with ids.
        /// </summary>
        public CrewLogoConfig[] GetCrewLogosList(string[] ids) {
            int i = ids.Length;
            CrewLogoConfig[] crewLogosList = new CrewLogoConfig[i];
            for (--i; i >= 0; --i) {
                crewLogosList[i] = GetCrewLogoById(ids[i]);
            }
            return crewLogosList;
        }
        
        /// <summary>
        /// Crew logo list batch, aligned with ids.
        /// </summary>
        public global::System.Collections.Generic.List<CrewLogoConfig> GetCrewLogosGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<CrewLogoConfig> crewLogosList = new global::System.Collections.Generic.List<CrewLogoConfig>(i);
            for (int j = 0; j < i; j++) {
                crewLogosList.Add(GetCrewLogoById(ids[j]));
            }
            return crewLogosList;
        }
        
        /// <summary>
        /// Gets the DeviceModelUIById
        /// </summary>
        /// <value>
        /// DeviceModelUIById
        /// </value>
        public DeviceUiConfig GetDeviceModelUIById(string id) {
            // Device UI lookup over DeviceModelUI (field 46). The id passed in is compared with
            // each DeviceUiConfig's id string.
            object template;
            if (id != null) {
                if (deviceModelUIsById == null || !deviceModelUIsById.IsValidFor(DeviceModelUI)) {
                    deviceModelUIsById = new ArrayByIdCache(DeviceModelUI, DeviceModelUI.Length);
                    for (int i = 0, l = DeviceModelUI.Length; i < l; i++) {
                        DeviceUiConfig item = DeviceModelUI[i];
                        if (item != null) {
                            deviceModelUIsById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                deviceModelUIsById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as DeviceUiConfig;
        }
        
        /// <summary>
        /// Device UI batch; a null id yields a null slot.
        /// </summary>
        public DeviceUiConfig[] GetDeviceModelUIList(string[] ids) {
            int i = ids.Length;
            DeviceUiConfig[] deviceModelUIList = new DeviceUiConfig[i];
            for (--i; i >= 0; --i) {
                deviceModelUIList[i] = GetDeviceModelUIById(ids[i]);
            }
            return deviceModelUIList;
        }
        
        /// <summary>
        /// Device UI list batch in ids order.
        /// </summary>
        public global::System.Collections.Generic.List<DeviceUiConfig> GetDeviceModelUIGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<DeviceUiConfig> deviceModelUIList = new global::System.Collections.Generic.List<DeviceUiConfig>(i);
            for (int j = 0; j < i; j++) {
                deviceModelUIList.Add(GetDeviceModelUIById(ids[j]));
            }
            return deviceModelUIList;
        }
        
        /// <summary>
        /// Gets the RequirementDatabaseById
        /// </summary>
        /// <value>
        /// RequirementDatabaseById
        /// </value>
        public Requirement GetRequirementDatabaseById(string id) {
            // Requirement lookup over RequirementDatabase (field 47). Like ChestTemplateItems,
            // this table is built by a ReadAndCreate method, so the stored elements may be
            // subtypes of Requirement.
            object template;
            if (id != null) {
                if (requirementDatabasesById == null || !requirementDatabasesById.IsValidFor(RequirementDatabase)) {
                    requirementDatabasesById = new ArrayByIdCache(RequirementDatabase, RequirementDatabase.Length);
                    for (int i = 0, l = RequirementDatabase.Length; i < l; i++) {
                        Requirement item = RequirementDatabase[i];
                        if (item != null) {
                            requirementDatabasesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                requirementDatabasesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as Requirement;
        }
        
        /// <summary>
        /// Requirement batch, filled backward.
        /// </summary>
        public Requirement[] GetRequirementDatabaseList(string[] ids) {
            int i = ids.Length;
            Requirement[] requirementList = new Requirement[i];
            for (--i; i >= 0; --i) {
                requirementList[i] = GetRequirementDatabaseById(ids[i]);
            }
            return requirementList;
        }
        
        /// <summary>
        /// Requirement list batch, filled forward.
        /// </summary>
        public global::System.Collections.Generic.List<Requirement> GetRequirementDatabaseGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<Requirement> requirementList = new global::System.Collections.Generic.List<Requirement>(i);
            for (int j = 0; j < i; j++) {
                requirementList.Add(GetRequirementDatabaseById(ids[j]));
            }
            return requirementList;
        }
        
        /// <summary>
        /// Gets the RaceBoostTemplateById
        /// </summary>
        /// <value>
        /// RaceBoostTemplateById
        /// </value>
        public RaceBoostTemplate GetRaceBoostTemplateById(string id) {
            // Race boost lookup over RaceBoostTemplates (field 48), the last numbered table. It is
            // also the last by-id getter in this class.
            object template;
            if (id != null) {
                if (raceBoostTemplatesById == null || !raceBoostTemplatesById.IsValidFor(RaceBoostTemplates)) {
                    raceBoostTemplatesById = new ArrayByIdCache(RaceBoostTemplates, RaceBoostTemplates.Length);
                    for (int i = 0, l = RaceBoostTemplates.Length; i < l; i++) {
                        RaceBoostTemplate item = RaceBoostTemplates[i];
                        if (item != null) {
                            raceBoostTemplatesById[item.id] = item;
                        }
                        
                    }
                    
                }
                
                raceBoostTemplatesById.TryGetValue(id, out template);
            } else {
                template = null;
            }
            return template as RaceBoostTemplate;
        }
        
        /// <summary>
        /// Race boost batch; ids must be non-null.
        /// </summary>
        public RaceBoostTemplate[] GetRaceBoostTemplatesList(string[] ids) {
            int i = ids.Length;
            RaceBoostTemplate[] raceBoostTemplateList = new RaceBoostTemplate[i];
            for (--i; i >= 0; --i) {
                raceBoostTemplateList[i] = GetRaceBoostTemplateById(ids[i]);
            }
            return raceBoostTemplateList;
        }
        
        /// <summary>
        /// Race boost list batch with preset capacity.
        /// </summary>
        public global::System.Collections.Generic.List<RaceBoostTemplate> GetRaceBoostTemplatesGList(global::System.Collections.Generic.List<string> ids) {
            int i = ids.Count;
            global::System.Collections.Generic.List<RaceBoostTemplate> raceBoostTemplateList = new global::System.Collections.Generic.List<RaceBoostTemplate>(i);
            for (int j = 0; j < i; j++) {
                raceBoostTemplateList.Add(GetRaceBoostTemplateById(ids[j]));
            }
            return raceBoostTemplateList;
        }
        
        /// <summary>
        /// Returns the string that represents this config version.
        /// </summary>
        /// <returns>
        /// The config version.
        /// </returns>
        public override String GetVersion() {
            // Returns the string that field 1000 fills; it is empty until read or set.
            return version;
        }
        
        /// <summary>
        /// Sets the string that represents this config version
        /// </summary>
        public override void SetVersion(String ver) {
            // Stores ver as given. A null or empty value means Write will leave out field 1000.
            version = ver;
        }
        
        /// <summary>
        /// Reads the property identified by the key
        /// <param name="_key">the identifier of the property</param>
        /// <param name="_input">the ProtoInput from which values are read</param>
        /// </summary>
        protected override void ReadKey(int _key, ProtoInput _input) {
            // Handles one field number per call and changes only the member that number names, so
            // a field absent from the input keeps its current value, and a field read twice keeps
            // the last value. Numbers 1–48 are tables read with ReadObjects. Numbers 101–104 and
            // 1001–1009, except 1005 and 1006, are single objects read with ReadObject, and 1000,
            // 1005 and 1006 are strings. Assigning a table here does not touch its cache.
            switch (_key) {
                case 1:
                // The array cast requires ReadObjects to return an array of the requested element
                // type; an array of any other type would make the cast throw.
                WeaponDatabase = ((WeaponTemplate[]) _input.ReadObjects(typeof(WeaponTemplate)));
                break;
                
                case 2:
                PlayerVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 3:
                RoadChunkDatabase = ((RoadChunkTemplate[]) _input.ReadObjects(typeof(RoadChunkTemplate)));
                break;
                
                case 4:
                ProjectileDatabase = ((ProjectileTemplate[]) _input.ReadObjects(typeof(ProjectileTemplate)));
                break;
                
                case 5:
                PickupDatabase = ((PickupTemplate[]) _input.ReadObjects(typeof(PickupTemplate)));
                break;
                
                case 6:
                LootTableDatabase = ((LootTableTemplate[]) _input.ReadObjects(typeof(LootTableTemplate)));
                break;
                
                case 7:
                BuffDatabase = ((BuffTemplate[]) _input.ReadObjects(typeof(BuffTemplate)));
                break;
                
                case 8:
                ObstacleDatabase = ((ObstacleTemplate[]) _input.ReadObjects(typeof(ObstacleTemplate)));
                break;
                
                case 9:
                ObstacleSequenceDatabase = ((ObstacleSequenceTemplate[]) _input.ReadObjects(typeof(ObstacleSequenceTemplate)));
                break;
                
                case 10:
                // Field 10 also reads VehicleTemplate, as do fields 2, 14, 18, 21 and 27; only the
                // number decides which vehicle table receives the data.
                NpcVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 11:
                MoveSequenceDatabase = ((MoveSequenceTemplate[]) _input.ReadObjects(typeof(MoveSequenceTemplate)));
                break;
                
                case 12:
                WeaponProgressionDatabase = ((WeaponProgressionTemplate[]) _input.ReadObjects(typeof(WeaponProgressionTemplate)));
                break;
                
                case 13:
                DroneDatabase = ((DroneTemplate[]) _input.ReadObjects(typeof(DroneTemplate)));
                break;
                
                case 14:
                BossVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 15:
                DestructionDatabase = ((DestructionTemplate[]) _input.ReadObjects(typeof(DestructionTemplate)));
                break;
                
                case 16:
                // Field 16 reads RoadChunkTemplate, the same type as field 3, into the overlay
                // table.
                RoadOverlayDatabase = ((RoadChunkTemplate[]) _input.ReadObjects(typeof(RoadChunkTemplate)));
                break;
                
                case 17:
                PlayerUpgradesDatabase = ((PlayerUpgrades[]) _input.ReadObjects(typeof(PlayerUpgrades)));
                break;
                
                case 18:
                RivalVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 19:
                MissionDatabase = ((MissionTemplate[]) _input.ReadObjects(typeof(MissionTemplate)));
                break;
                
                case 20:
                MissionRankDatabase = ((MissionRankTemplate[]) _input.ReadObjects(typeof(MissionRankTemplate)));
                break;
                
                case 21:
                TransformationVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 22:
                ZoneDatabase = ((ZoneTemplate[]) _input.ReadObjects(typeof(ZoneTemplate)));
                break;
                
                case 23:
                ZoneFaunaDatabase = ((ZoneFaunaTemplate[]) _input.ReadObjects(typeof(ZoneFaunaTemplate)));
                break;
                
                case 24:
                PlayerLevelDatabase = ((PlayerLevelTemplate[]) _input.ReadObjects(typeof(PlayerLevelTemplate)));
                break;
                
                case 25:
                FeatureFlagDatabase = ((FeatureFlag[]) _input.ReadObjects(typeof(FeatureFlag)));
                break;
                
                case 26:
                LeagueRoomDatabase = ((LeagueRoomTemplate[]) _input.ReadObjects(typeof(LeagueRoomTemplate)));
                break;
                
                case 27:
                LeagueBossVehicleDatabase = ((VehicleTemplate[]) _input.ReadObjects(typeof(VehicleTemplate)));
                break;
                
                case 28:
                TutorialDatabase = ((TutorialTemplate[]) _input.ReadObjects(typeof(TutorialTemplate)));
                break;
                
                case 29:
                VideoEventDatabase = ((VideoEventTemplate[]) _input.ReadObjects(typeof(VideoEventTemplate)));
                break;
                
                case 30:
                ChestDatabase = ((ChestTemplate[]) _input.ReadObjects(typeof(ChestTemplate)));
                break;
                
                case 31:
                // The left side is the field PlayerBuffTemplate; the cast and typeof name the
                // type.
                PlayerBuffTemplate = ((PlayerBuffTemplate[]) _input.ReadObjects(typeof(PlayerBuffTemplate)));
                break;
                
                case 32:
                ShopItems = ((ShopItemTemplate[]) _input.ReadObjects(typeof(ShopItemTemplate)));
                break;
                
                case 33:
                TutorialPhases = ((TutorialPhaseTemplate[]) _input.ReadObjects(typeof(TutorialPhaseTemplate)));
                break;
                
                case 34:
                OnboardingFlows = ((OnboardingFlowTemplate[]) _input.ReadObjects(typeof(OnboardingFlowTemplate)));
                break;
                
                case 35:
                InAppPurchaseSkuDatabase = ((InAppPurchaseSkuTemplate[]) _input.ReadObjects(typeof(InAppPurchaseSkuTemplate)));
                break;
                
                case 36:
                InAppPurchaseChestDatabase = ((InAppPurchaseChestTemplate[]) _input.ReadObjects(typeof(InAppPurchaseChestTemplate)));
                break;
                
                case 37:
                LocalNotifications = ((LocalNotificationConfig[]) _input.ReadObjects(typeof(LocalNotificationConfig)));
                break;
                
                case 38:
                LoadingScreenConfig = ((LoadingScreenConfig[]) _input.ReadObjects(typeof(LoadingScreenConfig)));
                break;
                
                case 39:
                EventDatabase = ((EventTemplate[]) _input.ReadObjects(typeof(EventTemplate)));
                break;
                
                case 40:
                SkinConfigs = ((SkinConfig[]) _input.ReadObjects(typeof(SkinConfig)));
                break;
                
                case 41:
                // Field 41 passes Reward.ReadAndCreate to ReadObjects together with the type, so
                // Reward's own method creates each element.
                ChestTemplateItems = ((Reward[]) _input.ReadObjects(typeof(Reward), Reward.ReadAndCreate));
                break;
                
                case 42:
                SubscriptionConfigs = ((SubscriptionConfig[]) _input.ReadObjects(typeof(SubscriptionConfig)));
                break;
                
                case 43:
                DeeplinkRewards = ((DeeplinkReward[]) _input.ReadObjects(typeof(DeeplinkReward)));
                break;
                
                case 44:
                Tags = ((Tag[]) _input.ReadObjects(typeof(Tag)));
                break;
                
                case 45:
                CrewLogos = ((CrewLogoConfig[]) _input.ReadObjects(typeof(CrewLogoConfig)));
                break;
                
                case 46:
                DeviceModelUI = ((DeviceUiConfig[]) _input.ReadObjects(typeof(DeviceUiConfig)));
                break;
                
                case 47:
                // Field 47 gives Requirement.ReadAndCreate to ReadObjects in the same way as field
                // 41 does for Reward.
                RequirementDatabase = ((Requirement[]) _input.ReadObjects(typeof(Requirement), Requirement.ReadAndCreate));
                break;
                
                case 48:
                RaceBoostTemplates = ((RaceBoostTemplate[]) _input.ReadObjects(typeof(RaceBoostTemplate)));
                break;
                
                case 101:
                // Fields 101–104 hold single objects. The explicit cast accepts null and throws
                // for any other type.
                NewsConfig = ((NewsConfig) _input.ReadObject(typeof(NewsConfig)));
                break;
                
                case 102:
                AllianceConfig = ((AllianceConfig) _input.ReadObject(typeof(AllianceConfig)));
                break;
                
                case 103:
                AllianceRecommendationsConfig = ((AllianceRecommendationsConfig) _input.ReadObject(typeof(AllianceRecommendationsConfig)));
                break;
                
                case 104:
                ResourcesConfig = ((ResourcesConfig) _input.ReadObject(typeof(ResourcesConfig)));
                break;
                
                case 1000:
                // Field 1000 sets the string that GetVersion returns.
                version = _input.ReadString();
                break;
                
                case 1001:
                GlobalConfig = ((GlobalConfig) _input.ReadObject(typeof(GlobalConfig)));
                break;
                
                case 1002:
                SystemConfig = ((SystemConfig) _input.ReadObject(typeof(SystemConfig)));
                break;
                
                case 1003:
                ValidationConfig = ((ValidationConfig) _input.ReadObject(typeof(ValidationConfig)));
                break;
                
                case 1004:
                NetworkConfig = ((NetworkConfig) _input.ReadObject(typeof(NetworkConfig)));
                break;
                
                case 1005:
                // Replaces the "0.2" initializer only when field 1005 is present in the input.
                minimumClientVersion = _input.ReadString();
                break;
                
                case 1006:
                // Replaces the "0.3" initializer only when field 1006 is present.
                maximumClientVersion = _input.ReadString();
                break;
                
                case 1007:
                ShopConfig = ((ShopConfig) _input.ReadObject(typeof(ShopConfig)));
                break;
                
                case 1008:
                MusicConfig = ((MusicConfig) _input.ReadObject(typeof(MusicConfig)));
                break;
                
                case 1009:
                NameConfig = ((NameConfig) _input.ReadObject(typeof(NameConfig)));
                break;
                
                default:
                // Unknown field numbers are skipped rather than rejected, so input with fields
                // this class does not list still reads. Those values are not stored, so writing
                // this object back does not include them.
                _input.Skip();
                break;
            }
        }
        
        /// <summary>
        /// Opposite of Read; writes this object's values to the argument _output
        /// </summary>
        public override void Write(ProtoOutput _output) {
            // Writes each member under the number ReadKey uses: tables 1–48 first, then 101–104,
            // then 1000–1009. Null members are left out. An empty table is not null and is still
            // written. The (ProtoItem[]) casts require each element type to derive from or
            // implement ProtoItem.
            if (WeaponDatabase != null) {
                _output.Write((uint) 1, (ProtoItem[]) WeaponDatabase);
            }
            
            if (PlayerVehicleDatabase != null) {
                _output.Write((uint) 2, (ProtoItem[]) PlayerVehicleDatabase);
            }
            
            if (RoadChunkDatabase != null) {
                _output.Write((uint) 3, (ProtoItem[]) RoadChunkDatabase);
            }
            
            if (ProjectileDatabase != null) {
                _output.Write((uint) 4, (ProtoItem[]) ProjectileDatabase);
            }
            
            if (PickupDatabase != null) {
                _output.Write((uint) 5, (ProtoItem[]) PickupDatabase);
            }
            
            if (LootTableDatabase != null) {
                _output.Write((uint) 6, (ProtoItem[]) LootTableDatabase);
            }
            
            if (BuffDatabase != null) {
                _output.Write((uint) 7, (ProtoItem[]) BuffDatabase);
            }
            
            if (ObstacleDatabase != null) {
                _output.Write((uint) 8, (ProtoItem[]) ObstacleDatabase);
            }
            
            if (ObstacleSequenceDatabase != null) {
                _output.Write((uint) 9, (ProtoItem[]) ObstacleSequenceDatabase);
            }
            
            // Field 10 writes the NPC vehicles. Any of the six VehicleTemplate tables written
            // under another number would be read back into that other table.
            if (NpcVehicleDatabase != null) {
                _output.Write((uint) 10, (ProtoItem[]) NpcVehicleDatabase);
            }
            
            if (MoveSequenceDatabase != null) {
                _output.Write((uint) 11, (ProtoItem[]) MoveSequenceDatabase);
            }
            
            if (WeaponProgressionDatabase != null) {
                _output.Write((uint) 12, (ProtoItem[]) WeaponProgressionDatabase);
            }
            
            if (DroneDatabase != null) {
                _output.Write((uint) 13, (ProtoItem[]) DroneDatabase);
            }
            
            if (BossVehicleDatabase != null) {
                _output.Write((uint) 14, (ProtoItem[]) BossVehicleDatabase);
            }
            
            if (DestructionDatabase != null) {
                _output.Write((uint) 15, (ProtoItem[]) DestructionDatabase);
            }
            
            // Field 16 writes the overlay table, kept apart from the road chunks under field 3 by
            // number alone.
            if (RoadOverlayDatabase != null) {
                _output.Write((uint) 16, (ProtoItem[]) RoadOverlayDatabase);
            }
            
            if (PlayerUpgradesDatabase != null) {
                _output.Write((uint) 17, (ProtoItem[]) PlayerUpgradesDatabase);
            }
            
            if (RivalVehicleDatabase != null) {
                _output.Write((uint) 18, (ProtoItem[]) RivalVehicleDatabase);
            }
            
            if (MissionDatabase != null) {
                _output.Write((uint) 19, (ProtoItem[]) MissionDatabase);
            }
            
            if (MissionRankDatabase != null) {
                _output.Write((uint) 20, (ProtoItem[]) MissionRankDatabase);
            }
            
            if (TransformationVehicleDatabase != null) {
                _output.Write((uint) 21, (ProtoItem[]) TransformationVehicleDatabase);
            }
            
            if (ZoneDatabase != null) {
                _output.Write((uint) 22, (ProtoItem[]) ZoneDatabase);
            }
            
            if (ZoneFaunaDatabase != null) {
                _output.Write((uint) 23, (ProtoItem[]) ZoneFaunaDatabase);
            }
            
            if (PlayerLevelDatabase != null) {
                _output.Write((uint) 24, (ProtoItem[]) PlayerLevelDatabase);
            }
            
            if (FeatureFlagDatabase != null) {
                _output.Write((uint) 25, (ProtoItem[]) FeatureFlagDatabase);
            }
            
            if (LeagueRoomDatabase != null) {
                _output.Write((uint) 26, (ProtoItem[]) LeagueRoomDatabase);
            }
            
            if (LeagueBossVehicleDatabase != null) {
                _output.Write((uint) 27, (ProtoItem[]) LeagueBossVehicleDatabase);
            }
            
            if (TutorialDatabase != null) {
                _output.Write((uint) 28, (ProtoItem[]) TutorialDatabase);
            }
            
            if (VideoEventDatabase != null) {
                _output.Write((uint) 29, (ProtoItem[]) VideoEventDatabase);
            }
            
            if (ChestDatabase != null) {
                _output.Write((uint) 30, (ProtoItem[]) ChestDatabase);
            }
            
            if (PlayerBuffTemplate != null) {
                _output.Write((uint) 31, (ProtoItem[]) PlayerBuffTemplate);
            }
            
            if (ShopItems != null) {
                _output.Write((uint) 32, (ProtoItem[]) ShopItems);
            }
            
            if (TutorialPhases != null) {
                _output.Write((uint) 33, (ProtoItem[]) TutorialPhases);
            }
            
            if (OnboardingFlows != null) {
                _output.Write((uint) 34, (ProtoItem[]) OnboardingFlows);
            }
            
            if (InAppPurchaseSkuDatabase != null) {
                _output.Write((uint) 35, (ProtoItem[]) InAppPurchaseSkuDatabase);
            }
            
            if (InAppPurchaseChestDatabase != null) {
                _output.Write((uint) 36, (ProtoItem[]) InAppPurchaseChestDatabase);
            }
            
            if (LocalNotifications != null) {
                _output.Write((uint) 37, (ProtoItem[]) LocalNotifications);
            }
            
            if (LoadingScreenConfig != null) {
                _output.Write((uint) 38, (ProtoItem[]) LoadingScreenConfig);
            }
            
            if (EventDatabase != null) {
                _output.Write((uint) 39, (ProtoItem[]) EventDatabase);
            }
            
            if (SkinConfigs != null) {
                _output.Write((uint) 40, (ProtoItem[]) SkinConfigs);
            }
            
            if (ChestTemplateItems != null) {
                // Rewards are written as ProtoItem like every other table, even though ReadKey
                // reads them with a creation method.
                _output.Write((uint) 41, (ProtoItem[]) ChestTemplateItems);
            }
            
            if (SubscriptionConfigs != null) {
                _output.Write((uint) 42, (ProtoItem[]) SubscriptionConfigs);
            }
            
            if (DeeplinkRewards != null) {
                _output.Write((uint) 43, (ProtoItem[]) DeeplinkRewards);
            }
            
            if (Tags != null) {
                _output.Write((uint) 44, (ProtoItem[]) Tags);
            }
            
            if (CrewLogos != null) {
                _output.Write((uint) 45, (ProtoItem[]) CrewLogos);
            }
            
            if (DeviceModelUI != null) {
                _output.Write((uint) 46, (ProtoItem[]) DeviceModelUI);
            }
            
            if (RequirementDatabase != null) {
                _output.Write((uint) 47, (ProtoItem[]) RequirementDatabase);
            }
            
            if (RaceBoostTemplates != null) {
                _output.Write((uint) 48, (ProtoItem[]) RaceBoostTemplates);
            }
            
            
            // Single objects pass true as a third argument, which the table writes do not.
            if (NewsConfig != null) {
                _output.Write((uint) 101, (ProtoItem) NewsConfig, true);
            }
            
            if (AllianceConfig != null) {
                _output.Write((uint) 102, (ProtoItem) AllianceConfig, true);
            }
            
            if (AllianceRecommendationsConfig != null) {
                _output.Write((uint) 103, (ProtoItem) AllianceRecommendationsConfig, true);
            }
            
            if (ResourcesConfig != null) {
                _output.Write((uint) 104, (ProtoItem) ResourcesConfig, true);
            }
            
            
            // An empty version is treated like null and is not written, so reading the output back
            // leaves version at string.Empty, the initializer's value.
            if (!string.IsNullOrEmpty(version)) {
                _output.Write((uint) 1000, version);
            }
            
            if (GlobalConfig != null) {
                _output.Write((uint) 1001, (ProtoItem) GlobalConfig, true);
            }
            
            if (SystemConfig != null) {
                _output.Write((uint) 1002, (ProtoItem) SystemConfig, true);
            }
            
            if (ValidationConfig != null) {
                _output.Write((uint) 1003, (ProtoItem) ValidationConfig, true);
            }
            
            if (NetworkConfig != null) {
                _output.Write((uint) 1004, (ProtoItem) NetworkConfig, true);
            }
            
            // In C#, != on strings compares by value, so minimumClientVersion is written only when
            // it differs from "0.2". A reader that never sees field 1005 keeps its own "0.2"
            // initializer and ends up with the same value. A null value differs from "0.2" and is
            // passed to Write.
            if (minimumClientVersion != "0.2") {
                _output.Write((uint) 1005, minimumClientVersion);
            }
            
            // Same rule for maximumClientVersion against "0.3" under field 1006.
            if (maximumClientVersion != "0.3") {
                _output.Write((uint) 1006, maximumClientVersion);
            }
            
            if (ShopConfig != null) {
                _output.Write((uint) 1007, (ProtoItem) ShopConfig, true);
            }
            
            if (MusicConfig != null) {
                _output.Write((uint) 1008, (ProtoItem) MusicConfig, true);
            }
            
            // NameConfig, field 1009, is the last member written, matching the last case in
            // ReadKey before default.
            if (NameConfig != null) {
                _output.Write((uint) 1009, (ProtoItem) NameConfig, true);
            }
            
        }
    }
}
