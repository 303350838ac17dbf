namespace raksha {
	/// <summary>
	/// The library's string key/value pair item. GameConfigHandler only constructs it to keep the
	/// type referenced; no first-commit file reads or writes its fields.
	/// </summary>
	public class StringKeyStringValuePair : RakshaItem {
		public StringKeyStringValuePair() {
		}

		public StringKeyStringValuePair(RakshaRoot root) : base(root) {
		}
	}
}
