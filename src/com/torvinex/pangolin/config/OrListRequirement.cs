/*
 * Holds a list of requirement ids and resolves them to Requirement objects from the GameConfig
 * database. The base fields are written first, then this class's id array is nested under key 4,
 * where ReadKey reads it back as key 1.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class OrListRequirement : Requirement {
		private bool _rwself;
		[JsonFx.Json.JsonIgnore]
		private Requirement[] _requirements;
		public string[] requirements_id = new string[] {};
		
		public OrListRequirement() {
		}
		
		public OrListRequirement(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public Requirement[] requirements {
			get {
				// The lookup runs only while the cache is null, so later edits to requirements_id
				// alone leave an already resolved array in place.
				if(_requirements == null) {
					_requirements = GetDb<com.torvinex.pangolin.config.GameConfig>().GetRequirementDatabaseList(requirements_id);
				}
				return _requirements;
			}
			set {
				// Keeps ids and objects in step, with the ids taken from each object's id.
				requirements_id = _GetListIds<Requirement>(value, (o) => o.id);
				_requirements = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						requirements_id = _input.ReadStrings();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 4) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				_output.Write(1, requirements_id);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(4, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
