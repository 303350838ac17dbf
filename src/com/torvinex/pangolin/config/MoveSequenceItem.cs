/*
 * Holds one step of a move sequence as four float values and converts it to and from a keyed
 * binary stream. ReadKey is called with each key taken from the input and assigns the matching
 * field. Write emits only the fields that are not zero, so an all-zero item writes no keys at all.
 * Because every field starts at 0f, a reader filling a new instance gets 0f back for any key that
 * was left out.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * MoveSequenceItem.
     **/
    public class MoveSequenceItem : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue(0f)]
        public float position = 0f;
        [DefaultValue(0f)]
        public float distance = 0f;
        [DefaultValue(0f)]
        public float stayDuration = 0f;
        [DefaultValue(0f)]
        public float travelDuration = 0f;

        // ---------------------------------------------------------------------
        // constructors

        public MoveSequenceItem()
        {
        }

        public MoveSequenceItem(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            // Keys 1 to 4 map to the four fields. Any other key goes to Skip and leaves every
            // field unchanged.
            switch (_key)
            {
                case 1 /* position */:
                    position = _input.ReadFloat();
                    break;
                case 2 /* distance */:
                    distance = _input.ReadFloat();
                    break;
                case 3 /* stayDuration */:
                    stayDuration = _input.ReadFloat();
                    break;
                case 4 /* travelDuration */:
                    travelDuration = _input.ReadFloat();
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
            // Each float is written only when it is not 0f. In C# -0f == 0f, so a negative zero is
            // dropped as well and reads back as 0f.
            if (position != 0f)
            {
                _output.Write(1, position);
            }
            if (distance != 0f)
            {
                _output.Write(2, distance);
            }
            if (stayDuration != 0f)
            {
                _output.Write(3, stayDuration);
            }
            if (travelDuration != 0f)
            {
                _output.Write(4, travelDuration);
            }
        }

    }

}
