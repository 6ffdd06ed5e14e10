/*
 * Loads the stair attribute JSON for the current language from Resources and writes its contents
 * to the log. The resource name is "JSON/StairAtributes" followed by the language enum name, and a
 * missing or empty file stops the load early. The two dictionaries start empty and are not filled
 * by the methods shown.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    public class StairAtributes : MonoBehaviour
    {
        public Language currentLanguage;
        private Enums.ViewsNames currentView;
        private Enums.LanguageName currentLanguageName;
        private static StairAtributes instance;
        public Dictionary<string, string> key_translate_value = new Dictionary<string, string>();
        public Dictionary<string, Dictionary<string, string>> selectedStairAtributesLanguageDictionary = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Lazy accessor: creates the instance the first time it is read and returns the same one
        /// afterwards.
        /// </summary>
        public static StairAtributes InstanceStairAtributes
        {
            get
            {
                if (instance == null)
                {
                    instance = new StairAtributes();
                }
                return instance;
            }
        }

        /// <summary>
        /// Every branch builds the same path; for EN it loads "JSON/StairAtributesEN" as a
        /// TextAsset.
        /// </summary>
        public void LoadLanguageAtributes()
        {
            TextAsset jsonFile = new TextAsset();

            this.currentLanguageName = LanguageManager.Instance.CurrentLanguageName;

            switch (this.currentLanguageName)
            {
                case Enums.LanguageName.FR:

                    jsonFile = Resources.Load("JSON/StairAtributes" + this.currentLanguageName) as TextAsset;

                    break;

                case Enums.LanguageName.RO:
                    jsonFile = Resources.Load("JSON/StairAtributes" + this.currentLanguageName) as TextAsset;
                    break;

                case Enums.LanguageName.EN:
                    jsonFile = Resources.Load("JSON/StairAtributes" + this.currentLanguageName) as TextAsset;
                    break;

                default:
                    jsonFile = Resources.Load("JSON/StairAtributes" + this.currentLanguageName) as TextAsset;
                    break;
            }
            // A missing resource makes the cast yield null, and an empty file has no content to
            // parse; both log and return.
            if (jsonFile == null || string.IsNullOrEmpty(jsonFile.ToString()))
            {
                print("resouurces empty");
                return;
            }
            var N = JSON.Parse(jsonFile.text);
            print(N);
            // Walks the top-level entries by index and logs the "Nume Scara" field of each.
            for (int i = 0; i < N.Count; i++)
            {
                print(N[i]["Nume Scara"]);
            }
        }
        public void SetValueStairAtributes(string json)
        {
        }
    }
}
