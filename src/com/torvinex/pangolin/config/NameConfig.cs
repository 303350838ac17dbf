/*
 * Carries the rules for a name: a character-count range, a list of equivalent-character strings
 * and a list of WordSanitizations entries, serialized by numeric key. The range defaults to 3 to
 * 12, and Write leaves out either bound while it still holds its default. A new instance read from
 * a stream with neither key therefore keeps 3 and 12.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * NameConfig.
     **/
    public class NameConfig : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue(3)]
        public int MinimumCharacters = 3;
        [DefaultValue(12)]
        public int MaximumCharacters = 12;
        public string[] EquivalentCharacters = new string[] { };
        public WordSanitizations[] BadWords = new WordSanitizations[] { };

        // ---------------------------------------------------------------------
        // constructors

        public NameConfig()
        {
        }

        public NameConfig(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 1 /* MinimumCharacters */:
                    // The two counts are read with ReadIntZ to pair with the WriteZ calls in
                    // Write. Reading or writing them with the plain Int variants would break that
                    // pairing.
                    MinimumCharacters = _input.ReadIntZ();
                    break;
                case 2 /* MaximumCharacters */:
                    MaximumCharacters = _input.ReadIntZ();
                    break;
                case 3 /* EquivalentCharacters */:
                    EquivalentCharacters = _input.ReadStrings();
                    break;
                case 4 /* BadWords */:
                    BadWords = (WordSanitizations[])_input.ReadObjects(typeof(WordSanitizations));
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
            // Example: with MinimumCharacters 4 and MaximumCharacters 12, only key 1 is written,
            // with the value 4.
            if (MinimumCharacters != 3)
            {
                _output.WriteZ(1, MinimumCharacters);
            }
            if (MaximumCharacters != 12)
            {
                _output.WriteZ(2, MaximumCharacters);
            }
            // EquivalentCharacters is written on every call with no null or empty check. BadWords
            // is skipped only when it is null.
            _output.Write(3, EquivalentCharacters);
            if (BadWords != null)
            {
                _output.Write(4, BadWords);
            }
        }

    }

}
