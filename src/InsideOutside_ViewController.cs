/*
 * Runs the first choice screen, where the user picks an inside or an outside stair.
 * ShowInsideOutsideScene resets the family view's visuals, rebuilds one selection panel per
 * sprite, localizes them and shows the screen. A panel click sets the selected value and enlarges
 * that panel. The next button then opens the family view for Inside. For Outside, it first checks
 * that the OUTSIDE family has stairs before opening the exterior specifications, and stays here
 * with a warning when it has none. The back button returns to the welcome scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class InsideOutside_ViewController : MonoBehaviour
    {
        public Button nextButton;
        public Button backButton;
        public GameObject contentView;
        public GameObject selectionPanelPrefab;
        public Sprite[] ImagePanelInsideOutside;
        public Text descriptionText;
        public Text insideText;
        public Text outsideText;
        public Text nextButtonText;
        public Text backButtonText;

        GameObject[] insideOutSideGameObject;
        SelectionController selectionController;

        /// <summary>
        /// Stays None until a panel is clicked. CheckViewValidity refuses to advance while it is
        /// None, and both UnloadContent and the empty-outside case set it back to None.
        /// </summary>
        public Enums.InsideOutside insideOutsideSelectedIndex = Enums.InsideOutside.None;

        bool isContentLoaded;
        private Text[] textInsideOutSide;

        public Enums.InsideOutside InsideOutsideSelectedIndex
        {
            get { return insideOutsideSelectedIndex; }
            set { insideOutsideSelectedIndex = value; }
        }

        #region Content
        /// <summary>
        /// Panel a gets panelIdClicked a, so panel order follows sprite order and must line up with
        /// the InsideOutside enum values used to pick the text fields and to scale a panel.
        /// </summary>
        public void LoadContent(List<Sprite> images)
        {
            insideOutSideGameObject = new GameObject[images.Count];
            textInsideOutSide = new Text[insideOutSideGameObject.Length];

            for (int a = 0; a < insideOutSideGameObject.Length; a++)
            {
                insideOutSideGameObject[a] = Instantiate(selectionPanelPrefab);
                insideOutSideGameObject[a].SetActive(true);
                selectionController = insideOutSideGameObject[a].GetComponent<SelectionController>();
               textInsideOutSide[a] = selectionController.textSelectionPanel;

                selectionController.imageView.sprite = images[a];
                selectionController.panelIdClicked = a;
                insideOutSideGameObject[a].transform.SetParent(contentView.transform, false);
            }

            // The texts are taken from the panels by enum value, so images must have more entries
            // than the larger of the Inside and Outside values.
            insideText = textInsideOutSide[(int)Enums.InsideOutside.Inside];
            outsideText = textInsideOutSide[(int)Enums.InsideOutside.Outside];
            // Runs after the panels exist, because it writes into the insideText and outsideText
            // taken from them.
            ChangeLanguageInsideOutView();
        }

        public void UnloadContent()
        {
            if (insideOutSideGameObject == null)
            {
                return;
            }
            for (byte a = 0; a < insideOutSideGameObject.Length; a++)
            {
                Destroy(insideOutSideGameObject[a]);
            }
            insideOutsideSelectedIndex = Enums.InsideOutside.None;
            isContentLoaded = false;
            insideOutSideGameObject = null;
        }

        #endregion
        /// <summary>
        /// With no choice made, this marks the title scene as not ready, points the language
        /// manager at this view and raises the notification before returning false.
        /// </summary>
        public bool CheckViewValidity()
        {
            if (insideOutsideSelectedIndex == Enums.InsideOutside.None)
            {
                LanguageManager.Instance.CurrentView = Enums.ViewsNames.InsideOutsideView;
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo =false;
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
            if (CheckViewValidity()==false)
                return;
            // Outside sets the shared family to OUTSIDE before loading its stairs, so later views
            // filter by it.
            if (insideOutsideSelectedIndex == Enums.InsideOutside.Outside)
            {
                FilterHandler.Instance.CurrentSelectedFamily = Enums.FamilyType.OUTSIDE;
                List<Stair> tempList = FilterHandler.Instance.LoadStairFromFamily(Enums.FamilyType.OUTSIDE);
                // When there are no outside stairs, all panels shrink back, the choice is cleared,
                // a warning is shown, and the title scene is kept on this view.
                if (tempList.Count == 0)
                {
                    for (int a = 0; a < insideOutSideGameObject.Length; a++)
                    {
                        insideOutSideGameObject[a].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                    insideOutsideSelectedIndex = Enums.InsideOutside.None;
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.InsideOutsideView);
                    return;
                }
                // This screen is hidden before the exterior specification view is shown; the title
                // scene is then marked ready and moved to that view.
                HideCurrentSceneIE();
                GUIManagerViewController.SpecificationExteriorStair.ShowSpecificationExteriorStair();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationsExteriorStairs);
            }
            // Inside shows the family view first, which rebuilds its tiles, then moves the title
            // scene and hides this screen.
            if (insideOutsideSelectedIndex == Enums.InsideOutside.Inside)
            {
                GUIManagerViewController.FamilyModelViewController.ShowFamilyModelView();
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.FamilyModelsView);
                HideCurrentSceneIE();
            }    
       }

        /// <summary>
        /// Shrinks every panel to scale 1 so only the clicked one ends at 1.25; the enum value
        /// doubles as the panel's array index.
        /// </summary>
        public void OnClickEvents(Enums.InsideOutside indexOfClick)
        {
            for (int a = 0; a < insideOutSideGameObject.Length; a++)
            {
                insideOutSideGameObject[a].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            insideOutsideSelectedIndex = indexOfClick;
            insideOutSideGameObject[(int)indexOfClick].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
        }

        public void ShowInsideOutsideScene()
        {
            // Clears the family view's notify sprite and sets its background to index 5, so coming
            // back here from that view leaves no family highlight behind.
            GUIManagerViewController.FamilyModelViewController.ResetToInitialBackgroundNotifyWarnning(); 
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true; 
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.InsideOutsideView;            
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.InsideOutsideView);
            GUIManagerViewController.FamilyModelViewController.background.sprite = GUIManagerViewController.FamilyModelViewController.backgroundImages[5];
            List<Sprite> tempImages = new List<Sprite>();
            for (int a = 0; a < ImagePanelInsideOutside.Length; a++)
            {
                tempImages.Add(ImagePanelInsideOutside[a]);
            }
            // Unloading before loading keeps a reshow from stacking a second set of panels, and it
            // also resets the choice to None.
            UnloadContent();
            LoadContent(tempImages);
            gameObject.SetActive(true);
            // Keeps every panel at normal size once the screen is active, so no panel starts out
            // looking selected.
            for (int a = 0; a < insideOutSideGameObject.Length; a++)
            {
                insideOutSideGameObject[a].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

        public void HideCurrentSceneIE()
        {
            gameObject.SetActive(false);
        }

        private void Start()
        {
            ListenerButtonsInsideOutside();
        }

        private void ListenerButtonsInsideOutside()
        {
            nextButton.onClick.AddListener(delegate
            {
                GotoNextView();
            });
            backButton.onClick.AddListener(delegate
            {
                HideCurrentSceneIE();
                GUIManagerViewController.WelcomViewController.OpenWelcomeScene();
            });                
        }
       
        #region Update language
        /// <summary>
        /// Sets this view on the language manager and reloads first, so the keys below resolve
        /// against this view's entries.
        /// </summary>
        private void ChangeLanguageInsideOutView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.InsideOutsideView;
            LanguageManager.Instance.LoadLanguage();
            string tempName;
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description", out tempName))
            {
                descriptionText.text = tempName;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("inside", out tempName))
            {
                insideText.text = tempName;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("outside", out tempName))
            {
                outsideText.text = tempName;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out tempName))
            {
                nextButtonText.text = tempName;
            }
            // The else pairs with this lookup only: just a missing backbutton key is logged, while
            // other missing keys keep the current text.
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
