/*
 * Serves one shared game configuration object, plus lookups into the loaded config data and lazily
 * cached sprites. A single instance is created on first access to Instance, or assigned through
 * its setter; InstanceNoCreate reads it without creating one. Sprite lookups check a per-type
 * dictionary first, then the config's resource entries, then a fixed "Icons/" path, and cache only
 * sprites that were found. Incoming config bytes are parsed and checked against AppConfig before
 * the base class stores or applies them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using System.Linq;

public class GameConfigHandler : ConfigHandle<GameConfig> {

    private static GameConfigHandler _instance;

    /// <summary>
    /// Created on first read. The setter lets callers replace the shared instance, and later reads
    /// return the replacement.
    /// </summary>
    public static GameConfigHandler Instance {
        get {
            if(_instance == null) {
                _instance = new GameConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);
            }
            return _instance;
        }
        set {
            _instance = value;
        }
    }

    /// <summary>
    /// Returns null when nothing has created or assigned the instance yet.
    /// </summary>
    public static GameConfigHandler InstanceNoCreate {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Filled from PlayerLevelDatabase on the first GetPlayerLevel call, keyed by each template's
    /// Level.
    /// </summary>
    private Dictionary<int, PlayerLevelTemplate> _playerLevels;

    public GameConfigHandler(raksha.RakshaRoot root, raksha.RakshaRoot bakedRoot) : base(root, bakedRoot) {
        // force reference
        new raksha.StringKeyStringValuePair();
    }

    /// <summary>
    /// With no App instance, the cache is reported as still valid and a log line is written.
    /// Otherwise it expires exactly when the app version changed.
    /// </summary>
    protected override bool IsCacheExpired() {
        if (App.Instance == null) {
            Debug.Log("App.instance == null");
            return false;
        }
        return App.Instance.DidAppVersionChange();
    }

    public override string GetBakedResourcePath() {
        return "config/" + Name;
    }

    /// <summary>
    /// Five resource types map to fixed labels, for example SoftCurrency1 gives "CASH". Every other
    /// type falls back to its enum name.
    /// </summary>
    public string GetResourceName(ResourceType type) {
        if(type == ResourceType.PremiumCurrency) {
            return "DIAMONDS";
        } else if(type == ResourceType.SoftCurrency1) {
            return "CASH";
        } else if(type == ResourceType.SoftCurrency2) {
            return "KEYS";
        } else if(type == ResourceType.Level) {
            return "LEVEL";
        } else if(type == ResourceType.Xp) {
            return "XP";
        }

        return type.ToString();
    }

    public enum EventSprite {
        PickupCurrency1,
        PickupCurrency2,
        PickupCurrency3,
    }

    private Dictionary<ResourceType, Sprite> resourceSprites = new Dictionary<ResourceType, Sprite>();
    private Dictionary<ResourceType, Sprite> blurredResourceSprites = new Dictionary<ResourceType, Sprite>();
    private Dictionary<EventSprite, Sprite> eventSprites = new Dictionary<EventSprite, Sprite>();

    /// <summary>
    /// Both events start as empty delegates, so the setters can invoke them without a null check.
    /// </summary>
    public Action OnResourceSpriteChanged = () => { };
    public Action OnEventSpriteChanged = () => { };

    /// <summary>
    /// Overwrites any earlier sprite for this type and then notifies listeners. Nothing is loaded
    /// from resources for event sprites.
    /// </summary>
    public void SetEventSprite(EventSprite spriteType, Sprite sprite) {
        eventSprites[spriteType] = sprite;
        OnEventSpriteChanged();
    }

    public Sprite GetEventSprite(EventSprite spriteType) {
        Sprite sprite;
        if(eventSprites.TryGetValue(spriteType, out sprite)) {
            return sprite;
        }
        return null;
    }

    /// <summary>
    /// A sprite set here takes precedence over config and path lookups, because GetResourceSprite
    /// checks the dictionary first.
    /// </summary>
    public void SetResourceSprite(ResourceType type, Sprite sprite) {
        resourceSprites[type] = sprite;
        OnResourceSpriteChanged();
    }

    public Sprite GetResourceSprite(ResourceType type) {
        Sprite sprite;
        if(resourceSprites.TryGetValue(type, out sprite)) {
            return sprite;
        }

        Sprite result = null;
        // The first config entry for this type with a non-empty icon wins. Entries with an empty
        // icon are skipped.
        if((Data.ResourcesConfig != null)) {
            foreach(ResourceConfig current in Data.ResourcesConfig.resources) {
                if(current.resource == type && (!string.IsNullOrEmpty(current.icon))) {
                    result = ResourceCache.Load<Sprite>(current.icon);
                    break;
                }
            }
        }

        // Fallback path built from the enum name, for example Xp with no configured icon loads
        // "Icons/Xp".
        if(result == null) {
            result = ResourceCache.Load<Sprite>("Icons/" + type.ToString());
        }

        // Only found sprites are cached, so a type with no sprite repeats the whole search on
        // every call.
        if(result != null) {
            resourceSprites[type] = result;
        }

        return result;
    }

    /// <summary>
    /// Follows the same steps as GetResourceSprite, but uses blurredIcon and an "Icons/Blurred/"
    /// fallback, with its own cache.
    /// </summary>
    public Sprite GetBlurredResourceSprite(ResourceType type) {
        Sprite sprite;
        if(blurredResourceSprites.TryGetValue(type, out sprite)) {
            return sprite;
        }

        Sprite result = null;
        if(Data.ResourcesConfig != null) {
            foreach(ResourceConfig current in Data.ResourcesConfig.resources) {
                if(current.resource == type) {
                    string blurredIcon = current.blurredIcon;
                    if(!string.IsNullOrEmpty(blurredIcon)) {
                        result = ResourceCache.Load<Sprite>(blurredIcon);
                        break;
                    }
                }
            }
        }

        if(result == null) {
            result = ResourceCache.Load<Sprite>("Icons/Blurred/" + type.ToString());
        }

        if(result != null) {
            blurredResourceSprites[type] = result;
        }

        return result;
    }

    public VehicleProfileTO GetVehicleIfOwned(PlayerGarage garage, VehicleTemplate template) {
        return garage.Vehicles.Find(v => v.Template == template.id);
    }

    /// <summary>
    /// Searches the databases in a fixed order and returns the first match, so an id present in
    /// both the player and boss databases resolves to the player template. Returns the boss
    /// lookup's result if no earlier database matches.
    /// </summary>
    public VehicleTemplate GetVehicleById(String id) {

        VehicleTemplate template = Data.GetPlayerVehicleDatabaseById(id);
        if(template != null) return template;

        template = Data.GetNpcVehicleDatabaseById(id);
        if(template != null) return template;

        template = Data.GetRivalVehicleDatabaseById(id);
        if(template != null) return template;

        template = Data.GetTransformationVehicleDatabaseById(id);
        if(template != null) return template;

        template = Data.GetLeagueBossVehicleDatabaseById(id);
        if(template != null) return template;

        return Data.GetBossVehicleDatabaseById(id);
    }

    public DroneProfileTO GetDroneIfOwned(PlayerGarage garage, DroneTemplate template) {

        // A null template returns null before the garage is searched.
        if(template == null) return null;
        return garage.Drones.Find(d => d.Template == template.id);
    }

    public DroneTemplate GetDroneById(String id) {
        return Data.GetDroneDatabaseById(id);
    }

    /// <summary>
    /// Wraps around at the end: with four ranks, the rank at index 3 is followed by index 0. A rank
    /// not found in the database gives null.
    /// </summary>
    internal MissionRankTemplate GetNextMissionRank(MissionRankTemplate missionRank) {
        int index = ArrayUtils.IndexOf(Data.MissionRankDatabase, missionRank);
        if(index < 0) return null;
        return Data.MissionRankDatabase[(index + 1) % Data.MissionRankDatabase.Length];
    }

    /// <summary>
    /// Returns 0 when the template has no weapon system. Otherwise index must be a valid hardpoint
    /// index.
    /// </summary>
    public int GetNumUpgradeLevels(VehicleTemplate template, int index) {
        return template.weaponSystem == null ? 0 : template.weaponSystem.weaponHardpoints[index].weaponProgression.weaponLevels.Length;
    }

    public PlayerLevelTemplate GetPlayerLevel(int level) {
        // Built once from the data present at the first call. If two templates share a Level, the
        // later one wins.
        if(_playerLevels == null) {
            _playerLevels = new Dictionary<int, PlayerLevelTemplate>();
            foreach(PlayerLevelTemplate l in Data.PlayerLevelDatabase) {
                _playerLevels[l.Level] = l;
            }
        }

        PlayerLevelTemplate playerLevel;
        // An unknown level leaves playerLevel null, and that null is returned.
        _playerLevels.TryGetValue(level, out playerLevel);
        return playerLevel;
    }

    public GlobalConfig GlobalConfig {
        get {
            return Data.GlobalConfig;
        }
    }

    public BalanceConstants BalanceConstants {
        get {
            return Data.GlobalConfig.BalanceConstants;
        }
    }

    public VideoAdConstants VideoAdConstants { get { return Data.GlobalConfig.VideoAdConstants; } }

    public LeagueRoomTemplate GetLeagueRoom(int tier) {
        return ArrayUtils.Find(Data.LeagueRoomDatabase, r => r.Tier == tier);
    }

    public LeagueRoomTemplate GetLeagueRoom(PlayerProfile profile) {
        return GetLeagueRoom(profile.LeagueTier);
    }

    /// <summary>
    /// Positions past the end are clamped to the last entry, for example position 5 with 3 entries
    /// returns entry 2. The room comes from the shared Instance rather than this object.
    /// </summary>
    public LeagueRoomEntryTemplate GetLeagueRoomEntry(PlayerProfile profile) {
        LeagueRoomTemplate template = Instance.GetLeagueRoom(profile.LeagueTier);
        if(template.Entries.Length <= profile.LeaguePosition) {
            return template.Entries[template.Entries.Length - 1];
        } else {
            return template.Entries[profile.LeaguePosition];
        }
    }

    public InAppPurchaseSkuTemplate[] GetSkuTemplateFromSkuId(String skuId, RuntimePlatform platform) {
        // Compares against appStoreSku on iPhone and googlePlaySku on Android. On any other
        // platform nothing matches and the array is empty.
        return ArrayUtils.FindAll(Data.InAppPurchaseSkuDatabase, (template) => (platform == RuntimePlatform.IPhonePlayer && template.appStoreSku == skuId) || (platform == RuntimePlatform.Android && template.googlePlaySku == skuId)).ToArray();
    }

    public InAppPurchaseChestTemplate[] GetSkuPurchaseChestTemplate(InAppPurchaseSkuTemplate skuTemplate) {
        return ArrayUtils.FindAll(Data.InAppPurchaseChestDatabase, (template) => template.sku_id == skuTemplate.id).ToArray();
    }

    /// <summary>
    /// The bytes are parsed first only to check compatibility. Incompatible config is dropped
    /// without error and is never stored.
    /// </summary>
    public override void Save(byte[] bytes) {
        GameConfig config = GameConfig.FromBytes<GameConfig>(bytes);
        if(AppConfig.IsConfigCompatibleWithApp(config)) {
            base.Save(bytes);
        }
    }

    /// <summary>
    /// Applies the same compatibility gate as Save, so incompatible bytes never reach the base Set.
    /// </summary>
    public override void Set(byte[] bytes) {
        GameConfig config = GameConfig.FromBytes<GameConfig>(bytes);
        if(AppConfig.IsConfigCompatibleWithApp(config)) {
            base.Set(bytes);
        }
    }

}
