using System.ComponentModel;
using raksha;

namespace com.torvinex.sharedlang {
	/// <summary>
	/// One translated text, looked up by id in the LangConfig.
	/// </summary>
	public class Translation : RakshaItem {
		public string id = string.Empty;
		[DefaultValue("")]
		public string text = string.Empty;

		public Translation() {
		}

		public Translation(RakshaRoot root) : base(root) {
		}

		public string Tran() {
			return text;
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch (_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					text = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// The id is always written, since translations are looked up by it.
			_output.Write(1, id);
			if (!string.IsNullOrEmpty(text)) _output.Write(2, text);
		}
	}
}
