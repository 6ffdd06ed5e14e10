using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// Holds the interface language and the view whose texts are loaded, and loads those texts
    /// from the language file in Resources/JSON.
    /// </summary>
    public class LanguageManager : MonoBehaviour
    {
        private static LanguageManager languageManager;

        /// <summary>
        /// Found on first use, like the other singletons of the scene.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if (languageManager == null)
                {
                    languageManager = FindObjectOfType<LanguageManager>();
                }
                return languageManager;
            }
        }

        [SerializeField]
        private Enums.LanguageName currentLanguageName = Enums.LanguageName.EN;

        private Enums.ViewsNames currentView;

        private Language currentLanguage;

        public Enums.LanguageName CurrentLanguageName
        {
            get
            {
                return currentLanguageName;
            }
            set
            {
                currentLanguageName = value;
            }
        }

        public Enums.ViewsNames CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                currentView = value;
            }
        }

        /// <summary>
        /// The texts of CurrentView in CurrentLanguageName, as of the last LoadLanguage.
        /// </summary>
        public Language CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }
        }

        /// <summary>
        /// Reads the whole language file; Language keeps only the current language and view.
        /// </summary>
        public void LoadLanguage()
        {
            TextAsset languageFile = Resources.Load("JSON/Languages") as TextAsset;

            currentLanguage = new Language(languageFile.text, currentLanguageName, currentView);
        }
    }
}
