/*
 * Holds one race-boost entry and moves it to and from the raksha field-numbered stream: ReadKey is
 * called once per field header and assigns by number, and Write emits the same numbers back.
 * Fields still equal to their initial values are left out on write, so the initializers are what a
 * reader falls back to when a key is absent. The id fields are the stored form, while name,
 * raceBuff, upsells and description resolve those ids against the LangConfig or GameConfig
 * databases reached through GetDb and cache the result.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class RaceBoostTemplate : raksha.RakshaItem
	{
		public RaceBoostTemplate () { }

		public RaceBoostTemplate (RakshaRoot root) : base (root) { }

		/// <summary>
		/// Each case must use the same field number and read call as the matching Write line; keys
		/// not listed fall to Skip so the remaining fields still load.
		/// </summary>
		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				enabled = _input.ReadBool();
				break;
			case 3:
				name_id = _input.ReadString();
				break;
			case 4:
				quantityCurrency = (ResourceType)_input.ReadUint();
				break;
			case 5:
				raceBuff_id = _input.ReadString();
				break;
			case 6:
				upsells_id = _input.ReadStrings();
				break;
			case 7:
				image = _input.ReadString();
				break;
			case 8:
				backgroundColour = _input.ReadString();
				break;
			case 9:
				// Read with ReadIntZ to pair with WriteZ in Write; reading this key with the plain
				// ReadInt form would not match how it was written.
				order = _input.ReadIntZ();
				break;
			case 10:
				reactivateOnContinue = _input.ReadBool();
				break;
			case 11:
				description_id = _input.ReadString();
				break;
			case 12:
				applySound = _input.ReadString();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		[DefaultValue("")]
		public string id = string.Empty;

		[DefaultValue(true)]
		public bool enabled = true;

		[DefaultValue("")]
		public string name_id = string.Empty;

		private Translation _name;
		[JsonIgnore]
		public Translation name
		{
			// Looks the translation up only when _IsPropertyDirty returns true for the cached
			// object and name_id; otherwise the cached value is returned as is.
			get { if (_IsPropertyDirty(_name, name_id)) _name = GetDb<LangConfig>().GetTranslationById(name_id); return _name; }
			// Assigning null clears name_id to an empty string, so the next Write omits key 3.
			set { name_id = (value == null) ? string.Empty : value.id; _name = value; }
		}

		[DefaultValue(ResourceType.NA)]
		public ResourceType quantityCurrency;

		[DefaultValue("")]
		public string raceBuff_id = string.Empty;

		private BuffTemplate _raceBuff;
		[JsonIgnore]
		public BuffTemplate raceBuff
		{
			get { if (_IsPropertyDirty(_raceBuff, raceBuff_id)) _raceBuff = GetDb<GameConfig>().GetBuffDatabaseById(raceBuff_id); return _raceBuff; }
			set { raceBuff_id = (value == null) ? string.Empty : value.id; _raceBuff = value; }
		}

		public string[] upsells_id = new string[0];

		private ShopItemTemplate[] _upsells;
		[JsonIgnore]
		public ShopItemTemplate[] upsells
		{
			// Resolves only while the cache is null, so assigning upsells_id directly after the
			// first read leaves the old array in place; assign through the setter to change both.
			get { if (_upsells == null) _upsells = GetDb<GameConfig>().GetShopItemsList(upsells_id); return _upsells; }
			set { upsells_id = _GetListIds(value, o => o.Id); _upsells = value; }
		}

		[DefaultValue("")]
		public string image = string.Empty;

		[DefaultValue("")]
		public string backgroundColour = string.Empty;

		[DefaultValue(0)]
		public int order;

		[DefaultValue(false)]
		public bool reactivateOnContinue;

		[DefaultValue("")]
		public string description_id = string.Empty;

		private Translation _description;
		[JsonIgnore]
		public Translation description
		{
			get { if (_IsPropertyDirty(_description, description_id)) _description = GetDb<LangConfig>().GetTranslationById(description_id); return _description; }
			set { description_id = (value == null) ? string.Empty : value.id; _description = value; }
		}

		[DefaultValue("")]
		public string applySound = string.Empty;

		public override void Write(raksha.ProtoOutput _output)
		{
			if (!string.IsNullOrEmpty(id)) _output.Write(1, id);
			// Only false is written, because a missing key 2 leaves enabled at its initializer of
			// true.
			if (!enabled) _output.Write(2, enabled);
			if (!string.IsNullOrEmpty(name_id)) _output.Write(3, name_id);
			if (quantityCurrency != 0) _output.Write(4, (uint)quantityCurrency);
			if (!string.IsNullOrEmpty(raceBuff_id)) _output.Write(5, raceBuff_id);
			// Written on every call, with no empty check unlike the scalar fields around it.
			_output.Write(6, upsells_id);
			if (!string.IsNullOrEmpty(image)) _output.Write(7, image);
			if (!string.IsNullOrEmpty(backgroundColour)) _output.Write(8, backgroundColour);
			if (order != 0) _output.WriteZ(9, order);
			if (reactivateOnContinue) _output.Write(10, reactivateOnContinue);
			if (!string.IsNullOrEmpty(description_id)) _output.Write(11, description_id);
			if (!string.IsNullOrEmpty(applySound)) _output.Write(12, applySound);
		}
	}
}
