/*
 * An onboarding flow: an id, a list of StatCondition items, and tutorial phases held as ids.
 * tutorialPhases fetches the phases with GetTutorialPhasesList only while its cache is null. The
 * setter rewrites both the ids and the cache.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class OnboardingFlowTemplate : RakshaItem {
		public string id = string.Empty;
		public StatCondition[] conditions = new StatCondition[] {};
		[JsonFx.Json.JsonIgnore]
		private TutorialPhaseTemplate[] _tutorialPhases;
		public string[] tutorialPhases_id = new string[] {};
		
		public OnboardingFlowTemplate() {
		}
		
		public OnboardingFlowTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public TutorialPhaseTemplate[] tutorialPhases {
			get {
				// Rebuilt only when null, so ids changed later by ReadKey key 3 are not seen once
				// the cache exists.
				if(_tutorialPhases == null) {
					_tutorialPhases = GetDb<com.torvinex.pangolin.config.GameConfig>().GetTutorialPhasesList(tutorialPhases_id);
				}
				return _tutorialPhases;
			}
			set {
				tutorialPhases_id = _GetListIds<TutorialPhaseTemplate>(value, (o) => o.id);
				_tutorialPhases = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					conditions = (StatCondition[])_input.ReadObjects(typeof(StatCondition));
					break;
				case 3:
					tutorialPhases_id = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(conditions != null) _output.Write(2, conditions);
			// The ids are always written, even when the array is empty.
			_output.Write(3, tutorialPhases_id);
		}
	}
}
