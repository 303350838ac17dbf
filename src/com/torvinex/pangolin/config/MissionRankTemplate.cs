/*
 * Pairs an id with a starCount and a Resource reward list under keys 1 to 3. id is always written,
 * starCount only when non-zero, and Rewards whenever it is not null.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class MissionRankTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(0)]
		public int starCount = 0;
		public Resource[] Rewards = new Resource[] {};
		
		public MissionRankTemplate() {
		}
		
		public MissionRankTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// A starCount of 0 is never written, so a missing key 2 reads back as 0.
					starCount = _input.ReadInt();
					break;
				case 3:
					Rewards = (Resource[])_input.ReadObjects(typeof(Resource));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(starCount != 0) _output.Write(2, starCount);
			if(Rewards != null) _output.Write(3, Rewards);
		}
	}
}
