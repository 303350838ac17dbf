/*
 * A named feature switch with an enabled flag and an optional Requirement, stored by id. The
 * requirement property fetches the Requirement with GetRequirementDatabaseById when
 * _IsPropertyDirty reports the cache stale. Setting it rewrites requirement_id. Keys 1 to 3 are
 * read, and all but id are written only when not at their defaults.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class FeatureFlag : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(false)]
		public bool enabled = false;
		[JsonFx.Json.JsonIgnore]
		private Requirement _requirement;
		[DefaultValue("")]
		public string requirement_id = string.Empty;
		
		public FeatureFlag() {
		}
		
		public FeatureFlag(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public Requirement requirement {
			get {
				if (_IsPropertyDirty(_requirement, requirement_id)) {
					_requirement = GetDb<com.torvinex.pangolin.config.GameConfig>().GetRequirementDatabaseById(requirement_id);
				}
				return _requirement;
			}
			set {
				// A null requirement empties requirement_id, so Write drops key 3.
				requirement_id = value == null ? string.Empty : value.id;
				_requirement = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					enabled = _input.ReadBool();
					break;
				case 3:
					requirement_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(enabled != false) _output.Write(2, enabled);
			if(!string.IsNullOrEmpty(requirement_id)) _output.Write(3, requirement_id);
		}
	}
}
