/*
 * Stores one dialog string for a tutorial phase action, serialized in two layers: the base-class
 * fields first, then this class's own field nested under key 3, which ReadKey routes back here.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class OpenDialogAction : TutorialPhaseAction {
		/// <summary>
		/// True only while the nested block under key 3 is being read or written; while set,
		/// ReadKey and Write handle this class's keys instead of delegating to the base.
		/// </summary>
		private bool _rwself;
		/// <summary>The Resources path of the phase's dialog prefab (a TutorialPhaseDialog).</summary>
		[DefaultValue("")]
		public string dialog = string.Empty;
		
		public OpenDialogAction() {
		}
		
		public OpenDialogAction(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						dialog = _input.ReadString();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 3) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(dialog)) _output.Write(1, dialog);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(3, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
