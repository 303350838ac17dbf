/*
 * Holds a player's event state: the active event, its state, the mission in progress and the ids
 * of completed missions, read by key and written by Write.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class EventEntryTO : RakshaItem {
		[DefaultValue("")]
		public string ActiveEvent = string.Empty;
		[DefaultValue(EventStateType.Inactive)]
		public EventStateType EventState = EventStateType.Inactive;
		[DefaultValue(null)]
		public MissionEntryTO ActiveMission = null;
		public string[] CompletedMissions = new string[] {};
		
		public EventEntryTO() {
		}
		
		public EventEntryTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					ActiveEvent = _input.ReadString();
					break;
				case 2:
					// The state arrives as an unsigned number cast to EventStateType. Write casts
					// it back to uint and leaves out Inactive, the default.
					EventState = (EventStateType)_input.ReadUint();
					break;
				case 3:
					ActiveMission = (MissionEntryTO)_input.ReadObject(typeof(MissionEntryTO));
					break;
				case 4:
					CompletedMissions = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(ActiveEvent)) _output.Write(1, ActiveEvent);
			if(EventState != EventStateType.Inactive) _output.Write(2, (uint)EventState);
			if(ActiveMission != null) _output.Write(3, ActiveMission, encodeType:true);
			// CompletedMissions is written with no empty or null check, unlike the other fields.
			_output.Write(4, CompletedMissions);
		}
	}
}
