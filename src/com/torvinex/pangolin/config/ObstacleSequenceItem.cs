/*
 * Describes one obstacle spawn within a sequence: which obstacle template and optional vehicle to
 * use, the lane and spawn-position mode, delays and a follow speed. The template and vehicle are
 * kept as id strings, and two properties resolve them lazily against the GameConfig obstacle and
 * NPC vehicle databases, caching each result. ReadKey and Write move only the ids and plain
 * values, using keys 1 to 3 and 5 to 9. Anything still at its initial value is omitted from
 * output.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * ObstacleSequenceItem.
     **/
    public class ObstacleSequenceItem : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue("")]
        public string template_id = string.Empty;
        /// <summary>
        /// spawnLane is a float rather than an integer index, and it is written only when it is not
        /// 0f.
        /// </summary>
        [DefaultValue(0f)]
        public float spawnLane = 0f;
        [DefaultValue(0f)]
        public float followPlayerSpeed = 0f;
        [DefaultValue(0f)]
        public float distanceDelay = 0f;
        [DefaultValue(0f)]
        public float timeDelay = 0f;
        [DefaultValue(false)]
        public bool clampToLane = false;
        /// <summary>
        /// spawnPositionType defaults to FixedPosition. In the stream it is stored as a uint: it is
        /// read with ReadUint and cast back to the enum.
        /// </summary>
        [DefaultValue(ObstacleSpawnType.FixedPosition)]
        public ObstacleSpawnType spawnPositionType = ObstacleSpawnType.FixedPosition;
        [DefaultValue("")]
        public string vehicle_id = string.Empty;

        // ---------------------------------------------------------------------
        // constructors

        public ObstacleSequenceItem()
        {
        }

        public ObstacleSequenceItem(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        private ObstacleTemplate _template = null;
        [JsonIgnore]
        public ObstacleTemplate template
        {
            get
            {
                // When _IsPropertyDirty returns true for the cached template and template_id, the
                // getter fetches the template with GetObstacleDatabaseById. The result is kept in
                // _template for later reads.
                if (_IsPropertyDirty(_template, this.template_id))
                {
                    _template = GetDb<GameConfig>().GetObstacleDatabaseById(this.template_id);
                }
                return _template;
            }
            set
            {
                // Assigning null clears the id, so Write omits key 5 and a later read gives an
                // empty id.
                this.template_id = value == null ? string.Empty : value.id;
                _template = value;
            }
        }

        private VehicleTemplate _vehicle = null;
        [JsonIgnore]
        public VehicleTemplate vehicle
        {
            get
            {
                if (_IsPropertyDirty(_vehicle, this.vehicle_id))
                {
                    // Vehicles are looked up in the NPC vehicle database through
                    // GetNpcVehicleDatabaseById and cached separately from the template.
                    _vehicle = GetDb<GameConfig>().GetNpcVehicleDatabaseById(this.vehicle_id);
                }
                return _vehicle;
            }
            set
            {
                this.vehicle_id = value == null ? string.Empty : value.id;
                _vehicle = value;
            }
        }

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            // Cases follow key order, not field declaration order; template uses key 5. No case
            // handles key 4, so it goes to Skip like any unknown key.
            switch (_key)
            {
                case 1 /* spawnLane */:
                    spawnLane = _input.ReadFloat();
                    break;
                case 2 /* followPlayerSpeed */:
                    followPlayerSpeed = _input.ReadFloat();
                    break;
                case 3 /* distanceDelay */:
                    distanceDelay = _input.ReadFloat();
                    break;
                case 5 /* template */:
                    template_id = _input.ReadString();
                    break;
                case 6 /* timeDelay */:
                    timeDelay = _input.ReadFloat();
                    break;
                case 7 /* clampToLane */:
                    clampToLane = _input.ReadBool();
                    break;
                case 8 /* spawnPositionType */:
                    spawnPositionType = (ObstacleSpawnType)_input.ReadUint();
                    break;
                case 9 /* vehicle */:
                    vehicle_id = _input.ReadString();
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
            if (spawnLane != 0f)
            {
                _output.Write(1, spawnLane);
            }
            if (followPlayerSpeed != 0f)
            {
                _output.Write(2, followPlayerSpeed);
            }
            if (distanceDelay != 0f)
            {
                _output.Write(3, distanceDelay);
            }
            if (!string.IsNullOrEmpty(template_id))
            {
                _output.Write(5, template_id);
            }
            if (timeDelay != 0f)
            {
                _output.Write(6, timeDelay);
            }
            // clampToLane is written only when true, because false is its initializer.
            if (clampToLane)
            {
                _output.Write(7, clampToLane);
            }
            // Example: at FixedPosition no key 8 is written. Any other member writes key 8 with
            // its underlying number cast to uint.
            if (spawnPositionType != ObstacleSpawnType.FixedPosition)
            {
                _output.Write(8, (uint)spawnPositionType);
            }
            if (!string.IsNullOrEmpty(vehicle_id))
            {
                _output.Write(9, vehicle_id);
            }
        }

    }

}
