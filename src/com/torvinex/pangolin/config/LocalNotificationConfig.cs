/*
 * A notification setting: an id, an eventType, a signed offset and a list of payloads. eventType
 * travels as a uint cast to LocalNotificationType. Constant and an offset of 0 are defaults that
 * Write leaves out.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LocalNotificationConfig : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(LocalNotificationType.Constant)]
		public LocalNotificationType eventType = LocalNotificationType.Constant;
		/// <summary>
		/// Read and written as a signed int, so negative values round-trip; only 0 is omitted.
		/// </summary>
		[DefaultValue(0)]
		public int offset = 0;
		public LocalNotificationPayload[] payloads = new LocalNotificationPayload[] {};
		
		public LocalNotificationConfig() {
		}
		
		public LocalNotificationConfig(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					eventType = (LocalNotificationType)_input.ReadUint();
					break;
				case 3:
					offset = _input.ReadInt();
					break;
				case 4:
					// Replaces the whole array with the decoded LocalNotificationPayload items.
					payloads = (LocalNotificationPayload[])_input.ReadObjects(typeof(LocalNotificationPayload));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(eventType != LocalNotificationType.Constant) _output.Write(2, (uint)eventType);
			if(offset != 0) _output.Write(3, offset);
			if(payloads != null) _output.Write(4, payloads);
		}
	}
}
