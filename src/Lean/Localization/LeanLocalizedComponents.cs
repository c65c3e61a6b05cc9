using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Lean.Localization
{
	/// <summary>This component allows you to update a slider's localization argument when its value changes.
	/// The localization argument can then be inserted into a localized string using special syntax: {0}</summary>
	public class LeanSliderToArg : MonoBehaviour
	{
		/// <summary>The slider we're getting values from.</summary>
		[Tooltip("The slider we're getting values from")]
		public Slider Slider;
		
		/// <summary>The LeanLocalizedTextArgs we will send arguments to.</summary>
		[Tooltip("The LeanLocalizedTextArgs we will send arguments to")]
		public LeanLocalizedTextArgs LocalizedTextArgs;

		/// <summary>Call this from your slider event.</summary>
		public void OnValueChanged(float value)
		{
			if (LocalizedTextArgs != null)
			{
				// Index 0 fills the {0} placeholder in the localized phrase.
				LocalizedTextArgs.SetArg(value, 0);
			}
		}

		protected virtual void Awake()
		{
			// Pushes the starting slider value so the text is correct before any change event.
			if (Slider != null && LocalizedTextArgs != null)
			{
				LocalizedTextArgs.SetArg(Slider.value, 0);
			}
		}
	}
}

namespace Lean.Localization
{
	using UnityEngine.Events;

	/// <summary>This stores information about a language</summary>
	[Serializable]
	public class LeanCulture
	{
		/// <summary>This is the language tag used in phrases.</summary>
		public string Language;

		/// <summary>This is the full culture tag used when localizing strings.</summary>
		public string Alias;
	}
}

namespace Lean.Localization
{
	/// <summary>This attribute tells the inspector this field must be a culture name.</summary>
	public class LeanLanguageNameAttribute : PropertyAttribute
	{
	}
}

namespace Lean.Localization
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>This component allows you to make AudioSource auto update when a new language is chosen.
	/// NOTE: You can easily localize hundreds of audio sources with the <b>LeanLocalizedAll</b> component instead.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(AudioSource))]
	public class LeanLocalizedAudioSource : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this clip will be used.</summary>
		[Tooltip("If PhraseName couldn't be found, this clip will be used")]
		public AudioClip FallbackAudioClip;

		/// <summary>
		/// A translation whose Object is not an AudioClip leaves the clip null; the fallback is
		/// used only when there is no translation.
		/// </summary>
		public override void UpdateTranslation(LeanTranslation translation)
		{
			var audioSource = GetComponent<AudioSource>();

			if (translation != null)
			{
				audioSource.clip = translation.Object as AudioClip;
			}
			else
			{
				audioSource.clip = FallbackAudioClip;
			}
		}

		protected virtual void Awake()
		{
			// Awake runs before OnEnable, so the clip set in the inspector is captured before the
			// first update replaces it.
			if (FallbackAudioClip == null)
			{
				var audioSource = GetComponent<AudioSource>();

				FallbackAudioClip = audioSource.clip;
			}
		}
	}
}

namespace Lean.Localization
{
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.Serialization;

	/// <summary>This is the base class for all localized behaviours.</summary>
	public abstract class LeanLocalizedBehaviour : MonoBehaviour
	{
		/// <summary>The name of the phrase we want to use for this localized component.</summary>
		public string PhraseName { set { if (value != phraseName) { phraseName = value; UpdateLocalization(); } } get { return phraseName; } } [Tooltip("The name of the phrase we want to use for this localized component")] [LeanPhraseName] [SerializeField] [FormerlySerializedAs("PhraseName")] private string phraseName;

		/// <summary>
		/// Called with null when the phrase has no translation, and each subclass then applies its
		/// fallback.
		/// </summary>
		public abstract void UpdateTranslation(LeanTranslation translation);
		
		public void UpdateLocalization()
		{
			UpdateTranslation(LeanLocalization.GetTranslation(phraseName));
		}

		protected virtual void OnEnable()
		{
			// Subscribe before the first refresh so later language changes are not missed.
			LeanLocalization.OnLocalizationChanged += UpdateLocalization;

			UpdateLocalization();
		}

		protected virtual void OnDisable()
		{
			// Unsubscribing keeps disabled or destroyed components off the static event.
			LeanLocalization.OnLocalizationChanged -= UpdateLocalization;
		}
	}
}

namespace Lean.Localization
{
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;
	using UnityEngine.Serialization;

	/// <summary>This component allows you to make Image auto update when a new language is chosen.
	/// NOTE: You can easily localize hundreds of images with the <b>LeanLocalizedAll</b> component instead.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Image))]
	public class LeanLocalizedImage : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this sprite will be used.</summary>
		[Tooltip("If PhraseName couldn't be found, this sprite will be used")]
		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var image = GetComponent<Image>();

			if (translation != null)
			{
				// An Object that is not a Sprite clears the image.
				image.sprite = translation.Object as Sprite;
			}
			else
			{
				image.sprite = FallbackSprite;
			}
		}

		protected virtual void Awake()
		{
			// The sprite set in the inspector becomes the fallback unless one was given; this runs
			// before the first refresh in OnEnable.
			if (FallbackSprite == null)
			{
				var image = GetComponent<Image>();

				FallbackSprite = image.sprite;
			}
		}
	}
}

namespace Lean.Localization
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>This component allows you to make SpriteRenderer auto update when a new language is chosen.
	/// NOTE: You can easily localize hundreds of sprites with the <b>LeanLocalizedAll</b> component instead.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(SpriteRenderer))]
	public class LeanLocalizedSpriteRenderer : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this sprite will be used.</summary>
		[Tooltip("If PhraseName couldn't be found, this sprite will be used")]
		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();

			if (translation != null)
			{
				spriteRenderer.sprite = translation.Object as Sprite;
			}
			else
			{
				spriteRenderer.sprite = FallbackSprite;
			}
		}

		protected virtual void Awake()
		{
			// The sprite set in the inspector becomes the fallback, captured before OnEnable's
			// first refresh.
			if (FallbackSprite == null)
			{
				var spriteRenderer = GetComponent<SpriteRenderer>();

				FallbackSprite = spriteRenderer.sprite;
			}
		}
	}
}

namespace Lean.Localization
{
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	/// <summary>This component allows you to make Text auto update when a new language is chosen.
	/// You can also insert a localization argument into the localized phrase with certain syntax {0}.
	/// The localization argument can then be set with <b>SetArg</b> from the LeanLocalizedTextArgs component.
	/// NOTE: You can easily localize hundreds of texts with the <b>LeanLocalizedAll</b> component instead.</summary>
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Text))]
	public class LeanLocalizedText : LeanLocalizedBehaviour
	{
		/// <summary>If PhraseName couldn't be found, this text will be used.</summary>
		[Tooltip("If PhraseName couldn't be found, this text will be used")]
		public string FallbackText;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var text = GetComponent<Text>();

			if (translation != null)
			{
				text.text = translation.Text;
			}
			else
			{
				text.text = FallbackText;
			}
		}

		protected virtual void Awake()
		{
			// Null and empty both count as unset, so the Text's current content becomes the
			// fallback.
			if (string.IsNullOrEmpty(FallbackText) == true)
			{
				var text = GetComponent<Text>();

				FallbackText = text.text;
			}
		}
	}
}
