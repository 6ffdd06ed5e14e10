/*
 * Drives the screen where the user picks one of three exterior stair types (simple, turnanta,
 * spiral) before moving on to the stair view. A click records the chosen index, enlarges that
 * preview, and switches on only its input field through the three per-type singletons. The next
 * button checks that a choice exists and hands off to the matching type's filter step. Hiding the
 * screen restores the previews and clears the choice. Showing it marks the title flow as ready,
 * moves the title bar, and localizes this view and the three sub-views.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace Dalnolor
{
    public class SpecificationExteriorStair_ViewController : MonoBehaviour
    {
        public Button nextButton, backButton, infoMeasureButton;
        public Text descriptionText;
        public Text nextButtonText, backButtonText, titleInstructionsText, dowloadInfoTextButton, descriptionInstructionsText;
        public GameObject simple, turnanta, spiral;
        public Sprite[] infobackground;
        public GameObject infoTutorialPanel;
        /// <summary>
        /// Holds an Enums.ExteriorStairs value as an int, with -1 meaning no type chosen; it is set
        /// on click and reset to -1 whenever the view is hidden.
        /// </summary>
        private int indexOfSelectedTypeOfStairs = -1;
        /// <summary>
        /// Used as an index into infobackground by OpenTutorial, so that array needs a sprite for
        /// every family value that can be set here.
        /// </summary>
        Enums.FamilyType familySelected;


        Enums.StairTurned stairTurnExterior;
        public Enums.FamilyType Familyselected
        {
            get
            {
                return familySelected;
            }
            set
            {
                familySelected = value;
            }
        }
        public Enums.StairTurned StairTurnExterior
        {
            get
            {
                return stairTurnExterior;
            }
            set
            {
                stairTurnExterior = value;
            }
        }

        // Use this for initialization
        void Start()
        {

            // Start runs once per component, so each listener is registered a single time.
            ListenerButtonsSpecificationExteriorStair();

        }

        private void ListenerButtonsSpecificationExteriorStair()
        {
            // The bool result is discarded here; a failed check only alerts the user and clears
            // isReadyToGo.
            nextButton.onClick.AddListener(() => CheckSelectedAnStairModel());

            // Hiding first deactivates the chosen input field and resets the choice before the
            // inside/outside scene is shown.
            backButton.onClick.AddListener(() =>
            {
                HideSpecificationExteriorStairView();
                GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
            });
            infoMeasureButton.onClick.AddListener(() => Application.OpenURL("http://media.example/files/dimensions%20escaliers.pdf"));



        }

        /// <summary>
        /// Called from the UI with the type's int value. For example, the turnanta index sets
        /// turnanta to scale 1 and the other two to 0.8, then activates only turnanta's input
        /// field. An index matching none of the three is still stored, but it changes nothing
        /// visible.
        /// </summary>
        public void OnClickEventsExteriorStairs(int indexOfClick)
        {


            indexOfSelectedTypeOfStairs = indexOfClick;
            if (indexOfClick == (int)Enums.ExteriorStairs.simple)
            {
                simple.transform.localScale = new Vector3(1f, 1f, 1f);
                turnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                spiral.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.ActivateInputField();
                TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.DezactivateInputField();
                SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.DezactivateInputField();

            }
            else if (indexOfClick == (int)Enums.ExteriorStairs.turnanta)
            {
                simple.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
                spiral.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.DezactivateInputField();
                TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.ActivateInputField();
                SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.DezactivateInputField();
            }
            else if (indexOfClick == (int)Enums.ExteriorStairs.spiral)
            {
                simple.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                turnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                spiral.transform.localScale = new Vector3(1f, 1f, 1f);
                SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.DezactivateInputField();
                TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.DezactivateInputField();
                SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.ActivateInputField();
            }

        }
        /// <summary>
        /// Sets isReadyToGo to true and the current view before moving the title bar. It then
        /// localizes this view, which sets the language manager's view and loads its strings,
        /// before the three sub-views update their own texts.
        /// </summary>
        public void ShowSpecificationExteriorStair()
        {
            GUIManagerViewController.FamilyModelViewController.ResetToInitialBackgroundNotifyWarnning();
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationsExteriorStairs;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationsExteriorStairs);
            gameObject.SetActive(true);
            ChangeLanguagePriceView();

            SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.ChangeLanguagSimpleStairExteriorView();
            TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.ChangeLanguageTurnantaExteriorView();
            SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.ChangeLanguageSpiralView();
        }
        /// <summary>
        /// Previews are reset to scale 1 before the selected input field is deactivated, and that
        /// same step clears the choice back to -1.
        /// </summary>
        public void HideSpecificationExteriorStairView()
        {
            gameObject.SetActive(false);
            ResetPositionAndHideElements();
            HideInputFieldSelectedStair((Enums.ExteriorStairs)indexOfSelectedTypeOfStairs);

        }

        #region REF SPECIFICATIONS EXTERIOR STAIRS

        /// <summary>
        /// Returns false and sets isReadyToGo back to false when nothing has been clicked since the
        /// view was last hidden; otherwise it returns true.
        /// </summary>
        public bool CheckSelectedAnStairModel()
        {

            if (indexOfSelectedTypeOfStairs == -1)
            {
                NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                return false;
            }

            // A stored index outside the three types falls to default, which does nothing but
            // still returns true.
            switch ((Enums.ExteriorStairs)indexOfSelectedTypeOfStairs)
            {
                case Enums.ExteriorStairs.simple:
                    SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.FilterStairSimpleAndGoToStairView();
                    break;
                case Enums.ExteriorStairs.turnanta:
                    TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.FilterStairTurnantaAndGoToStairView();
                    break;
                case Enums.ExteriorStairs.spiral:
                    SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.FilterStairSpiralAndGoToStairView();
                    break;
                default:
                    break;
            }
            return true;

        }
        #endregion

        #region HELPERS FUNCTIONS

        /// <summary>
        /// Undoes the 0.8 shrink from a click, so every preview shows at full size on the next
        /// visit.
        /// </summary>
        private void ResetPositionAndHideElements()
        {
            simple.transform.localScale = new Vector3(1f, 1f, 1f);
            turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
            spiral.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Only the field of the given type is deactivated, because the others were already
        /// switched off when it was clicked. Resetting the index afterwards makes the next check
        /// refuse until a new click.
        /// </summary>
        private void HideInputFieldSelectedStair(Enums.ExteriorStairs id)
        {
            if (id == Enums.ExteriorStairs.simple)
                SimpleStairSpecificationExterior.InstanceSimpleStairSpecificationExterior.DezactivateInputField();
            else if (id == Enums.ExteriorStairs.turnanta)
                TurnantaStairSpecificationExterior.InstanceTurnantaStairSpecificationExterior.DezactivateInputField();
            if (id == Enums.ExteriorStairs.spiral)
                SpiralStairSpecificationExterior.InstanceSpiralStairSpecificationExterior.DezactivateInputField();
            indexOfSelectedTypeOfStairs = -1;

        }
        /// <summary>
        /// The family value picks the sprite directly, e.g. a family value of 2 shows
        /// infobackground[2]; a value beyond the array's length throws.
        /// </summary>
        public void OpenTutorial()
        {
            infoTutorialPanel.SetActive(true);
            infoTutorialPanel.GetComponent<Image>().sprite = infobackground[(int)familySelected];
        }
        /// <summary>
        /// The language manager's view is set before LoadLanguage so the dictionary holds this
        /// view's keys. Each missing key leaves its text unchanged.
        /// </summary>
        public void ChangeLanguagePriceView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationsExteriorStairs;
            LanguageManager.Instance.LoadLanguage();
            string s;
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description", out s))
            {
                descriptionText.text = s;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out s))
            {
                nextButtonText.text = s;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("backbutton", out s))
            {
                backButtonText.text = s;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("instructionTitle", out s))
            {
                titleInstructionsText.text = s;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("infoButton", out s))
            {
                dowloadInfoTextButton.text = s;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("instructionDescriptions", out s))
            {
                descriptionInstructionsText.text = s;
            }
            else
            {
                // Only a missing instructionDescriptions key is logged; the other five fail
                // silently.
                print("Key not found in SpecificationsExteriorStairs");
            }
        }
        #endregion
    }
}
