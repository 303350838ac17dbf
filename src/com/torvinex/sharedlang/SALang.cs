using raksha;

namespace com.torvinex.sharedlang {
	/// <summary>
	/// The shared code's entry to translations: the translator in use and the language config held
	/// by the default root.
	/// </summary>
	public static class SALang {
		public static ITranslator Translator;

		/// <summary>
		/// Whether the language config in the default root has a translation with this id.
		/// </summary>
		public static bool HasTran(string id) {
			LangConfig config = RakshaItem.DefaultRoot.GetDb<LangConfig>();
			return config != null && config.GetTranslationById(id) != null;
		}
	}
}
