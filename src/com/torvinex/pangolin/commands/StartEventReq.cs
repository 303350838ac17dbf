/*
 * Serializes just an event id under key 1. An empty id is not written and reads back as an empty
 * string, and any other key is skipped on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Asks to start a live event.
	/// </summary>
	public partial class StartEventReq : RakshaItem {
		[DefaultValue("")]
		public string eventId = string.Empty;
		
		public StartEventReq() {
		}
		
		public StartEventReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					eventId = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(eventId)) _output.Write(1, eventId);
		}
	}
}
