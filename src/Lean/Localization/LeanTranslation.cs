using UnityEngine;

namespace Lean.Localization
{
	/// <summary>This class stores the information of a given translation to a given language.</summary>
	[System.Serializable]
	public class LeanTranslation
	{
		/// <summary>The name/key of the language (e.g. "English").</summary>
		public string Language;

		/// <summary>The translation string of the language (e.g. "Hello, World!")</summary>
		public string Text;

		/// <summary>The translation asset of the language (e.g. A Texture for the language)</summary>
		public Object Object;
	}
}
