/*
 * Defines a named, weighted obstacle sequence: its list of ObstacleSequenceItem entries, spawn
 * cooldown and distance settings, whether it may be flipped, and five per-lane flags. ReadKey
 * assigns fields under keys 1, 3 to 9 and 20 to 24, and Write emits the same keys. Write sends id
 * every time and every other field only when it differs from its initializer. The boolean flags
 * default to true, so unlike the floats they are written only when false.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * ObstacleSequenceTemplate.
     **/
    public class ObstacleSequenceTemplate : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        public string id = string.Empty;
        /// <summary>
        /// All the distance fields and weighting default to 0f and are omitted from output at that
        /// value.
        /// </summary>
        [DefaultValue(0f)]
        public float disableVehicleSpawningDistance = 0f;
        [DefaultValue(0f)]
        public float minSpawnCooldownDistance = 0f;
        /// <summary>
        /// The minimum and maximum cooldown distances are stored as given. This class does not
        /// check that the minimum is at most the maximum.
        /// </summary>
        [DefaultValue(0f)]
        public float maxSpawnCooldownDistance = 0f;
        public ObstacleSequenceItem[] obstacles = new ObstacleSequenceItem[] { };
        [DefaultValue(0f)]
        public float minDistance = 0f;
        /// <summary>
        /// weighting is an unrestricted float here. Zero is both its default and the one value that
        /// is never written.
        /// </summary>
        [DefaultValue(0f)]
        public float weighting = 0f;
        /// <summary>
        /// flippable and every disableLane flag start true, so a stream without their keys yields
        /// true for each of them.
        /// </summary>
        [DefaultValue(true)]
        public bool flippable = true;
        [DefaultValue(true)]
        public bool disableLane1 = true;
        [DefaultValue(true)]
        public bool disableLane2 = true;
        [DefaultValue(true)]
        public bool disableLane3 = true;
        [DefaultValue(true)]
        public bool disableLane4 = true;
        [DefaultValue(true)]
        public bool disableLane5 = true;

        // ---------------------------------------------------------------------
        // constructors

        public ObstacleSequenceTemplate()
        {
        }

        public ObstacleSequenceTemplate(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 1 /* id */:
                    id = _input.ReadString();
                    break;
                case 3 /* disableVehicleSpawningDistance */:
                    disableVehicleSpawningDistance = _input.ReadFloat();
                    break;
                case 4 /* minSpawnCooldownDistance */:
                    minSpawnCooldownDistance = _input.ReadFloat();
                    break;
                case 5 /* maxSpawnCooldownDistance */:
                    maxSpawnCooldownDistance = _input.ReadFloat();
                    break;
                case 6 /* obstacles */:
                    // ReadObjects builds the nested items, and the cast assumes it returns an
                    // ObstacleSequenceItem array.
                    obstacles = (ObstacleSequenceItem[])_input.ReadObjects(typeof(ObstacleSequenceItem));
                    break;
                case 7 /* minDistance */:
                    minDistance = _input.ReadFloat();
                    break;
                case 8 /* weighting */:
                    weighting = _input.ReadFloat();
                    break;
                case 9 /* flippable */:
                    flippable = _input.ReadBool();
                    break;
                // The lane flags take keys 20 to 24, one per lane in order, apart from the lower
                // keys used by the other fields.
                case 20 /* disableLane1 */:
                    disableLane1 = _input.ReadBool();
                    break;
                case 21 /* disableLane2 */:
                    disableLane2 = _input.ReadBool();
                    break;
                case 22 /* disableLane3 */:
                    disableLane3 = _input.ReadBool();
                    break;
                case 23 /* disableLane4 */:
                    disableLane4 = _input.ReadBool();
                    break;
                case 24 /* disableLane5 */:
                    disableLane5 = _input.ReadBool();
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
            // id is written unconditionally, so even an empty id produces key 1.
            _output.Write(1, id);
            if (disableVehicleSpawningDistance != 0f)
            {
                _output.Write(3, disableVehicleSpawningDistance);
            }
            if (minSpawnCooldownDistance != 0f)
            {
                _output.Write(4, minSpawnCooldownDistance);
            }
            if (maxSpawnCooldownDistance != 0f)
            {
                _output.Write(5, maxSpawnCooldownDistance);
            }
            // obstacles is skipped only when null, so an empty array is still written.
            if (obstacles != null)
            {
                _output.Write(6, obstacles);
            }
            if (minDistance != 0f)
            {
                _output.Write(7, minDistance);
            }
            if (weighting != 0f)
            {
                _output.Write(8, weighting);
            }
            // Because true is the default, these checks are inverted and a flag is written only
            // when false. Example: with disableLane3 false and the other lanes true, key 22 is the
            // only lane key written.
            if (!flippable)
            {
                _output.Write(9, flippable);
            }
            if (!disableLane1)
            {
                _output.Write(20, disableLane1);
            }
            if (!disableLane2)
            {
                _output.Write(21, disableLane2);
            }
            if (!disableLane3)
            {
                _output.Write(22, disableLane3);
            }
            if (!disableLane4)
            {
                _output.Write(23, disableLane4);
            }
            if (!disableLane5)
            {
                _output.Write(24, disableLane5);
            }
        }

    }

}
