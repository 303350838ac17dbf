/*
 * A resource type paired with an integer amount, read and written at keys 2 and 3; both are
 * written on every call with no default check, and type passes through uint on the stream.
 */
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class Resource : raksha.RakshaItem
	{
		public Resource () { }

		public Resource (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 2:
				type = (ResourceType)_input.ReadUint();
				break;
			case 3:
				amount = _input.ReadInt();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public  ResourceType type;

		public  int amount;

		public override void Write(raksha.ProtoOutput _output)
		{
			_output.Write(2, (uint)type);
			_output.Write(3, amount);
		}
	}
}
