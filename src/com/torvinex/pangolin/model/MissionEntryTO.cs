/*
 * Holds one mission's progress: its id, four flags, and the Start and Current counters. ReadKey
 * reads them by key, and Write writes each one only when it is not false or zero.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class MissionEntryTO : RakshaItem {
		[DefaultValue("")]
		public string Mission = string.Empty;
		[DefaultValue(false)]
		public bool Active = false;
		[DefaultValue(false)]
		public bool Complete = false;
		[DefaultValue(false)]
		public bool Resolved = false;
		[DefaultValue(false)]
		public bool IsNew = false;
		/// <summary>
		/// MissionListWidget shows progress as Current minus Start, so Start 40 and Current 55 show
		/// 15. It adds its complete text when Complete is set.
		/// </summary>
		[DefaultValue(0L)]
		public long Start = 0L;
		[DefaultValue(0L)]
		public long Current = 0L;
		
		public MissionEntryTO() {
		}
		
		public MissionEntryTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Mission = _input.ReadString();
					break;
				case 2:
					Active = _input.ReadBool();
					break;
				case 3:
					Complete = _input.ReadBool();
					break;
				case 4:
					Resolved = _input.ReadBool();
					break;
				case 5:
					IsNew = _input.ReadBool();
					break;
				case 6:
					Start = _input.ReadLong();
					break;
				case 7:
					Current = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(Mission)) _output.Write(1, Mission);
			// A false flag is not written, so an object that starts false reads it back as false.
			if(Active != false) _output.Write(2, Active);
			if(Complete != false) _output.Write(3, Complete);
			if(Resolved != false) _output.Write(4, Resolved);
			if(IsNew != false) _output.Write(5, IsNew);
			if(Start != 0L) _output.Write(6, Start);
			if(Current != 0L) _output.Write(7, Current);
		}
	}
}
