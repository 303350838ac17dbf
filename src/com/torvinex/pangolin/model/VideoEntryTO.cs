/*
 * Serializable state for one video event slot. It holds the event type, day and end timestamps, a
 * cooldown, a timer flag and the per-template counters that VideoEntryTO.EventCounts keeps.
 * ReadKey and Write share keys 1 and 4 to 9; keys 2 and 3 have no case and reach Skip on read. As
 * in the other records, values equal to their initial state are left out on write.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.model{
public partial class VideoEntryTO : raksha.RakshaItem {
	public VideoEntryTO() {
	}
	public VideoEntryTO(RakshaRoot root) : base(root) {
	}
	
	#region keys
	
	protected override void ReadKey(int _key, ProtoInput _input){
		switch(_key){
		case 0x1:
		// The event type travels as an unsigned integer and is cast through int to the enum.
		Event = (com.torvinex.pangolin.config.VideoEventType)(int)_input.ReadUint();
		break;
		case 0x4:
		UnixDayCount = _input.ReadInt();
		break;
		case 0x5:
		Cooldown = _input.ReadInt();
		break;
		case 0x6:
		ActiveEvent = _input.ReadString();
		break;
		case 0x7:
		UnixEventEndSecs = _input.ReadInt();
		break;
		case 0x8:
		HasTimer = _input.ReadBool();
		break;
		case 0x9:
		eventCounters = (VideoEntryEventCountTO[])_input.ReadObjects(typeof(VideoEntryEventCountTO));
		break;
		default:
		_input.Skip();
		break;
		}
	}
	
	#endregion
	public override void Write(ProtoOutput _output){
		// An Event whose underlying value is 0 is not written, so it reads back as the field's
		// zero default.
		if((int)Event!=0) {
			_output.Write(1,(uint)Event);
		}
		if(UnixDayCount != 0) {
			_output.Write(4,UnixDayCount);
		}
		if(Cooldown != 0) {
			_output.Write(5,Cooldown);
		}
		if(ActiveEvent!=string.Empty) {
			_output.Write(6,ActiveEvent);
		}
		if(UnixEventEndSecs != 0) {
			_output.Write(7,UnixEventEndSecs);
		}
		if(HasTimer != false) {
			_output.Write(8,HasTimer);
		}
		if(eventCounters != null) {
			_output.Write(9,(ProtoItem[])eventCounters);
		}
	}

	#region fields
	
	#region Event
	[DefaultValue(VideoEventType.AfterFirstRace)]
	public VideoEventType Event;
	#endregion
	#region UnixDayCount
	[DefaultValue(0)]
	public int UnixDayCount;
	#endregion
	#region Cooldown
	[DefaultValue(0)]
	public int Cooldown;
	#endregion
	#region ActiveEvent
	[DefaultValue(null)]
	public string ActiveEvent;
	#endregion
	#region eventCounters
	/// <summary>
	/// Starts empty so that GetEventCount and IncrementEventCount can loop over it on a new entry.
	/// </summary>
	public VideoEntryEventCountTO[] eventCounters = new VideoEntryEventCountTO[0];
	#endregion
	#region UnixEventEndSecs
	[DefaultValue(0)]
	public int UnixEventEndSecs;
	#endregion
	#region HasTimer
	[DefaultValue(false)]
	public bool HasTimer;
	#endregion
	
	#endregion
}

}
