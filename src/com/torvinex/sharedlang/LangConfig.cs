/*
 * Holds the language table and its version strings in the tagged binary format. It finds
 * translations by id through a cache that is built lazily. The cache belongs to one translations
 * array, so replacing the array, whether through ReadKey or by assignment, makes the next lookup
 * rebuild it.
 */
using System;
using System.ComponentModel;
using raksha;

namespace com.torvinex.sharedlang {
	/// <summary>
	/// The language database: every translation of the current language, by id. Key 1 is the
	/// table, 2 the version string, 3 and 4 the client version range it suits.
	/// </summary>
	public class LangConfig : RakshaDatabase {
		/// <summary>
		/// Stays null until the first lookup and is rebuilt whenever translations refers to a
		/// different array.
		/// </summary>
		ArrayByIdCache translationsById;
		public Translation[] translations = new Translation[0];
		[DefaultValue("")]
		public string version = string.Empty;
		[DefaultValue("0.2")]
		public string minimumClientVersion = "0.2";
		[DefaultValue("0.3")]
		public string maximumClientVersion = "0.3";

		public LangConfig() {
		}

		public LangConfig(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Null for a null or unknown id.
		/// </summary>
		public Translation GetTranslationById(string id) {
			object template;
			if (id != null) {
				if (translationsById == null || !translationsById.IsValidFor(translations)) {
					translationsById = new ArrayByIdCache(translations, translations.Length);
					for (int i = 0, l = translations.Length; i < l; i++) {
						Translation item = translations[i];
						// Null elements are skipped; when two elements share an id, the later one
						// wins because the indexer overwrites.
						if (item != null) {
							translationsById[item.id] = item;
						}
					}
				}
				// An unknown id leaves template null, so the cast returns null.
				translationsById.TryGetValue(id, out template);
			} else {
				template = null;
			}
			return template as Translation;
		}

		public override String GetVersion() {
			return version;
		}

		public override void SetVersion(String ver) {
			version = ver;
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch (_key) {
				case 1:
					// ReadObjects creates its array with Array.CreateInstance of Translation, so
					// this cast holds.
					translations = (Translation[]) _input.ReadObjects(typeof(Translation));
					break;
				case 2:
					version = _input.ReadString();
					break;
				case 3:
					minimumClientVersion = _input.ReadString();
					break;
				case 4:
					maximumClientVersion = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if (translations != null) {
				_output.Write(1, (ProtoItem[]) translations);
			}
			if (!string.IsNullOrEmpty(version)) _output.Write(2, version);
			// Written only when different from the initializers, so an absent key reads back as
			// "0.2" or "0.3".
			if (minimumClientVersion != "0.2") _output.Write(3, minimumClientVersion);
			if (maximumClientVersion != "0.3") _output.Write(4, maximumClientVersion);
		}
	}
}
