/*
 * Holds a single name/value string pair and serializes it by key, writing each string only when it
 * is non-empty. ReadKey accepts key 2 for name and key 3 for value. Key 1, like any other key,
 * goes to Skip and leaves both fields unchanged.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * NotificationParameter.
     **/
    public class NotificationParameter : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue("")]
        public string name = string.Empty;
        [DefaultValue("")]
        public string value = string.Empty;

        // ---------------------------------------------------------------------
        // constructors

        public NotificationParameter()
        {
        }

        public NotificationParameter(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 2 /* name */:
                    name = _input.ReadString();
                    break;
                case 3 /* value */:
                    value = _input.ReadString();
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
            // An empty name or value produces no key. A pair with both strings empty writes
            // nothing and reads back as two empty strings.
            if (!string.IsNullOrEmpty(name))
            {
                _output.Write(2, name);
            }
            if (!string.IsNullOrEmpty(value))
            {
                _output.Write(3, value);
            }
        }

    }

}
