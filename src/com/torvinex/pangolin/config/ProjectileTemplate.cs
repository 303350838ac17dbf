/*
 * A projectile's speed and world size under an id, with zero floats left out on write so they keep
 * their initial 0f on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class ProjectileTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(0f)]
		public float speed = 0f;
		[DefaultValue(0f)]
		public float worldSize = 0f;
		
		public ProjectileTemplate() {
		}
		
		public ProjectileTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					speed = _input.ReadFloat();
					break;
				case 3:
					worldSize = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// The comparison with 0f is exact, so even a tiny nonzero speed is written.
			if(speed != 0f) _output.Write(2, speed);
			if(worldSize != 0f) _output.Write(3, worldSize);
		}
	}
}
