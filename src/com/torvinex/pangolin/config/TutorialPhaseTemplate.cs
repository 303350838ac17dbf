/*
 * A tutorial phase with an id, a checkpoint flag and an array of actions, stored as keys 1 to 3,
 * with id always written and the flag written only when true.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class TutorialPhaseTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(false)]
		public bool IsCheckpoint = false;
		public TutorialPhaseAction[] actions = new TutorialPhaseAction[] {};
		
		public TutorialPhaseTemplate() {
		}
		
		public TutorialPhaseTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					IsCheckpoint = _input.ReadBool();
					break;
				case 3:
					// The array read replaces actions whole, and a null array is not written back.
					actions = (TutorialPhaseAction[])_input.ReadObjects(typeof(TutorialPhaseAction));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(IsCheckpoint != false) _output.Write(2, IsCheckpoint);
			if(actions != null) _output.Write(3, actions);
		}
	}
}
