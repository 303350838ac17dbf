/*
 * Describes one news entry: an id, several text references, a character image name, display
 * conditions and an optional external link button. Five fields are stored as translation id
 * strings and exposed through properties that look up Translation objects in LangConfig on demand
 * and cache them. ReadKey and Write deal only in raw ids and values under keys 1 to 9, so loading
 * a stream never touches the translation database. Each field is omitted from output when it is
 * empty, false or null, and then reads back as its initializer.
 */
using System.Linq;
using com.torvinex.sharedlang.config;
using JsonFx.Json;
using raksha;
using com.torvinex.sharedlang;
using System.ComponentModel;

namespace com.torvinex.pangolin.config
{
    /**
     * This part of the generated code contains the implementation for the
     * NewsConfig.
     **/
    public class NewsConfig : RakshaItem
    {
        // ---------------------------------------------------------------------
        // properties

        [DefaultValue("")]
        public string id = string.Empty;
        /// <summary>
        /// These _id strings are what gets serialized; the matching properties below resolve them.
        /// An empty id is also what the setters store when given null.
        /// </summary>
        [DefaultValue("")]
        public string titleText_id = string.Empty;
        [DefaultValue("")]
        public string bodyText_id = string.Empty;
        [DefaultValue("")]
        public string buttonText_id = string.Empty;
        [DefaultValue("")]
        public string characterImage = string.Empty;
        /// <summary>
        /// conditions starts empty, not null. Key 6 replaces it through ReadObjects, and Write
        /// emits it whenever it is not null, even if it is empty.
        /// </summary>
        public StatCondition[] conditions = new StatCondition[] { };
        /// <summary>
        /// This class stores showExternalLinkButton independently of externalLink_id. Nothing here
        /// checks that a link id is set when the flag is true.
        /// </summary>
        [DefaultValue(false)]
        public bool showExternalLinkButton = false;
        [DefaultValue("")]
        public string externalLinkButtonText_id = string.Empty;
        [DefaultValue("")]
        public string externalLink_id = string.Empty;

        // ---------------------------------------------------------------------
        // constructors

        public NewsConfig()
        {
        }

        public NewsConfig(RakshaRoot root) : base(root)
        {
        }

        // ---------------------------------------------------------------------
        // Input methods

        private Translation _titleText = null;
        /// <summary>
        /// Like the other four Translation properties, this one is JsonIgnore, so JSON carries only
        /// titleText_id. The cache _titleText is refreshed from
        /// GetDb&lt;LangConfig&gt;().GetTranslationById whenever _IsPropertyDirty returns true for
        /// the cache and the id.
        /// </summary>
        [JsonIgnore]
        public Translation titleText
        {
            get
            {
                if (_IsPropertyDirty(_titleText, this.titleText_id))
                {
                    _titleText = GetDb<LangConfig>().GetTranslationById(this.titleText_id);
                }
                return _titleText;
            }
            set
            {
                // Assigning null stores an empty id, which Write then omits. Assigning a
                // Translation copies its id, so the next Write emits it under key 2.
                this.titleText_id = value == null ? string.Empty : value.id;
                _titleText = value;
            }
        }

        private Translation _bodyText = null;
        [JsonIgnore]
        public Translation bodyText
        {
            get
            {
                // Same cached lookup as titleText, driven by bodyText_id and held in _bodyText.
                if (_IsPropertyDirty(_bodyText, this.bodyText_id))
                {
                    _bodyText = GetDb<LangConfig>().GetTranslationById(this.bodyText_id);
                }
                return _bodyText;
            }
            set
            {
                this.bodyText_id = value == null ? string.Empty : value.id;
                _bodyText = value;
            }
        }

        private Translation _buttonText = null;
        [JsonIgnore]
        public Translation buttonText
        {
            get
            {
                if (_IsPropertyDirty(_buttonText, this.buttonText_id))
                {
                    _buttonText = GetDb<LangConfig>().GetTranslationById(this.buttonText_id);
                }
                return _buttonText;
            }
            set
            {
                this.buttonText_id = value == null ? string.Empty : value.id;
                _buttonText = value;
            }
        }

        private Translation _externalLinkButtonText = null;
        [JsonIgnore]
        public Translation externalLinkButtonText
        {
            get
            {
                if (_IsPropertyDirty(_externalLinkButtonText, this.externalLinkButtonText_id))
                {
                    _externalLinkButtonText = GetDb<LangConfig>().GetTranslationById(this.externalLinkButtonText_id);
                }
                return _externalLinkButtonText;
            }
            set
            {
                this.externalLinkButtonText_id = value == null ? string.Empty : value.id;
                _externalLinkButtonText = value;
            }
        }

        /// <summary>
        /// externalLink also resolves to a Translation, through the same GetTranslationById lookup
        /// as the text fields.
        /// </summary>
        private Translation _externalLink = null;
        [JsonIgnore]
        public Translation externalLink
        {
            get
            {
                if (_IsPropertyDirty(_externalLink, this.externalLink_id))
                {
                    _externalLink = GetDb<LangConfig>().GetTranslationById(this.externalLink_id);
                }
                return _externalLink;
            }
            set
            {
                this.externalLink_id = value == null ? string.Empty : value.id;
                _externalLink = value;
            }
        }

        /// <summary>
        /// Keys 1 to 9 match those used in Write. An unknown key is skipped and leaves all fields
        /// unchanged.
        /// </summary>
        protected override void ReadKey(int _key, ProtoInput _input)
        {
            switch (_key)
            {
                case 1 /* id */:
                    id = _input.ReadString();
                    break;
                case 2 /* titleText */:
                    titleText_id = _input.ReadString();
                    break;
                case 3 /* bodyText */:
                    bodyText_id = _input.ReadString();
                    break;
                case 4 /* buttonText */:
                    buttonText_id = _input.ReadString();
                    break;
                case 5 /* characterImage */:
                    characterImage = _input.ReadString();
                    break;
                case 6 /* conditions */:
                    // The array cast relies on ReadObjects building an array of the type passed to
                    // it.
                    conditions = (StatCondition[])_input.ReadObjects(typeof(StatCondition));
                    break;
                case 7 /* showExternalLinkButton */:
                    showExternalLinkButton = _input.ReadBool();
                    break;
                case 8 /* externalLinkButtonText */:
                    externalLinkButtonText_id = _input.ReadString();
                    break;
                case 9 /* externalLink */:
                    externalLink_id = _input.ReadString();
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
            // Strings are written only when non-empty, so null and empty both read back as
            // string.Empty.
            if (!string.IsNullOrEmpty(id))
            {
                _output.Write(1, id);
            }
            if (!string.IsNullOrEmpty(titleText_id))
            {
                _output.Write(2, titleText_id);
            }
            if (!string.IsNullOrEmpty(bodyText_id))
            {
                _output.Write(3, bodyText_id);
            }
            if (!string.IsNullOrEmpty(buttonText_id))
            {
                _output.Write(4, buttonText_id);
            }
            if (!string.IsNullOrEmpty(characterImage))
            {
                _output.Write(5, characterImage);
            }
            if (conditions != null)
            {
                _output.Write(6, conditions);
            }
            // The flag is written only when true. False is its initializer, so it needs no key.
            if (showExternalLinkButton)
            {
                _output.Write(7, showExternalLinkButton);
            }
            if (!string.IsNullOrEmpty(externalLinkButtonText_id))
            {
                _output.Write(8, externalLinkButtonText_id);
            }
            if (!string.IsNullOrEmpty(externalLink_id))
            {
                _output.Write(9, externalLink_id);
            }
        }

    }

}
