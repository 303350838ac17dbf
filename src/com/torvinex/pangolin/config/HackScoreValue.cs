/*
 * Carries one score-rate record and serializes it by key. ReadKey fills id, scorePerUnit and
 * description from keys 1 to 3 and skips any other key, and Write puts them back in that order.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class HackScoreValue : RakshaItem
	{
		public string      id = string.Empty;
		public float       scorePerUnit;
			[System.ComponentModel.DefaultValue("")]
		public string      description = string.Empty;

		public HackScoreValue ()
		{
		}

		public HackScoreValue (RakshaRoot root) : base(root)
		{
		}

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				scorePerUnit = _input.ReadFloat();
				break;
			case 3:
				description = _input.ReadString();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			_output.Write(1, id);
			// scorePerUnit has no default check, so 0 is written too; only description is left out
			// when empty.
			_output.Write(2, scorePerUnit);
			if(!string.IsNullOrEmpty(description))
			{
				_output.Write(3, description);
			}
		}
	}

}
