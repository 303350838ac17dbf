/*
 * Describes a vehicle: asset names, size and speed, health, scoring, spawn weighting and lane
 * limits, handling, costs, upgrades, weapon and level systems, plus three linked templates held by
 * id. ReadKey and Write map the same 36 keys, and Write skips each field at its default, so absent
 * keys leave the initial values. The linked templates are resolved lazily from GameConfig and
 * cached, and setting a property updates both the id and the cache.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VehicleTemplate : RakshaItem {
		/// <summary>
		/// Always written as key 1, even when empty.
		/// </summary>
		public string id = string.Empty;
		[DefaultValue("")]
		public string prefab = string.Empty;
		[DefaultValue("")]
		public string armorPrefab = string.Empty;
		[DefaultValue("")]
		public string specular = string.Empty;
		/// <summary>
		/// Arrays start empty, not null; Write omits only a null array, so an empty one is still
		/// passed to the writer.
		/// </summary>
		public LiveryItem[] liveries = new LiveryItem[] {};
		[DefaultValue("")]
		public string shieldPrefab = string.Empty;
		[DefaultValue("")]
		public string explosionPrefab = string.Empty;
		[DefaultValue("")]
		public string explosionSfx = string.Empty;
		[DefaultValue("")]
		public string SFXLoop = string.Empty;
		[DefaultValue(0f)]
		public float worldSize = 0f;
		[DefaultValue(0f)]
		public float speed = 0f;
		[DefaultValue(0)]
		public int health = 0;
		/// <summary>
		/// Scaling is the default and is not written; reading key 13 casts its uint back to
		/// HealthType, so the member order of HealthType fixes the stored values.
		/// </summary>
		[DefaultValue(HealthType.Scaling)]
		public HealthType healthType = HealthType.Scaling;
		[DefaultValue(0)]
		public int level = 0;
		/// <summary>
		/// A long, read with ReadLong at key 15 and written at its full width.
		/// </summary>
		[DefaultValue(0L)]
		public long pointsValue = 0L;
		[DefaultValue(0f)]
		public float minDistance = 0f;
		[DefaultValue(0f)]
		public float weighting = 0f;
		[DefaultValue(0f)]
		public float weightingScalingFactor = 0f;
		/// <summary>
		/// The flag and laneRestriction are stored under separate keys 19 and 20, each omitted at
		/// its default.
		/// </summary>
		[DefaultValue(false)]
		public bool hasLaneRestriction = false;
		[DefaultValue(0)]
		public int laneRestriction = 0;
		[DefaultValue(0f)]
		public float nextSpawnDelay = 0f;
		[DefaultValue(0f)]
		public float playerDriveDistance = 0f;
		[DefaultValue(false)]
		public bool zoom = false;
		/// <summary>
		/// Simple and Forward are the handling defaults, and each is omitted on write when
		/// unchanged.
		/// </summary>
		[DefaultValue(HandlingType.Simple)]
		public HandlingType handlingType = HandlingType.Simple;
		[DefaultValue(HandlingDirection.Forward)]
		public HandlingDirection handlingDirection = HandlingDirection.Forward;
		[DefaultValue(0f)]
		public float handlingPosition = 0f;
		[DefaultValue(0f)]
		public float handlingMultiplier = 0f;
		[DefaultValue(EventPrefabOverrideType.None)]
		public EventPrefabOverrideType eventPrefabOverride = EventPrefabOverrideType.None;
		/// <summary>
		/// Nested objects default to null; each non-null one is written with encodeType and read
		/// back by its declared type.
		/// </summary>
		[DefaultValue(null)]
		public SpawnRestriction spawnRestriction = null;
		[DefaultValue(null)]
		public Resource unlockCost = null;
		public UpgradeItem[] upgradeOptions = new UpgradeItem[] {};
		[DefaultValue(null)]
		public WeaponSystemItem weaponSystem = null;
		[DefaultValue(null)]
		public LevelSystemItem levelSystem = null;
		/// <summary>
		/// JsonIgnore keeps the cache out of JSON, so only destruction_id is stored there.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private DestructionTemplate _destruction;
		[DefaultValue("")]
		public string destruction_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private MoveSequenceTemplate _moveSequence;
		[DefaultValue("")]
		public string moveSequence_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private ZoneTemplate _forcedZoneChange;
		[DefaultValue("")]
		public string forcedZoneChange_id = string.Empty;
		
		public VehicleTemplate() {
		}
		
		public VehicleTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public DestructionTemplate destruction {
			get {
				// Fetches again when the helper reports the cache out of step with destruction_id,
				// for example after ReadKey key 34 sets a new id.
				if (_IsPropertyDirty(_destruction, destruction_id)) {
					_destruction = GetDb<com.torvinex.pangolin.config.GameConfig>().GetDestructionDatabaseById(destruction_id);
				}
				return _destruction;
			}
			set {
				// Null sets an empty id, which Write then omits.
				destruction_id = value == null ? string.Empty : value.id;
				_destruction = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public MoveSequenceTemplate moveSequence {
			get {
				// Follows the same lazy pattern as destruction, through the move sequence lookup.
				if (_IsPropertyDirty(_moveSequence, moveSequence_id)) {
					_moveSequence = GetDb<com.torvinex.pangolin.config.GameConfig>().GetMoveSequenceDatabaseById(moveSequence_id);
				}
				return _moveSequence;
			}
			set {
				// Null again maps to an empty id, which leaves key 35 out.
				moveSequence_id = value == null ? string.Empty : value.id;
				_moveSequence = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public ZoneTemplate forcedZoneChange {
			get {
				if (_IsPropertyDirty(_forcedZoneChange, forcedZoneChange_id)) {
					_forcedZoneChange = GetDb<com.torvinex.pangolin.config.GameConfig>().GetZoneDatabaseById(forcedZoneChange_id);
				}
				return _forcedZoneChange;
			}
			set {
				forcedZoneChange_id = value == null ? string.Empty : value.id;
				_forcedZoneChange = value;
			}
		}

		/// <summary>
		/// Each case maps one stored key to one field, and keys not listed are skipped. The numbers
		/// must match Write exactly (key 34 is destruction_id in both), so adding a field means
		/// adding a new key to both methods.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					prefab = _input.ReadString();
					break;
				case 3:
					armorPrefab = _input.ReadString();
					break;
				case 4:
					specular = _input.ReadString();
					break;
				case 5:
					// Replaces the whole array with what was read.
					liveries = (LiveryItem[])_input.ReadObjects(typeof(LiveryItem));
					break;
				case 6:
					shieldPrefab = _input.ReadString();
					break;
				case 7:
					explosionPrefab = _input.ReadString();
					break;
				case 8:
					explosionSfx = _input.ReadString();
					break;
				case 9:
					SFXLoop = _input.ReadString();
					break;
				case 10:
					worldSize = _input.ReadFloat();
					break;
				case 11:
					speed = _input.ReadFloat();
					break;
				case 12:
					health = _input.ReadInt();
					break;
				case 13:
					// Enum fields are stored as uint and cast back here, and also at keys 24, 25
					// and 28.
					healthType = (HealthType)_input.ReadUint();
					break;
				case 14:
					level = _input.ReadInt();
					break;
				case 15:
					pointsValue = _input.ReadLong();
					break;
				case 16:
					minDistance = _input.ReadFloat();
					break;
				case 17:
					weighting = _input.ReadFloat();
					break;
				case 18:
					weightingScalingFactor = _input.ReadFloat();
					break;
				case 19:
					hasLaneRestriction = _input.ReadBool();
					break;
				case 20:
					laneRestriction = _input.ReadInt();
					break;
				case 21:
					nextSpawnDelay = _input.ReadFloat();
					break;
				case 22:
					playerDriveDistance = _input.ReadFloat();
					break;
				case 23:
					zoom = _input.ReadBool();
					break;
				case 24:
					handlingType = (HandlingType)_input.ReadUint();
					break;
				case 25:
					handlingDirection = (HandlingDirection)_input.ReadUint();
					break;
				case 26:
					handlingPosition = _input.ReadFloat();
					break;
				case 27:
					handlingMultiplier = _input.ReadFloat();
					break;
				case 28:
					eventPrefabOverride = (EventPrefabOverrideType)_input.ReadUint();
					break;
				case 29:
					spawnRestriction = (SpawnRestriction)_input.ReadObject(typeof(SpawnRestriction));
					break;
				case 30:
					unlockCost = (Resource)_input.ReadObject(typeof(Resource));
					break;
				case 31:
					upgradeOptions = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
					break;
				case 32:
					weaponSystem = (WeaponSystemItem)_input.ReadObject(typeof(WeaponSystemItem));
					break;
				case 33:
					levelSystem = (LevelSystemItem)_input.ReadObject(typeof(LevelSystemItem));
					break;
				case 34:
					// Only ids are read for the linked templates; the properties fetch the objects
					// later.
					destruction_id = _input.ReadString();
					break;
				case 35:
					moveSequence_id = _input.ReadString();
					break;
				case 36:
					forcedZoneChange_id = _input.ReadString();
					break;
				default:
					// Skipping unknown keys lets data with extra keys still load.
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Fields go out in key order 1 to 36, each guarded by a default check except id. The float
		/// checks compare exactly with 0f, so 0.0001f is written while 0f is left out.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(prefab)) _output.Write(2, prefab);
			if(!string.IsNullOrEmpty(armorPrefab)) _output.Write(3, armorPrefab);
			if(!string.IsNullOrEmpty(specular)) _output.Write(4, specular);
			// Only a null array is left out; an empty liveries array is still written.
			if(liveries != null) _output.Write(5, liveries);
			if(!string.IsNullOrEmpty(shieldPrefab)) _output.Write(6, shieldPrefab);
			if(!string.IsNullOrEmpty(explosionPrefab)) _output.Write(7, explosionPrefab);
			if(!string.IsNullOrEmpty(explosionSfx)) _output.Write(8, explosionSfx);
			if(!string.IsNullOrEmpty(SFXLoop)) _output.Write(9, SFXLoop);
			if(worldSize != 0f) _output.Write(10, worldSize);
			if(speed != 0f) _output.Write(11, speed);
			if(health != 0) _output.Write(12, health);
			// The cast to uint matches the ReadUint in ReadKey.
			if(healthType != HealthType.Scaling) _output.Write(13, (uint)healthType);
			if(level != 0) _output.Write(14, level);
			if(pointsValue != 0L) _output.Write(15, pointsValue);
			if(minDistance != 0f) _output.Write(16, minDistance);
			if(weighting != 0f) _output.Write(17, weighting);
			if(weightingScalingFactor != 0f) _output.Write(18, weightingScalingFactor);
			if(hasLaneRestriction != false) _output.Write(19, hasLaneRestriction);
			if(laneRestriction != 0) _output.Write(20, laneRestriction);
			if(nextSpawnDelay != 0f) _output.Write(21, nextSpawnDelay);
			if(playerDriveDistance != 0f) _output.Write(22, playerDriveDistance);
			if(zoom != false) _output.Write(23, zoom);
			if(handlingType != HandlingType.Simple) _output.Write(24, (uint)handlingType);
			if(handlingDirection != HandlingDirection.Forward) _output.Write(25, (uint)handlingDirection);
			if(handlingPosition != 0f) _output.Write(26, handlingPosition);
			if(handlingMultiplier != 0f) _output.Write(27, handlingMultiplier);
			if(eventPrefabOverride != EventPrefabOverrideType.None) _output.Write(28, (uint)eventPrefabOverride);
			// encodeType is set for single nested objects, not for the arrays at keys 5 and 31.
			if(spawnRestriction != null) _output.Write(29, spawnRestriction, encodeType:true);
			if(unlockCost != null) _output.Write(30, unlockCost, encodeType:true);
			if(upgradeOptions != null) _output.Write(31, upgradeOptions);
			if(weaponSystem != null) _output.Write(32, weaponSystem, encodeType:true);
			if(levelSystem != null) _output.Write(33, levelSystem, encodeType:true);
			// Only the ids of linked templates are stored, never the cached objects.
			if(!string.IsNullOrEmpty(destruction_id)) _output.Write(34, destruction_id);
			if(!string.IsNullOrEmpty(moveSequence_id)) _output.Write(35, moveSequence_id);
			if(!string.IsNullOrEmpty(forcedZoneChange_id)) _output.Write(36, forcedZoneChange_id);
		}
	}
}
