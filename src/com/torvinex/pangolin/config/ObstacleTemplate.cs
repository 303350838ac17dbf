/*
 * Defines one obstacle type: movement, size and foreshadow settings, prefab names, damage, health,
 * points, dodge handling, weapon hardpoints, and references to buffs, a loot table and a portal
 * destination zone. The four references are stored as id strings. Properties resolve them lazily
 * from the GameConfig buff, loot table and zone databases and cache the results. ReadKey and Write
 * exchange only ids and plain values under fixed keys between 1 and 29; Write sends id every time
 * and every other field only when it differs from its initializer. Enums travel as uint and the
 * points value as a long.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * ObstacleTemplate.
     **/
    public class ObstacleTemplate : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        public string id = string.Empty;
        /// <summary>
        /// The float fields here default to 0f and are omitted from output at that value. A
        /// negative zero compares equal to 0f, so it is omitted too.
        /// </summary>
        [DefaultValue(0f)]
        public float movementSpeed = 0f;
        [DefaultValue("")]
        public string prefab = string.Empty;
        [DefaultValue("")]
        public string foreshadowPrefab = string.Empty;
        [DefaultValue(0f)]
        public float startDistance = 0f;
        /// <summary>
        /// foreshadowType defaults to Screen, which is the value Write leaves out.
        /// </summary>
        [DefaultValue(ForeshadowType.Screen)]
        public ForeshadowType foreshadowType = ForeshadowType.Screen;
        /// <summary>
        /// worldSize and foreshadowWorldSize are separate values, and nothing in this class derives
        /// one from the other.
        /// </summary>
        [DefaultValue(0f)]
        public float worldSize = 0f;
        [DefaultValue(0f)]
        public float foreshadowWorldSize = 0f;
        [DefaultValue(0f)]
        public float foreshadowOffset = 0f;
        [DefaultValue(false)]
        public bool speedRelativeToRoad = false;
        [DefaultValue(0f)]
        public float damage = 0f;
        /// <summary>
        /// activeBuff_id and onHitBuff_id resolve through the same buff database but are separate
        /// references with separate caches.
        /// </summary>
        [DefaultValue("")]
        public string activeBuff_id = string.Empty;
        [DefaultValue("")]
        public string lootTable_id = string.Empty;
        [DefaultValue("")]
        public string onHitBuff_id = string.Empty;
        [DefaultValue(0f)]
        public float lockOffset = 0f;
        [DefaultValue("")]
        public string explosionPrefab = string.Empty;
        [DefaultValue(0f)]
        public float boundingHeight = 0f;
        /// <summary>
        /// health defaults to 0 and is omitted at 0. This class only stores it next to healthType,
        /// whose default is Scaling.
        /// </summary>
        [DefaultValue(0)]
        public int health = 0;
        [DefaultValue(HealthType.Scaling)]
        public HealthType healthType = HealthType.Scaling;
        [DefaultValue("")]
        public string portalDestination_id = string.Empty;
        /// <summary>
        /// weaponHardpoints starts as an empty array and is written whenever it is not null, even
        /// when it is empty.
        /// </summary>
        public WeaponHardpointItem[] weaponHardpoints = new WeaponHardpointItem[] { };
        [DefaultValue(StatType.None)]
        public StatType DodgedStat = StatType.None;
        /// <summary>
        /// pointsValue is a long read with ReadLong, so it can hold values beyond the int range
        /// used for health.
        /// </summary>
        [DefaultValue(0L)]
        public long pointsValue = 0;
        /// <summary>
        /// DodgeAwardDelay is the only float here whose default is not zero. It starts at 0.5f, and
        /// Write compares against 0.5f exactly.
        /// </summary>
        [DefaultValue(0.5f)]
        public float DodgeAwardDelay = 0.5f;

        // ---------------------------------------------------------------------
        // constructors

        public ObstacleTemplate()
        {
        }

        public ObstacleTemplate(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        private BuffTemplate _activeBuff = null;
        [JsonIgnore]
        public BuffTemplate activeBuff
        {
            get
            {
                // When _IsPropertyDirty returns true for the cache and activeBuff_id, the buff is
                // fetched with GetBuffDatabaseById. It is then held in _activeBuff for later
                // reads.
                if (_IsPropertyDirty(_activeBuff, this.activeBuff_id))
                {
                    _activeBuff = GetDb<GameConfig>().GetBuffDatabaseById(this.activeBuff_id);
                }
                return _activeBuff;
            }
            set
            {
                // Assigning null empties the id, so Write omits key 15. Assigning a template
                // copies its id.
                this.activeBuff_id = value == null ? string.Empty : value.id;
                _activeBuff = value;
            }
        }

        private LootTableTemplate _lootTable = null;
        [JsonIgnore]
        public LootTableTemplate lootTable
        {
            get
            {
                if (_IsPropertyDirty(_lootTable, this.lootTable_id))
                {
                    // The loot table comes from GetLootTableDatabaseById and stays cached in
                    // _lootTable until the dirty check returns true again.
                    _lootTable = GetDb<GameConfig>().GetLootTableDatabaseById(this.lootTable_id);
                }
                return _lootTable;
            }
            set
            {
                this.lootTable_id = value == null ? string.Empty : value.id;
                _lootTable = value;
            }
        }

        private BuffTemplate _onHitBuff = null;
        [JsonIgnore]
        public BuffTemplate onHitBuff
        {
            get
            {
                if (_IsPropertyDirty(_onHitBuff, this.onHitBuff_id))
                {
                    // This uses the same buff database as activeBuff but is keyed by onHitBuff_id
                    // and cached separately, so the two can name different buffs.
                    _onHitBuff = GetDb<GameConfig>().GetBuffDatabaseById(this.onHitBuff_id);
                }
                return _onHitBuff;
            }
            set
            {
                this.onHitBuff_id = value == null ? string.Empty : value.id;
                _onHitBuff = value;
            }
        }

        private ZoneTemplate _portalDestination = null;
        [JsonIgnore]
        public ZoneTemplate portalDestination
        {
            get
            {
                if (_IsPropertyDirty(_portalDestination, this.portalDestination_id))
                {
                    // The portal destination resolves to a ZoneTemplate through
                    // GetZoneDatabaseById.
                    _portalDestination = GetDb<GameConfig>().GetZoneDatabaseById(this.portalDestination_id);
                }
                return _portalDestination;
            }
            set
            {
                this.portalDestination_id = value == null ? string.Empty : value.id;
                _portalDestination = value;
            }
        }

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            // Keys run from 1 to 29, with no cases for 2, 4, 5, 20 and 21. Those keys, like any
            // other unknown key, go to Skip and leave fields unchanged.
            switch (_key)
            {
                case 1 /* id */:
                    id = _input.ReadString();
                    break;
                case 3 /* movementSpeed */:
                    movementSpeed = _input.ReadFloat();
                    break;
                case 6 /* prefab */:
                    prefab = _input.ReadString();
                    break;
                case 7 /* foreshadowPrefab */:
                    foreshadowPrefab = _input.ReadString();
                    break;
                case 8 /* startDistance */:
                    startDistance = _input.ReadFloat();
                    break;
                case 9 /* foreshadowType */:
                    // Enum fields are read as uint and cast, and Write casts them back to uint.
                    // The enum numbers must stay stable for stored data to keep its meaning.
                    foreshadowType = (ForeshadowType)_input.ReadUint();
                    break;
                case 10 /* worldSize */:
                    worldSize = _input.ReadFloat();
                    break;
                case 11 /* foreshadowWorldSize */:
                    foreshadowWorldSize = _input.ReadFloat();
                    break;
                case 12 /* foreshadowOffset */:
                    foreshadowOffset = _input.ReadFloat();
                    break;
                case 13 /* speedRelativeToRoad */:
                    speedRelativeToRoad = _input.ReadBool();
                    break;
                case 14 /* damage */:
                    damage = _input.ReadFloat();
                    break;
                case 15 /* activeBuff */:
                    activeBuff_id = _input.ReadString();
                    break;
                case 16 /* lootTable */:
                    lootTable_id = _input.ReadString();
                    break;
                case 17 /* onHitBuff */:
                    onHitBuff_id = _input.ReadString();
                    break;
                case 18 /* lockOffset */:
                    lockOffset = _input.ReadFloat();
                    break;
                case 19 /* explosionPrefab */:
                    explosionPrefab = _input.ReadString();
                    break;
                case 22 /* boundingHeight */:
                    boundingHeight = _input.ReadFloat();
                    break;
                case 23 /* health */:
                    health = _input.ReadInt();
                    break;
                case 24 /* healthType */:
                    healthType = (HealthType)_input.ReadUint();
                    break;
                case 25 /* portalDestination */:
                    portalDestination_id = _input.ReadString();
                    break;
                case 26 /* weaponHardpoints */:
                    weaponHardpoints = (WeaponHardpointItem[])_input.ReadObjects(typeof(WeaponHardpointItem));
                    break;
                case 27 /* DodgedStat */:
                    DodgedStat = (StatType)_input.ReadUint();
                    break;
                case 28 /* pointsValue */:
                    // ReadLong pairs with the long overload of Write used for key 28.
                    pointsValue = _input.ReadLong();
                    break;
                case 29 /* DodgeAwardDelay */:
                    DodgeAwardDelay = _input.ReadFloat();
                    break;
                default:
                    _input.Skip();
                    break;
            }
        }

        // ---------------------------------------------------------------------
        // Output methods

        public override void Write(ProtoOutput _output)
        {
            // id goes out on every call, even when it is empty.
            _output.Write(1, id);
            if (movementSpeed != 0f)
            {
                _output.Write(3, movementSpeed);
            }
            if (!string.IsNullOrEmpty(prefab))
            {
                _output.Write(6, prefab);
            }
            if (!string.IsNullOrEmpty(foreshadowPrefab))
            {
                _output.Write(7, foreshadowPrefab);
            }
            if (startDistance != 0f)
            {
                _output.Write(8, startDistance);
            }
            if (foreshadowType != ForeshadowType.Screen)
            {
                _output.Write(9, (uint)foreshadowType);
            }
            if (worldSize != 0f)
            {
                _output.Write(10, worldSize);
            }
            if (foreshadowWorldSize != 0f)
            {
                _output.Write(11, foreshadowWorldSize);
            }
            if (foreshadowOffset != 0f)
            {
                _output.Write(12, foreshadowOffset);
            }
            if (speedRelativeToRoad)
            {
                _output.Write(13, speedRelativeToRoad);
            }
            if (damage != 0f)
            {
                _output.Write(14, damage);
            }
            if (!string.IsNullOrEmpty(activeBuff_id))
            {
                _output.Write(15, activeBuff_id);
            }
            if (!string.IsNullOrEmpty(lootTable_id))
            {
                _output.Write(16, lootTable_id);
            }
            if (!string.IsNullOrEmpty(onHitBuff_id))
            {
                _output.Write(17, onHitBuff_id);
            }
            if (lockOffset != 0f)
            {
                _output.Write(18, lockOffset);
            }
            if (!string.IsNullOrEmpty(explosionPrefab))
            {
                _output.Write(19, explosionPrefab);
            }
            if (boundingHeight != 0f)
            {
                _output.Write(22, boundingHeight);
            }
            if (health != 0)
            {
                _output.Write(23, health);
            }
            if (healthType != HealthType.Scaling)
            {
                _output.Write(24, (uint)healthType);
            }
            if (!string.IsNullOrEmpty(portalDestination_id))
            {
                _output.Write(25, portalDestination_id);
            }
            if (weaponHardpoints != null)
            {
                _output.Write(26, weaponHardpoints);
            }
            if (DodgedStat != StatType.None)
            {
                _output.Write(27, (uint)DodgedStat);
            }
            if (pointsValue != 0L)
            {
                _output.Write(28, pointsValue);
            }
            // Example: 0.5f writes nothing and reads back as 0.5f from the initializer, while
            // 0.75f writes key 29. A stream that gives 0f for key 29 sets the field to 0f, and a
            // later Write emits key 29 again because 0f differs from 0.5f.
            if (DodgeAwardDelay != 0.5f)
            {
                _output.Write(29, DodgeAwardDelay);
            }
        }

    }

}
