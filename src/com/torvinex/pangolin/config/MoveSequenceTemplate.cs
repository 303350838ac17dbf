/*
 * Describes a named sequence of moves with an activation distance and a set of boss obstacles, and
 * serializes it by numeric key. ReadKey fills the id, the float and the two arrays, building each
 * array through ReadObjects with its element type. Write emits the same keys: 1, 3, 30 and 40.
 * Changing a key number on only one side would make existing streams read into the wrong fields.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * MoveSequenceTemplate.
     **/
    public class MoveSequenceTemplate : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        public string id = string.Empty;
        [DefaultValue(0f)]
        public float activationDistance = 0f;
        /// <summary>
        /// Both arrays start empty rather than null, so code that iterates them right after
        /// construction needs no null check. When its key appears in the stream, the read array
        /// replaces the whole field.
        /// </summary>
        public MoveSequenceItem[] moves = new MoveSequenceItem[] { };
        public BossObstacleItem[] obstacles = new BossObstacleItem[] { };

        // ---------------------------------------------------------------------
        // constructors

        public MoveSequenceTemplate()
        {
        }

        public MoveSequenceTemplate(RakshaRoot root) : base(root)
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
                case 3 /* activationDistance */:
                    activationDistance = _input.ReadFloat();
                    break;
                // The cast assumes ReadObjects returns an array of the element type passed to it.
                // Passing a different type here would make the cast fail.
                case 30 /* moves */:
                    moves = (MoveSequenceItem[])_input.ReadObjects(typeof(MoveSequenceItem));
                    break;
                case 40 /* obstacles */:
                    obstacles = (BossObstacleItem[])_input.ReadObjects(typeof(BossObstacleItem));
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
            // id is written on every call, even when empty. The arrays are skipped only when null,
            // so an empty array is still written.
            _output.Write(1, id);
            if (activationDistance != 0f)
            {
                _output.Write(3, activationDistance);
            }
            if (moves != null)
            {
                _output.Write(30, moves);
            }
            if (obstacles != null)
            {
                _output.Write(40, obstacles);
            }
        }

    }

}
