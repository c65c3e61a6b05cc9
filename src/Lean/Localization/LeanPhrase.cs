using UnityEngine;
using System.Collections.Generic;

namespace Lean.Localization
{
	/// <summary>This class stores the information of a given phrase.</summary>
	[System.Serializable]
	public class LeanPhrase
	{
		/// <summary>The name/key of this phrase.</summary>
		public string Name;

		/// <summary>The translations within this phrase.</summary>
		public List<LeanTranslation> Translations = new List<LeanTranslation>();

		/// <summary>This method tries to find the translation data associated with the specified language.
		/// Returns null if no translation is found.</summary>
		public LeanTranslation FindTranslation(string language)
		{
			// Returns the first match only, so duplicate language entries after it are never used.
			return Translations.Find(t => t.Language == language);
		}

		/// <summary>
		/// Returns the existing translation when one exists, so repeated calls never add
		/// duplicates.
		/// </summary>
		public LeanTranslation AddTranslation(string language)
		{
			var translation = FindTranslation(language);

			if (translation == null)
			{
				translation = new LeanTranslation();

				translation.Language = language;

				Translations.Add(translation);
			}

			return translation;
		}
	}
}
