/*
 * Holds one multiplier serialized under key 2 and written only when nonzero; every other key, key
 * 1 included, is skipped on read.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class LeagueRoomEntryTemplate : RakshaItem
	{
			[System.ComponentModel.DefaultValue(0f)]
		public float       multiplier;

		public LeagueRoomEntryTemplate ()
		{
		}

		public LeagueRoomEntryTemplate (RakshaRoot root) : base(root)
		{
		}

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 2:
				multiplier = _input.ReadFloat();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			// The float is compared with exactly 0, so even a tiny nonzero multiplier is written.
			if(multiplier != 0)
			{
				_output.Write(2, multiplier);
			}
		}
	}

}
