/*
 * Describes one road chunk by id, prefab name, length, float weighting and position, read and
 * written at keys 1 and 3 to 6; key 2 and any other unlisted key are skipped on read.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class RoadChunkTemplate : raksha.RakshaItem
	{
		public RoadChunkTemplate () { }

		public RoadChunkTemplate (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				id = _input.ReadString();
				break;
			case 3:
				prefab = _input.ReadString();
				break;
			case 4:
				length = _input.ReadInt();
				break;
			case 5:
				weighting = _input.ReadFloat();
				break;
			case 6:
				position = _input.ReadInt();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public string id = string.Empty;

		[DefaultValue("")]
		public string prefab = string.Empty;

		[DefaultValue(0)]
		public int length;

		[DefaultValue(0f)]
		public float weighting;

		[DefaultValue(0)]
		public int position;

		public override void Write(raksha.ProtoOutput _output)
		{
			// id is written on every call, even when empty; the remaining fields are dropped when
			// they equal their initial empty or zero values.
			_output.Write(1, id);
			if (!string.IsNullOrEmpty(prefab)) _output.Write(3, prefab);
			if (length != 0) _output.Write(4, length);
			if (weighting != 0) _output.Write(5, weighting);
			if (position != 0) _output.Write(6, position);
		}
	}
}
