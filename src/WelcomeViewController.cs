/*
 * Drives the first screen, where language buttons highlight themselves, switch the current
 * language and retranslate the welcome texts, and the next button closes the view and opens the
 * inside/outside scene. OpenWelcomeScene must run before any retranslation, because it stores the
 * title object whose child Text components receive the view titles.
 */
using System;
using Dalnolor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Enums;


namespace Dalnolor
{
    /// <summary>
    /// Welcome View Scene
    /// </summary>
    public class WelcomeViewController : MonoBehaviour
    {
        public Text startButtonText;
        public Text description;
        public List<Button> languageButtons;
        public Button nextButtonWE;

        /// <summary>
        /// Written only by ChangeDefaultLanguage when a country code matches an enum name; nothing
        /// in this class reads it.
        /// </summary>
        [SerializeField]
        private LanguageName defaultLanguageName;

       
        /// <summary>
        /// Found in OpenWelcomeScene; ChangeLanguageWelcomeView reads its child texts, so it stays
        /// null until that method has run.
        /// </summary>
        private GameObject TitleGameObj;

        /// <summary>
        /// Each language button's handler highlights it, which also sets LanguageManager's current
        /// language, and only then reloads the texts, so the reload picks up the new language. The
        /// foreach variable is captured per iteration, so each lambda keeps its own button.
        /// </summary>
        private void Start()
        {
            ListenerButtonWelcome();
            foreach (Button languageButton in languageButtons)
            {
                //Event click text
                // Clearing first keeps a second Start or re-enable from stacking duplicate
                // handlers on the same button.
                languageButton.onClick.RemoveAllListeners();
                languageButton.onClick.AddListener(() =>
                {
                    ChangeBackgroundClickLanguageButtons(languageButton);
                    ChangeLanguageWelcomeView();
                });
            }
        }
        /// <summary>
        /// Deschide scena welcome scene
        /// </summary>
        public void OpenWelcomeScene()
        {
            gameObject.SetActive(true);
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToLeft(Enums.ViewsNames.WelcomeView);
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.WelcomeView;
            //FindTitleGameObject
            TitleGameObj = FindObjectOfType<TitleSceneViewController>().gameObject;

            ChangeLanguageWelcomeView();
            //Set current arientation to horizontal by default
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        /// <summary>
        /// Highlight the clicked language button and set its language as the current one
        /// </summary>
        private void ChangeBackgroundClickLanguageButtons(Button curentButton)
        {
            // Every button is first dimmed to a transparent image and gray text, then the clicked
            // one is made opaque with white text, so one button at a time appears selected.
            foreach (Button languageButton in languageButtons)
            {
                languageButton.GetComponentInChildren<Image>().color = new Color(255, 255, 255, 0);
                languageButton.GetComponentInChildren<Text>().color = Color.gray;
            }
            curentButton.GetComponentInChildren<Image>().color = new Color(255, 255, 255, 255);
            curentButton.GetComponentInChildren<Text>().color = Color.white;
            ChangeCurrentLanguage(curentButton);
           
        }

        /// <summary>
        /// Close Welcome Scene
        /// </summary>
        public void CloseScene()
        {
            gameObject.SetActive(false);      
        }

        /// <summary>
        /// Scimba language default
        /// </summary>
        public void ChangeDefaultLanguage(string countryCode)
        {
            // Compares each LanguageName's name with countryCode exactly, case included; "FR"
            // matches LanguageName.FR, while "fr" or an unknown code matches nothing and changes
            // nothing. On a match the button at the index equal to the enum's numeric value is
            // highlighted, so languageButtons must be ordered like the enum.
            for(int i =0; i < Enum.GetValues(typeof(LanguageName)).Length; i++)
            {
                LanguageName languageName = (LanguageName)Enum.GetValues(typeof(LanguageName)).GetValue(i);
                if(countryCode == languageName.ToString())
                {
                    defaultLanguageName = languageName;
                    ChangeBackgroundClickLanguageButtons(languageButtons[(int)languageName]);
                    ChangeLanguageWelcomeView();
                    break;
                }
            }
        }

        /// <summary>
        /// Change language on click
        /// </summary>
        public void ChangeCurrentLanguage(Button languageButton)
        {
            // Maps the button's GameObject name to a language; a name outside these six leaves the
            // current language unchanged even though the button is still highlighted.
            switch (languageButton.name)
            {
                case "ROButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.RO;
                    break;
                case "ENButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.EN;
                    break;
                case "FRButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.FR;
                    break;
                case "DEButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.DE;
                    break;
                case "ESButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.ES;
                    break;
                case "NLButton":
                    LanguageManager.Instance.CurrentLanguageName = LanguageName.NL;
                    break;
            }
        }

        /// <summary>
        /// Listener button welcome
        /// </summary>
        private void ListenerButtonWelcome()
        {
            // Texts are reloaded before the view switch; this handler is added only from Start, so
            // reopening the view does not stack copies.
            nextButtonWE.onClick.AddListener(() =>
            {
                CloseScene();
                ChangeLanguageWelcomeView();
                GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
            });

        }
        /// <summary>
        ///Change language to view
        /// </summary>
        private void ChangeLanguageWelcomeView()
        {
            // The view is set before LoadLanguage and the dictionary is read only after the load,
            // so lookups use the welcome view's language data.
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.WelcomeView;
            LanguageManager.Instance.LoadLanguage();

            // GetComponentsInChildren returns texts in hierarchy order, so slots 0 to 7 map to the
            // title panel's children by position. Those slots are read without a length check, so
            // the panel must hold at least eight texts; slot 8 is written only when a ninth
            // exists.
            var texts = TitleGameObj.GetComponentsInChildren<Text>();

            string textFromList;
            // A missing key leaves that text as it was.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("startButton", out textFromList))
            {
                startButtonText.text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description", out textFromList))
            {
                description.text = textFromList;
            }

            //Title
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleWelcomeView", out textFromList))
            {
                texts[0].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleInsideOutsideView", out textFromList))
            {
                texts[1].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleFamilyModelsView", out textFromList))
            {
                texts[2].text = textFromList;
            }    
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleSpecificationViewExteriorStair", out textFromList))
            {
                texts[3].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleSpecificationView", out textFromList))
            {
                texts[4].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titleTopPanelStairModelsView", out textFromList))
            {
                texts[5].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titlePanelStairDetailsView", out textFromList))
            {
                texts[6].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titlePanelPriceView", out textFromList))
            {
                texts[7].text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("titlePanelRoomView", out textFromList))
            {
                if (texts.Length > 8)
                {
                    texts[8].text = textFromList;
                }
            }
            else
            {
                print("Key not found");
            }
        }
    }
}
