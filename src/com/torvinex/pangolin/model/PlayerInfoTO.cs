/*
 * Holds a player's shown identity: name, sanitised name, profile image and level. ReadKey reads
 * them by key, and Write writes each one when it is not empty or zero.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class PlayerInfoTO : RakshaItem {
		[DefaultValue("")]
		public string Name = string.Empty;
		/// <summary>
		/// LeaderboardUtil.GetName shows this name when it is not empty and falls back to Name
		/// otherwise.
		/// </summary>
		[DefaultValue("")]
		public string SanitisedName = string.Empty;
		[DefaultValue("")]
		public string ProfileImage = string.Empty;
		[DefaultValue(0)]
		public int Level = 0;
		
		public PlayerInfoTO() {
		}
		
		public PlayerInfoTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Name = _input.ReadString();
					break;
				case 2:
					SanitisedName = _input.ReadString();
					break;
				case 3:
					ProfileImage = _input.ReadString();
					break;
				// Level is read with ReadInt and written as an int; a level of 0 is not written.
				case 4:
					Level = _input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(Name)) _output.Write(1, Name);
			if(!string.IsNullOrEmpty(SanitisedName)) _output.Write(2, SanitisedName);
			if(!string.IsNullOrEmpty(ProfileImage)) _output.Write(3, ProfileImage);
			if(Level != 0) _output.Write(4, Level);
		}
	}
}
