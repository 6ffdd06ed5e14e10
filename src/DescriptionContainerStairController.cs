using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    /// <summary>
    /// The description of the chosen stair: its attributes in the current language, one panel an
    /// attribute, shown by the Info button in the details view's description panel.
    /// </summary>
    public class DescriptionContainerStairController : MonoBehaviour
    {
        private static DescriptionContainerStairController descriptionContainer;

        /// <summary>
        /// Kept from Awake, since this object lies in the description panel, which is hidden until
        /// Info is pressed, and FindObjectOfType skips hidden objects.
        /// </summary>
        public static DescriptionContainerStairController Instance
        {
            get
            {
                if (descriptionContainer == null)
                {
                    descriptionContainer = FindObjectOfType<DescriptionContainerStairController>();
                }
                return descriptionContainer;
            }
        }

        public GameObject descriptionPanelPrefab;
        public Transform contentPanels;
        public Text titleInfoText;
        public Text descriptionInfoText;

        /// <summary>
        /// The attribute keys of the final stair in their order; key 0 is the model's name.
        /// </summary>
        public List<string> keysForDetails = new List<string>();
        public Dictionary<string, string> keysForDetailsAtributes = new Dictionary<string, string>();

        private readonly List<GameObject> descriptionPanels = new List<GameObject>();

        private void Awake()
        {
            descriptionContainer = this;
        }

        /// <summary>
        /// Reads the final stair's entry of StairAtributes in the current language, the entry whose
        /// "Nume Scara" is the model, and makes a panel for each of its attributes after the name
        /// that has a value.
        /// </summary>
        public void ShowDescriptioinAndLoadContent()
        {
            this.DestroyAllGameObjPanels();
            this.ChangeLanguageDescription();

            keysForDetails = new List<string>();
            keysForDetailsAtributes = new Dictionary<string, string>();

            TextAsset jsonFile = Resources.Load("JSON/StairAtributes" + LanguageManager.Instance.CurrentLanguageName) as TextAsset;
            if (jsonFile == null || string.IsNullOrEmpty(jsonFile.text))
            {
                print("resouurces empty");
                return;
            }

            JSONNode stairs = JSON.Parse(jsonFile.text);
            for (int i = 0; i < stairs.Count; i++)
            {
                if ((string)stairs[i]["Nume Scara"] != FilterHandler.Instance.finalStair.Model)
                {
                    continue;
                }

                foreach (string key in stairs[i].Keys)
                {
                    string value = stairs[i][key];
                    keysForDetails.Add(key);
                    keysForDetailsAtributes[key] = value;

                    if (keysForDetails.Count > 1 && !string.IsNullOrEmpty(value))
                    {
                        GameObject panel = Instantiate(descriptionPanelPrefab, contentPanels);
                        panel.GetComponent<Text>().text = key + ": " + value;
                        descriptionPanels.Add(panel);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// The Info button: the description panel shows over the stair, which holds still under it.
        /// </summary>
        public void ShowDescription()
        {
            GUIManagerViewController.StairsDetailsViewController.DescriptionPanelCustomize.SetActive(true);
            FreeLookCam.Instance.IsCameraMovingRotate = false;
            FreeLookCam.Instance.RotateObject = false;
        }

        public void DestroyAllGameObjPanels()
        {
            foreach (GameObject panel in descriptionPanels)
            {
                Destroy(panel);
            }
            descriptionPanels.Clear();
        }

        private void ChangeLanguageDescription()
        {
            string currentValueFromDic;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleinfo", out currentValueFromDic))
            {
                this.titleInfoText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("descriptioninfo", out currentValueFromDic))
            {
                this.descriptionInfoText.text = currentValueFromDic;
            }
        }
    }
}
