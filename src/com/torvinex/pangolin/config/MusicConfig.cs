/*
 * Holds a reward chest reference and a URL string, and stores the chest only as its id string. The
 * AppleMusicSyncReward property turns that id into a ChestTemplate on demand through the
 * GameConfig database and caches the result. ReadKey and Write handle only the raw id and the URL
 * under keys 1 and 2. Reading a stream therefore never touches the chest database; the lookup
 * waits for the first property access.
 */
using System.Linq;
using JsonFx.Json;
using raksha;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * MusicConfig.
     **/
    public class MusicConfig : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue("")]
        public string AppleMusicSyncReward_id = string.Empty;
        [DefaultValue("")]
        public string AppleMusicUpsellUrl = string.Empty;

        // ---------------------------------------------------------------------
        // constructors

        public MusicConfig()
        {
        }

        public MusicConfig(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        private ChestTemplate _AppleMusicSyncReward = null;
        /// <summary>
        /// JsonIgnore keeps the resolved object out of JSON, so only AppleMusicSyncReward_id
        /// carries the reference.
        /// </summary>
        [JsonIgnore]
        public ChestTemplate AppleMusicSyncReward
        {
            get
            {
                // The cached chest is fetched again with GetChestDatabaseById whenever the base
                // helper _IsPropertyDirty returns true for the cache and the current id. Otherwise
                // the value held in _AppleMusicSyncReward is returned.
                if (_IsPropertyDirty(_AppleMusicSyncReward, this.AppleMusicSyncReward_id))
                {
                    _AppleMusicSyncReward = GetDb<GameConfig>().GetChestDatabaseById(this.AppleMusicSyncReward_id);
                }
                return _AppleMusicSyncReward;
            }
            set
            {
                // Assigning null clears the id to empty, and Write then omits key 1 entirely.
                this.AppleMusicSyncReward_id = value == null ? string.Empty : value.id;
                _AppleMusicSyncReward = value;
            }
        }

        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 1 /* AppleMusicSyncReward */:
                    AppleMusicSyncReward_id = _input.ReadString();
                    break;
                case 2 /* AppleMusicUpsellUrl */:
                    AppleMusicUpsellUrl = _input.ReadString();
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
            // Both strings are written only when non-empty. Null and empty are treated alike, and
            // both read back as string.Empty.
            if (!string.IsNullOrEmpty(AppleMusicSyncReward_id))
            {
                _output.Write(1, AppleMusicSyncReward_id);
            }
            if (!string.IsNullOrEmpty(AppleMusicUpsellUrl))
            {
                _output.Write(2, AppleMusicUpsellUrl);
            }
        }

    }

}
