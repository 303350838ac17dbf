/*
 * One player level's data (level number, XP needed, a fuel-refresh flag and reward resources)
 * stored as keys 1 to 5, with id always written and other defaults omitted.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PlayerLevelTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(0)]
		public int Level = 0;
		[DefaultValue(0)]
		public int XpRequired = 0;
		[DefaultValue(false)]
		public bool RefreshFuel = false;
		/// <summary>
		/// Starts empty rather than null.
		/// </summary>
		public Resource[] Rewards = new Resource[] {};
		
		public PlayerLevelTemplate() {
		}
		
		public PlayerLevelTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Level = _input.ReadInt();
					break;
				case 3:
					XpRequired = _input.ReadInt();
					break;
				case 4:
					RefreshFuel = _input.ReadBool();
					break;
				case 5:
					// The array read replaces Rewards whole; a null array is not written, while an
					// empty one is still passed to the writer.
					Rewards = (Resource[])_input.ReadObjects(typeof(Resource));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(Level != 0) _output.Write(2, Level);
			if(XpRequired != 0) _output.Write(3, XpRequired);
			if(RefreshFuel != false) _output.Write(4, RefreshFuel);
			if(Rewards != null) _output.Write(5, Rewards);
		}
	}
}
