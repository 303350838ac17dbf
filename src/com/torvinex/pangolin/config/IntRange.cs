/*
 * Holds an integer min and max and serializes each with the Z-suffixed read and write calls,
 * leaving out a bound that is 0.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class IntRange : RakshaItem
	{
			[System.ComponentModel.DefaultValue(0)]
		public int         min;
			[System.ComponentModel.DefaultValue(0)]
		public int         max;

		public IntRange ()
		{
		}

		public IntRange (RakshaRoot root) : base(root)
		{
		}

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 1:
				// ReadIntZ here must stay paired with WriteZ in Write, and this code enforces no
				// ordering between min and max.
				min = _input.ReadIntZ();
				break;
			case 2:
				max = _input.ReadIntZ();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			if(min != 0)
			{
				_output.WriteZ(1, min);
			}
			if(max != 0)
			{
				_output.WriteZ(2, max);
			}
		}
	}

}
