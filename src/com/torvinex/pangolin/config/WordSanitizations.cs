/*
 * Holds a list of words stored at key 1 as a string array. Write emits the list whenever it is not
 * null, so an empty list is still written.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WordSanitizations : RakshaItem {
		public string[] words = new string[] {};
		
		public WordSanitizations() {
		}
		
		public WordSanitizations(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					words = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(words != null) _output.Write(1, words);
		}
	}
}
