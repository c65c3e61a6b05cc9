using UnityEngine;
using UnityEngine.UI;
using System;

namespace Lean.Localization
{
	/// <summary>This component allows you to specify a format string, and some format arguments, that will be written to a UI Text component. This is useful for displaying dynamically updated information, such as scores, etc.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Text))]
	public class LeanLocalizedTextArgs : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this text will be used</summary>
		[Tooltip("If PhraseName couldn't be found, this text will be used")]
		public string FallbackText;

		/// <summary>
		/// Not serialized, so the arguments are lost on reload and must be set again at runtime
		/// through SetArg.
		/// </summary>
		[NonSerialized]
		public object[] Args;

		/// <summary>
		/// Negative indexes are ignored. The array grows to index + 1, so SetArg(x, 3) on a null
		/// array makes four slots with the first three null.
		/// </summary>
		public void SetArg(object arg, int index)
		{
			if (index >= 0)
			{
				var dirty = false;

				if (Args == null)
				{
					Args = new object[index + 1];

					dirty = true;
				}
				else
				{
					if (index >= Args.Length)
					{
						Array.Resize(ref Args, index + 1);

						dirty = true;
					}
				}

				// Reference comparison, so a boxed value equal to the old one still counts as a
				// change and triggers a refresh.
				if (Args[index] != arg)
				{
					Args[index] = arg;

					dirty = true;
				}

				if (dirty == true)
				{
					UpdateLocalization();
				}
			}
		}

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var cachedText = GetComponent<Text>();

			if (translation != null)
			{
				if (Args != null)
				{
					cachedText.text = string.Format(translation.Text, Args);
				}
				else
				{
					cachedText.text = translation.Text;
				}
			}
			else
			{
				if (Args != null)
				{
					// With arguments set, FallbackText is also treated as a format string, so
					// braces in it must match the argument count.
					cachedText.text = string.Format(FallbackText, Args);
				}
				else
				{
					cachedText.text = FallbackText;
				}
			}
		}

		protected virtual void Awake()
		{
			// Only an empty fallback is replaced, so an inspector value wins over the text already
			// in the component.
			if (string.IsNullOrEmpty(FallbackText) == true)
			{
				var cachedText = GetComponent<Text>();

				FallbackText = cachedText.text;
			}
		}
	}
}
