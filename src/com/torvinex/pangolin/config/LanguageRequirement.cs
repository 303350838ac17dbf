/*
 * Extends Requirement with a Language string stored as its own nested object under key 6, beside
 * the base class's keys. The _rwself flag tells ReadKey and Write whether they are handling the
 * outer record, where keys go to the base class, or that nested object, where key 1 is Language.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class LanguageRequirement : Requirement
	{
			[System.ComponentModel.DefaultValue("")]
		public string      Language = string.Empty;
		private bool _rwself;

		public LanguageRequirement ()
		{
		}

		public LanguageRequirement (RakshaRoot root) : base(root)
		{
		}

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			if(_rwself)
			{
				switch(_key)
				{
				case 1:
					Language = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
				}
			}
			else switch(_key)
			{
			case 6:
				_rwself = true;
				_input.ReadObject(this);
				// Reset after the nested read so that later outer keys, such as another key 1, go
				// back to base.ReadKey.
				_rwself = false;
				break;
			default:
				base.ReadKey(_key, _input);
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			if(!_rwself)
			{
				base.Write(_output);
				_rwself = true;
				_output.Write(6, this, true);
				_rwself = false;
				return;
			}
			if(!string.IsNullOrEmpty(Language))
			{
				_output.Write(1, Language);
			}
		}
	}

}
