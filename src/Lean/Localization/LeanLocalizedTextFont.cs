using UnityEngine;
using UnityEngine.UI;
using System;

namespace Lean.Localization
{
	/// <summary>This component allows you to swap a UI Text components font based on the current language.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Text))]
	public class LeanLocalizedTextFont : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this font will be used</summary>
		[Tooltip("If PhraseName couldn't be found, this font will be used")]
		public Font FallbackFont;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var cachedText = GetComponent<Text>();

			if (translation != null)
			{
				// A translation whose Object is not a Font sets the font to null rather than
				// falling back.
				cachedText.font = translation.Object as Font;
			}
			else
			{
				cachedText.font = FallbackFont;
			}
		}

		protected virtual void Awake()
		{
			// Captures the font assigned in the editor before any translation replaces it.
			if (FallbackFont == null)
			{
				var cachedText = GetComponent<Text>();

				FallbackFont = cachedText.font;
			}
		}
	}
}
