/*
 * Drives the screen where the user picks one of five stair families. Each time the screen is
 * shown, the tiles are destroyed and rebuilt from the tempImg sprites with localized titles, and
 * all scales are reset to normal. A tile press reaches OnClickEvents, which records the index,
 * sets the shared FilterHandler family, enlarges that tile and swaps the description, background
 * and notify panel sprites to match. The next button moves on to the specifications view only once
 * a family has been chosen, and the back button returns to the inside/outside scene. Index 5 of
 * the background and notify sprite arrays serves as the neutral image while nothing is selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class FamilyModelsViewController : MonoBehaviour
    {
        public Button nextButton;
        public Button backButton;
        public GameObject contentView;
        public GameObject imageContainerPrefab;
        public Sprite[] tempImg;
        public Image background;

        public Sprite[] backgroundImages;
        public Text titleText;
        public Text descriptionText;

        public Text nextButtonText;
        public Text backButtonText;

        /// <summary>
        /// One tile per family, in the same order as typesFamily; it is null while unloaded, and
        /// UnloadContent uses that null as its already-empty check.
        /// </summary>
        private GameObject[] familyGameObject;

        bool isContentLoaded;
        ImageContainerController imageFamilyController;
        private int stairsNumberOfEachFamily;

        /// <summary>
        /// -1 means no family is chosen. CheckViewValidity blocks the next view while it stays -1,
        /// and UnloadContent puts it back to -1.
        /// </summary>
        private int  familyIndexSelected = -1;

        SpecificationsViewController specificationsViewController;

        public Sprite[] notifyBackgroundFamilySelected; 
        public GameObject notifyModalPanel;
        private GameObject childNotifyModalPanel;

        public int FamilyIndexSelected
        {
            get { return familyIndexSelected; }
        }

        /// <summary>
        /// Builds a tile for each of the five families from images, which must hold at least five
        /// sprites because images[a] is read for every index. Each tile's idFamily is its array
        /// index, so a later click sends back the same index used here.
        /// </summary>
        public void LoadContent(List<Sprite> images)
        {
            // Index 5 is the neutral background shown before any family is picked; OnClickEvents
            // replaces it with the sprite matching the choice.
            background.sprite = backgroundImages[5];
            List<Enums.FamilyType> typesFamily = new List<Enums.FamilyType>() { Enums.FamilyType.MODERN,
                                                                              Enums.FamilyType.CLASSIC,
                                                                              Enums.FamilyType.SPACESAVER,
                                                                              Enums.FamilyType.SPIRAL,
                                                                              Enums.FamilyType.LOFTLADDERS };

            familyGameObject = new GameObject[typesFamily.Count];
            if (familyGameObject.Length == 0)
            {
                return;
            }
            for (int a = 0; a < familyGameObject.Length; a++)
            {
                familyGameObject[a] = Instantiate(imageContainerPrefab);
                familyGameObject[a].SetActive(true);
                familyGameObject[a].name = "Image_" + images[a].name + "_" + a;
                imageFamilyController = familyGameObject[a].GetComponent<ImageContainerController>();
                imageFamilyController.imageView.sprite = images[a];

                   string tempName;
                // The enum name is the lookup key; if it is missing, TryGetValue leaves tempName
                // null and that null is assigned to the title.
                LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue(typesFamily[a].ToString(), out tempName);
                imageFamilyController.title.text = tempName;

                imageFamilyController.idFamily = a;
                // Passing false keeps the prefab's local position, rotation and scale instead of
                // preserving its world transform under the new parent.
                familyGameObject[a].transform.SetParent(contentView.transform, false);
            }

            isContentLoaded = true;
        }

        public void HideScene()
        {
            gameObject.SetActive(false);
            NotificationCenter.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Destroys every tile and clears the selection, so a reshow starts with nothing picked and
        /// the notify panel back on its neutral sprite.
        /// </summary>
        public void UnloadContent()
        {
            if (familyGameObject == null)
            {
                return;
            }

             for (int a = 0; a < familyGameObject.Length; a++)
            {
                Destroy(familyGameObject[a]); 
            }  
            familyIndexSelected = -1;          
            isContentLoaded = false;
            familyGameObject = null;
            ResetToInitialBackgroundNotifyWarnning(); 
        }

        public void ResetToInitialBackgroundNotifyWarnning()
        {
            // Child 1 of the notify panel holds the first Image whose sprite follows the
            // selection; index 5 is the neutral one.
            childNotifyModalPanel = notifyModalPanel.transform.GetChild(1).gameObject;
            childNotifyModalPanel.GetComponentInChildren<Image>().sprite =  notifyBackgroundFamilySelected[5];
        }

        /// <summary>
        /// Called through a tile's SendMessage with its idFamily. All tiles are shrunk back first,
        /// so only one tile is enlarged to 1.25 at a time.
        /// </summary>
        public void OnClickEvents(int indexOfClick)
        {
            for (int a = 0; a < familyGameObject.Length; a++)
            {
                familyGameObject[a].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            familyIndexSelected = indexOfClick;
            // The cast turns the tile index straight into a FamilyType value, so the order of
            // typesFamily and the enum's numbering have to agree for the filter to get the family
            // that was shown.
            FilterHandler.Instance.CurrentSelectedFamily = (Enums.FamilyType)indexOfClick;

            familyGameObject[indexOfClick].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);

            ChangeDescriptionText(indexOfClick);

            // backgroundImages and notifyBackgroundFamilySelected are indexed by family, with
            // index 5 kept for the neutral state, so each array needs at least six entries.
            background.sprite = backgroundImages[indexOfClick];
            childNotifyModalPanel = notifyModalPanel.transform.GetChild(1).gameObject;
            childNotifyModalPanel.GetComponentInChildren<Image>().sprite = notifyBackgroundFamilySelected[indexOfClick];   
        }

        /// <summary>
        /// Order matters here: the language is loaded before LoadContent reads tile titles from the
        /// dictionary, and UnloadContent runs before LoadContent so old tiles are not left beside
        /// the new ones.
        /// </summary>
        public void ShowFamilyModelView()
        {
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true; 
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.FamilyModelsView;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.FamilyModelsView);
            ResetToInitialBackgroundNotifyWarnning();
            ChangeLanguageFamilyView();

            List<Sprite> tempImages = new List<Sprite>();
            for (int a = 0; a < tempImg.Length; a++)
            {
                tempImages.Add(tempImg[a]);
            }
            UnloadContent();
            LoadContent(tempImages);
            gameObject.SetActive(true);
            for (int a = 0; a < familyGameObject.Length; a++)
            {
                familyGameObject[a].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
         }

        /// <summary>
        /// When nothing is chosen, this marks the title scene as not ready, points the language
        /// manager and title panel at this view, and raises the notification before returning
        /// false.
        /// </summary>
        public bool CheckViewValidity()
        {
            if (familyIndexSelected == -1)
            {
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                LanguageManager.Instance.CurrentView = Enums.ViewsNames.FamilyModelsView;
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.FamilyModelsView;
                NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                return false;
            }
            else
            {
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true; 
                return true;
            }
        }

        public void GotoNextView()
        {
           
            // Stops here when nothing is chosen; CheckViewValidity has already raised the alert.
            if (CheckViewValidity() == false)
                return;
 
            HideScene();
            GUIManagerViewController.SpecsViewController.ShowSpecificationView();
            
        }
        private void Start()
        {
            ListenerFamilyModels();
        }

        private void ListenerFamilyModels()
        {
            nextButton.onClick.AddListener( delegate
            {
                GotoNextView();
            });

            backButton.onClick.AddListener (delegate
            {
                // Resets the notify sprite before leaving, so the previous scene does not show
                // this view's selection.
                HideScene();
                ResetToInitialBackgroundNotifyWarnning(); 
                GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
            });
        }
        #region Update language

        // Update properties items

        private void ChangeDescriptionText(int index)
        {
            string tempName;
            // The key is "description" joined to the FamilyType name for the index. If that key is
            // missing, the previous text stays.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description" + (Enums.FamilyType)index, out tempName))
            {
                descriptionText.text = tempName;
            }
        }

        /// <summary>
        /// Switches the language manager to this view and reloads before reading keys, so the
        /// lookups below use this view's entries.
        /// </summary>
        private void ChangeLanguageFamilyView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.FamilyModelsView;
            LanguageManager.Instance.LoadLanguage();
            string tempName;
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description", out tempName))
            {
                descriptionText.text = tempName;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out tempName))
            {
                nextButtonText.text = tempName;
            }
            // The else belongs to this last lookup alone: only a missing backbutton key is logged,
            // and other missing keys leave their text unchanged.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("backbutton", out tempName))
            {
                backButtonText.text = tempName;
            }
            else
            {
                print("Key not found");
            }
        }
        #endregion
    }
}
