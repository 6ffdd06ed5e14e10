/*
 * Runs the exterior spiral-stair form: three numeric fields, an info button, and left and right
 * arrows that pick the turn direction. At Start the fields and info button are hidden and the
 * arrows are made non-interactable. ActivateInputField reverses that and selects the right turn.
 * ActivateLeftOrRightArrowStairTurn repaints the arrows and the model image and writes the chosen
 * direction to SpecsViewController.StairTurn, which the interior spiral controller also reads.
 * FilterStairSpiralAndGoToStairView validates the fields, calls
 * FilterHandler.FilterStairsSpiralExterior, and moves to the stair model view only when the filter
 * yields stairs.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class SpiralStairSpecificationExterior : MonoBehaviour
    {
        /// <summary>
        /// These arrays are indexed by turn. higlightedImageLeftRight[1] goes on the selected arrow
        /// and [0] on the other one. left_rightStairs[0] is shown for the left turn and [1] for the
        /// right, so each array needs at least two entries.
        /// </summary>
        public Sprite[] higlightedImageLeftRight;
        public Sprite[] left_rightStairs;
        public InputField heigthFloorCeiling, lenghtCavity, widthCavity;
        public Button infoButton, leftArrow, rightArrow;
        /// <summary>
        /// spiralStairModelImage is a GameObject whose Image is fetched with GetComponent on every
        /// turn change, so it must carry an Image component.
        /// </summary>
        public GameObject infoTutorialPanel, spiralStairModelImage;

        static SpiralStairSpecificationExterior spiralStairSpecificationExterior;
        /// <summary>
        /// The instance is found with FindObjectOfType on first use and cached. The getter returns
        /// null while no active instance exists.
        /// </summary>
        public static SpiralStairSpecificationExterior InstanceSpiralStairSpecificationExterior
        {
            get
            {
                if (spiralStairSpecificationExterior == null)
                {
                    spiralStairSpecificationExterior = FindObjectOfType<SpiralStairSpecificationExterior>();
                }
                return spiralStairSpecificationExterior;
            }
        }
        private void Start()
        {
            // Start hides the fields and disables the arrows, so the form stays closed until
            // ActivateInputField runs. The info listener is added once here.
            DezactivateInputField();
            ButtonListener();
        }
        public void ActivateLeftOrRightArrowStairTurn(int leftOrRightTurn)
        {
            // 0 selects LEFT and 1 selects RIGHT. Any other value falls to default and changes
            // neither the sprites nor StairTurn, so passing 2 leaves the previous direction in
            // place.
            switch (leftOrRightTurn)
            {
                case 0:
                    leftArrow.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
                    rightArrow.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
                    spiralStairModelImage.GetComponent<Image>().sprite = left_rightStairs[0];
                    GUIManagerViewController.SpecsViewController.StairTurn = StairTurned.LEFT;
                    break;
                case 1:
                    leftArrow.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
                    rightArrow.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
                    spiralStairModelImage.GetComponent<Image>().sprite = left_rightStairs[1];
                    GUIManagerViewController.SpecsViewController.StairTurn = StairTurned.RIGHT;
                    break;
                default:
                    break;
            }
        }
        public void ActivateInputField()
        {
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            infoButton.gameObject.SetActive(true);
            // The arrows stay visible in both states, and only their interactable flag is
            // switched. The fields and the info button are shown or hidden instead.
            leftArrow.interactable = true;
            rightArrow.interactable = true;
            // Every activation resets the turn to RIGHT, replacing whatever direction was chosen
            // before the form was hidden.
            ActivateLeftOrRightArrowStairTurn(1);
        }
        public void DezactivateInputField()
        {
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            infoButton.gameObject.SetActive(false);
            leftArrow.interactable = false;
            rightArrow.interactable = false;
        }
        public void ChangeLanguageSpiralView()
        {
            // The exterior-specifications view is set before LoadLanguage, so the dictionary read
            // below belongs to that view.
            LanguageManager.Instance.CurrentView = ViewsNames.SpecificationsExteriorStairs;
            LanguageManager.Instance.LoadLanguage();

            string word;

            // A missing key leaves that placeholder unchanged. Only the widthCavity lookup reports
            // a miss, because the else follows it alone.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out word))
            {
                heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = word;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtCavity", out word))
            {
                lenghtCavity.placeholder.gameObject.GetComponent<Text>().text = word;
            }        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("widthCavity", out word))
            {
                widthCavity.placeholder.gameObject.GetComponent<Text>().text = word;
            }
            else
            {
                print("Key not found");
            }
        }
        private void ButtonListener()
        {
            // The tutorial is opened through GUIManagerViewController.SpecificationExteriorStair,
            // not through this component.
            infoButton.onClick.AddListener(delegate { GUIManagerViewController.SpecificationExteriorStair.OpenTutorial(); });
        }
        public void FilterStairSpiralAndGoToStairView()
        {
            // The && chain stops at the first invalid field, so only that field's notice is shown.
            if (CheckInputValidity(heigthFloorCeiling) && CheckInputValidity(lenghtCavity) && CheckInputValidity(widthCavity))
            {
                // Each text has just passed TryParse with the same default culture and styles, so
                // double.Parse accepts it here.
                FilterHandler.Instance.FilterStairsSpiralExterior(double.Parse(heigthFloorCeiling.text), double.Parse(lenghtCavity.text), double.Parse(widthCavity.text));
                // Success depends only on whether filteredStairs holds any entries after the call.
                // An empty list warns the user and moves the title scene back to the exterior
                // specifications view.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    GUIManagerViewController.SpecificationExteriorStair.HideSpecificationExteriorStairView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(ViewsNames.StairsModelView);
                }
                else
                {
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(ViewsNames.SpecificationsExteriorStairs);
                }
            }
            else
            {
                // Invalid input moves nothing. It clears the ready flag and sets the title panel's
                // current view back to this form.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitlePanelController.InstanceTitlePanelController.CurentView = ViewsNames.SpecificationsExteriorStairs;
            }
        }
        /// <summary>
        /// Accepts values above 0 and up to 9999. Empty text and out-of-range values each show
        /// their own notice and return false; unparsable text gives the out-of-range notice.
        /// </summary>
        public bool CheckInputValidity(InputField input)
        {
            // The empty check runs first so empty text gets its own notice instead of the
            // parse-failure notice. TryParse uses the current culture's number format.
            if (input.text == string.Empty)
            {
                NotificationCenter.Instance.EnterSpecificationsNotificationUser();
                return false;
            }
            else if (!double.TryParse(input.text, out double valueUser) || valueUser == 0 || valueUser < 0 || valueUser > 9999)
            {
                NotificationCenter.Instance.ZeroNotificationUser();
                return false;
            }
            else
                return true;
        }
    
    }
}
