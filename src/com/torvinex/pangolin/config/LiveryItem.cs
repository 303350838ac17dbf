/*
 * A livery entry made of mask and icon strings under keys 1 and 2; empty strings are not written.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LiveryItem : RakshaItem {
		[DefaultValue("")]
		public string mask = string.Empty;
		[DefaultValue("")]
		public string icon = string.Empty;
		
		public LiveryItem() {
		}
		
		public LiveryItem(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// If key 1 or 2 is absent, that field keeps its empty-string initialiser.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					mask = _input.ReadString();
					break;
				case 2:
					icon = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(mask)) _output.Write(1, mask);
			if(!string.IsNullOrEmpty(icon)) _output.Write(2, icon);
		}
	}
}
