/*
 * Describes one skin: id, a livery count, colour strings, lock and unlock flags, a brightness and
 * a name translation id, read and written at keys 1 to 7. name resolves name_id through LangConfig
 * when _IsPropertyDirty returns true and otherwise returns the cached translation.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class SkinConfig : raksha.RakshaItem
	{
		public SkinConfig () { }

		public SkinConfig (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				liveries = _input.ReadInt();
				break;
			case 3:
				colours = _input.ReadStrings();
				break;
			case 4:
				shownWhenLocked = _input.ReadBool();
				break;
			case 5:
				brightness = _input.ReadFloat();
				break;
			case 6:
				autoUnlock = _input.ReadBool();
				break;
			case 7:
				name_id = _input.ReadString();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public  string id = string.Empty;

		[DefaultValue(0)]
		public int liveries;

		public  string[] colours = new string[0];

		public  bool shownWhenLocked = true;

		[DefaultValue(1f)]
		public float brightness = 1f;

		public bool autoUnlock;

		[DefaultValue("")]
		public string name_id = string.Empty;

		private Translation _name;
		[JsonIgnore]
		public Translation name
		{
			get { if (_IsPropertyDirty(_name, name_id)) _name = GetDb<LangConfig>().GetTranslationById(name_id); return _name; }
			set { name_id = (value == null) ? string.Empty : value.id; _name = value; }
		}

		public override void Write(raksha.ProtoOutput _output)
		{
			_output.Write(1, id);
			if (liveries != 0) _output.Write(2, liveries);
			_output.Write(3, colours);
			// Unlike liveries, brightness and name_id, keys 1, 3, 4 and 6 are written on every
			// call, so shownWhenLocked and autoUnlock always appear whatever their value;
			// brightness starts at 1f and is written only when different.
			_output.Write(4, shownWhenLocked);
			if (brightness != 1f) _output.Write(5, brightness);
			_output.Write(6, autoUnlock);
			if (!string.IsNullOrEmpty(name_id)) _output.Write(7, name_id);
		}
	}
}
