/*
 * The content of a notification: separate androidHeadline, androidBody and iosBody strings, an
 * icon, a backgroundColour name, and a list of LocalNotificationAction items. Strings go under
 * keys 1 to 5 only when non-empty. actions go under key 6 as nested objects whenever the array is
 * not null.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LocalNotificationPayload : RakshaItem {
		[DefaultValue("")]
		public string androidHeadline = string.Empty;
		[DefaultValue("")]
		public string androidBody = string.Empty;
		[DefaultValue("")]
		public string iosBody = string.Empty;
		[DefaultValue("")]
		public string icon = string.Empty;
		[DefaultValue("")]
		public string backgroundColour = string.Empty;
		public LocalNotificationAction[] actions = new LocalNotificationAction[] {};
		
		public LocalNotificationPayload() {
		}
		
		public LocalNotificationPayload(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					androidHeadline = _input.ReadString();
					break;
				case 2:
					androidBody = _input.ReadString();
					break;
				case 3:
					iosBody = _input.ReadString();
					break;
				case 4:
					icon = _input.ReadString();
					break;
				case 5:
					backgroundColour = _input.ReadString();
					break;
				case 6:
					// Each element is a LocalNotificationAction, whose own ReadKey defines keys 1
					// to 4; these numbers are separate from this class's keys.
					actions = (LocalNotificationAction[])_input.ReadObjects(typeof(LocalNotificationAction));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(androidHeadline)) _output.Write(1, androidHeadline);
			if(!string.IsNullOrEmpty(androidBody)) _output.Write(2, androidBody);
			if(!string.IsNullOrEmpty(iosBody)) _output.Write(3, iosBody);
			if(!string.IsNullOrEmpty(icon)) _output.Write(4, icon);
			if(!string.IsNullOrEmpty(backgroundColour)) _output.Write(5, backgroundColour);
			// An empty actions array is still written; only null skips key 6.
			if(actions != null) _output.Write(6, actions);
		}
	}
}
