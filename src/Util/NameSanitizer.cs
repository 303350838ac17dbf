/*
 * Finds bad words in a normalized copy of the name and stars the same positions in the original.
 * Normalize lowercases one character at a time and folds equivalent characters, so length is kept
 * and indices line up. Each configured word is normalized the same way before its matches are
 * searched.
 */
using System.Text;
using com.torvinex.pangolin.config;

namespace Util
{
	/// <summary>
	/// Masks bad words in player names with '*'. Matching ignores case and treats the characters of
	/// each EquivalentCharacters entry as its first character (e.g. "a@4" reads '@' and '4' as 'a').
	/// </summary>
	public class NameSanitizer
	{
		readonly NameConfig config;

		public NameSanitizer(NameConfig config)
		{
			this.config = config;
		}

		public string Sanitize(string name)
		{
			if (string.IsNullOrEmpty(name) || config == null || config.BadWords == null)
			{
				return name;
			}

			string normalized = Normalize(name);
			StringBuilder result = new StringBuilder(name);
			foreach (WordSanitizations badWords in config.BadWords)
			{
				if (badWords == null || badWords.words == null)
				{
					continue;
				}

				foreach (string word in badWords.words)
				{
					if (string.IsNullOrEmpty(word))
					{
						continue;
					}

					string normalizedWord = Normalize(word);
					int index = normalized.IndexOf(normalizedWord, System.StringComparison.Ordinal);
					while (index >= 0)
					{
						for (int i = index; i < index + normalizedWord.Length; i++)
						{
							result[i] = '*';
						}
						// The search resumes past the match, so overlapping occurrences are
						// skipped; e.g. "aa" in "aaa" stars positions 0 and 1 only.
						index = normalized.IndexOf(normalizedWord, index + normalizedWord.Length, System.StringComparison.Ordinal);
					}
				}
			}
			return result.ToString();
		}

		string Normalize(string text)
		{
			StringBuilder normalized = new StringBuilder(text.ToLowerInvariant());
			if (config.EquivalentCharacters != null)
			{
				for (int i = 0; i < normalized.Length; i++)
				{
					foreach (string equivalents in config.EquivalentCharacters)
					{
						// Searching from index 1 skips the entry's first character, so only the
						// others map onto it; the first matching entry wins.
						if (!string.IsNullOrEmpty(equivalents) && equivalents.IndexOf(normalized[i], 1) > 0)
						{
							normalized[i] = char.ToLowerInvariant(equivalents[0]);
							break;
						}
					}
				}
			}
			return normalized.ToString();
		}
	}
}
