// Stand-in for the Lean Localization kit's manager: phrases, the current language and the change event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalization : MonoBehaviour
    {
        /// <summary>The first enabled manager.</summary>
        public static LeanLocalization instance;

        /// <summary>Raised when the language changes; every enabled localized component listens.</summary>
        public static event Action OnLocalizationChanged;

        public string CurrentLanguage;
        public List<LeanPhrase> Phrases;

        public void SetCurrentLanguage(string newLanguage)
        {
            CurrentLanguage = newLanguage;
            Changed();
        }

        /// <summary>The named phrase's translation in the current language, or null.</summary>
        public static LeanTranslation GetTranslation(string phraseName)
        {
            if (instance == null || instance.Phrases == null)
                return null;
            LeanPhrase phrase = instance.Phrases.Find(p => p != null && p.Name == phraseName);
            return phrase == null ? null : phrase.FindTranslation(instance.CurrentLanguage);
        }

        void OnEnable()
        {
            if (instance == null)
            {
                instance = this;
                // Components enabled before the manager get their translations now.
                Changed();
            }
        }

        void OnDisable()
        {
            if (instance == this)
                instance = null;
        }

        static void Changed()
        {
            if (OnLocalizationChanged != null)
                OnLocalizationChanged();
        }
    }
}
