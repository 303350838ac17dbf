/*
 * One action on a local notification: an identifier, a title_id string, a foreground flag and an
 * icon name under keys 1 to 4. Write leaves out empty strings and a false foreground, and ReadKey
 * gets those back from the initialisers.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LocalNotificationAction : RakshaItem {
		[DefaultValue("")]
		public string identifier = string.Empty;
		/// <summary>
		/// Unlike the other _id fields in these classes, title_id has no lookup property; it is
		/// stored and written as plain text.
		/// </summary>
		[DefaultValue("")]
		public string title_id = string.Empty;
		[DefaultValue(false)]
		public bool foreground = false;
		[DefaultValue("")]
		public string icon = string.Empty;
		
		public LocalNotificationAction() {
		}
		
		public LocalNotificationAction(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					identifier = _input.ReadString();
					break;
				case 2:
					title_id = _input.ReadString();
					break;
				case 3:
					foreground = _input.ReadBool();
					break;
				case 4:
					icon = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(identifier)) _output.Write(1, identifier);
			if(!string.IsNullOrEmpty(title_id)) _output.Write(2, title_id);
			// Key 3 appears only when foreground is true.
			if(foreground != false) _output.Write(3, foreground);
			if(!string.IsNullOrEmpty(icon)) _output.Write(4, icon);
		}
	}
}
