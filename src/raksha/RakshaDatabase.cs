namespace raksha {
	/// <summary>
	/// A versioned top-level item held by a RakshaRoot (the game config, the language config).
	/// </summary>
	public abstract class RakshaDatabase : RakshaItem {
		public RakshaDatabase() {
		}

		public RakshaDatabase(RakshaRoot root) : base(root) {
		}

		public abstract string GetVersion();

		public abstract void SetVersion(string ver);
	}
}
