/*
 * Runs the exterior turnanta-stair form: four numeric fields, an info button, and left and right
 * buttons that choose the turn direction. Start hides the fields and the info button and disables
 * the turn buttons. ActivateInputField shows them again and selects the right turn.
 * ActivateLeftOrRightArrowStairTurn updates the button and model sprites and stores the direction
 * in SpecsViewController.StairTurn, the same value the spiral forms write.
 * FilterStairTurnantaAndGoToStairView validates all four fields, calls
 * FilterHandler.FilterStairsExteriorTurnanta, and moves on to the stair model view only when
 * stairs match.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class TurnantaStairSpecificationExterior : MonoBehaviour
    {
        /// <summary>
        /// Index 1 of this array is placed on the selected turn button and index 0 on the other, so
        /// the array needs at least two entries.
        /// </summary>
        public Sprite[] higlightedImageLeftRight;
        /// <summary>
        /// Element 0 is shown on the model image for a left turn and element 1 for a right turn.
        /// </summary>
        public Sprite[] left_rightStairs;
        public InputField lenght, heigthFloorCeiling, lenghtCavity, widthCavity;
        public Button infoButton, turnantaLeft, turnantaRight;
        /// <summary>
        /// stairTurnantaModelImage must carry an Image component, because its sprite is set through
        /// GetComponent&lt;Image&gt;.
        /// </summary>
        public GameObject infoTutorialPanel, stairTurnantaModelImage;
        FamilyType familySelected;
        static TurnantaStairSpecificationExterior turnantaStairSpecificationExterior;
        /// <summary>
        /// The instance is found with FindObjectOfType on first use and cached. The getter returns
        /// null while no active instance exists, and a destroyed instance is looked up again.
        /// </summary>
        public static TurnantaStairSpecificationExterior InstanceTurnantaStairSpecificationExterior
        {
            get
            {
                if (turnantaStairSpecificationExterior == null)
                {
                    turnantaStairSpecificationExterior = FindObjectOfType<TurnantaStairSpecificationExterior>();
                }
                return turnantaStairSpecificationExterior;
            }
        }
        private void Start()
        {
            // Start leaves the form closed and adds the info listener once, since Unity runs Start
            // once per component.
            DezactivateInputField();
            ButtonListener();
        }
        public void ActivateInputField()
        {
            lenght.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            // The turn buttons stay visible in both states, and only their interactable flag is
            // toggled.
            turnantaLeft.interactable = true;
            turnantaRight.interactable = true;
            infoButton.gameObject.SetActive(true);
            // Every activation resets the turn to RIGHT, whatever was chosen before.
            ActivateLeftOrRightArrowStairTurn(1);
        }
        public void DezactivateInputField()
        {
            lenght.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            turnantaLeft.interactable = false;
            turnantaRight.interactable = false;
            infoButton.gameObject.SetActive(false);

        }
        public void ActivateLeftOrRightArrowStairTurn(int leftOrRightTurn)
        {
            // 0 means LEFT and 1 means RIGHT. Any other value hits default and leaves both the
            // sprites and StairTurn unchanged.
            switch (leftOrRightTurn)
            {
                case 0:
                    turnantaLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
                    turnantaRight.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
                    stairTurnantaModelImage.GetComponent<Image>().sprite = left_rightStairs[0];
                    // This writes the shared StairTurn on SpecsViewController, so the last form to
                    // set a direction decides what the other forms read.
                    GUIManagerViewController.SpecsViewController.StairTurn = StairTurned.LEFT;
                    break;
                case 1:
                    turnantaLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
                    turnantaRight.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
                    stairTurnantaModelImage.GetComponent<Image>().sprite = left_rightStairs[1];
                    GUIManagerViewController.SpecsViewController.StairTurn = StairTurned.RIGHT;
                    break;
                default:
                    break;
            }
        }
        public void ChangeLanguageTurnantaExteriorView()
        {
            // The view is assigned before LoadLanguage, and the lookups below read CurrentLanguage
            // after that load.
            LanguageManager.Instance.CurrentView = ViewsNames.SpecificationsExteriorStairs;
            LanguageManager.Instance.LoadLanguage();

            string word;

            // A missing key keeps that placeholder's current text. Only the widthCavity lookup has
            // an else, so it is the only miss that is printed.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out word))
            {
                lenght.placeholder.gameObject.GetComponent<Text>().text = word;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out word))
            {
                heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = word;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtCavity", out word))
            {
                lenghtCavity.placeholder.gameObject.GetComponent<Text>().text = word;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("widthCavity", out word))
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
            // Clicking info opens the tutorial through
            // GUIManagerViewController.SpecificationExteriorStair.
            infoButton.onClick.AddListener(delegate { GUIManagerViewController.SpecificationExteriorStair.OpenTutorial(); });
        }
        public void FilterStairTurnantaAndGoToStairView()
        {
            // All four fields must pass, and the && chain stops at the first failure so only one
            // notice is shown.
            if (CheckInputValidity(lenght) && CheckInputValidity(heigthFloorCeiling) && CheckInputValidity(lenghtCavity) && CheckInputValidity(widthCavity))
            {
                // lenght is parsed twice and passed as both the second and third arguments,
                // followed by height, cavity length and cavity width. Each Parse accepts text that
                // TryParse has just accepted with the same culture.
                FilterHandler.Instance.FilterStairsExteriorTurnanta(Enums.StairType.TURNANTA, double.Parse(lenght.text), double.Parse(lenght.text), double.Parse(heigthFloorCeiling.text), double.Parse(lenghtCavity.text), double.Parse(widthCavity.text));
                // Only the count of filteredStairs after the call decides the branch. An empty
                // list warns the user and moves the title scene back to the exterior
                // specifications view.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(ViewsNames.StairsModelView);
                    GUIManagerViewController.SpecificationExteriorStair.HideSpecificationExteriorStairView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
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
                // Invalid input does not call MoveToRight. It clears the ready flag and sets the
                // title panel's current view to this form.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitlePanelController.InstanceTitlePanelController.CurentView = ViewsNames.SpecificationsExteriorStairs;
            }
        }
        /// <summary>
        /// Accepts values above 0 and up to 9999. For example, 0.5 passes and 10000 fails. Empty
        /// text and out-of-range values show different notices; non-numeric input shows the
        /// out-of-range one.
        /// </summary>
        public bool CheckInputValidity(InputField input)
        {
            // Empty text is caught before parsing so it gets its own notice. TryParse reads the
            // remaining text with the current culture's number format.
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
