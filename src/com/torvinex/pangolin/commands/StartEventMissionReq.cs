/*
 * Serializes an event id under key 1 and a mission id under key 2; other keys are skipped on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A started event mission.
	/// </summary>
	public partial class StartEventMissionReq : RakshaItem {
		[DefaultValue("")]
		public string eventId = string.Empty;
		[DefaultValue("")]
		public string missionId = string.Empty;
		
		public StartEventMissionReq() {
		}
		
		public StartEventMissionReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					eventId = _input.ReadString();
					break;
				case 2:
					missionId = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Empty ids are not written, so an absent key reads back as an empty string, not null.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(eventId)) _output.Write(1, eventId);
			if(!string.IsNullOrEmpty(missionId)) _output.Write(2, missionId);
		}
	}
}
