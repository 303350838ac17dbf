/*
 * Counts how often one video event template has occurred. The count is stored against the template
 * string, and the pair is serialized under keys 1 and 2. A zero count is left out of the output.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.model{
public partial class VideoEntryEventCountTO : raksha.RakshaItem {
	public VideoEntryEventCountTO() {
	}
	public VideoEntryEventCountTO(RakshaRoot root) : base(root) {
	}
	
	#region keys
	
	protected override void ReadKey(int _key, ProtoInput _input){
		switch(_key){
		case 0x1:
		eventTemplate = _input.ReadString();
		break;
		case 0x2:
		dailyCount = _input.ReadInt();
		break;
		default:
		_input.Skip();
		break;
		}
	}
	
	#endregion
	public override void Write(ProtoOutput _output){
		if(eventTemplate!=string.Empty) {
			_output.Write(1,eventTemplate);
		}
		if(dailyCount != 0) {
			_output.Write(2,dailyCount);
		}
	}

	#region fields
	
	#region eventTemplate
	[DefaultValue(null)]
	public string eventTemplate;
	#endregion
	#region dailyCount
	[DefaultValue(0)]
	public int dailyCount;
	#endregion
	
	#endregion
}

}
