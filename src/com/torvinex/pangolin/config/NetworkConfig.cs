/*
 * Holds four integer settings: two purchase timeouts, a profile send interval and a minimum level
 * for showing an optional upgrade. They are serialized under keys 1 to 4. Each field starts at its
 * default (5000, 5000, 300 and 0), and Write omits any field still at that value. ReadKey assigns
 * only the keys it finds, so defaults survive a round trip without taking up any space in the
 * stream.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * NetworkConfig.
     **/
    public class NetworkConfig : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue(5000)]
        public int StartPurchaseTimeout = 5000;
        /// <summary>
        /// The DefaultValue attributes, the field initializers and the constants compared in Write
        /// must all agree. Example: if an initializer became 6000 while Write still compared
        /// against 5000, a stored 5000 would be omitted and read back as 6000.
        /// </summary>
        [DefaultValue(5000)]
        public int ConsumePurchaseTimeout = 5000;
        [DefaultValue(300)]
        public int ProfileSendNominalInterval = 300;
        [DefaultValue(0)]
        public int ShowOptionalUpgradeMinLevel = 0;

        // ---------------------------------------------------------------------
        // constructors

        public NetworkConfig()
        {
        }

        public NetworkConfig(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 1 /* StartPurchaseTimeout */:
                    // These fields use plain ReadInt and Write, not the Z variants used for
                    // NameConfig counts. Each field must be read with the variant it was written
                    // with.
                    StartPurchaseTimeout = _input.ReadInt();
                    break;
                case 2 /* ConsumePurchaseTimeout */:
                    ConsumePurchaseTimeout = _input.ReadInt();
                    break;
                case 3 /* ProfileSendNominalInterval */:
                    ProfileSendNominalInterval = _input.ReadInt();
                    break;
                case 4 /* ShowOptionalUpgradeMinLevel */:
                    ShowOptionalUpgradeMinLevel = _input.ReadInt();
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
            // Example: a StartPurchaseTimeout of 8000 writes key 1. A value of 5000 writes
            // nothing, and a reader gets 5000 from the initializer.
            if (StartPurchaseTimeout != 5000)
            {
                _output.Write(1, StartPurchaseTimeout);
            }
            if (ConsumePurchaseTimeout != 5000)
            {
                _output.Write(2, ConsumePurchaseTimeout);
            }
            if (ProfileSendNominalInterval != 300)
            {
                _output.Write(3, ProfileSendNominalInterval);
            }
            if (ShowOptionalUpgradeMinLevel != 0)
            {
                _output.Write(4, ShowOptionalUpgradeMinLevel);
            }
        }

    }

}
