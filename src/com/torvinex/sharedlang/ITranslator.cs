using System.Collections.Generic;

namespace com.torvinex.sharedlang {
	/// <summary>
	/// What answers text lookups for the shared code (SALang.Translator).
	/// </summary>
	public interface ITranslator {
		string Tran(string id, Dictionary<string, string> replacements, string fallback);

		IEnumerable<string> GetKeys();

		bool HasTran(string id);
	}
}
