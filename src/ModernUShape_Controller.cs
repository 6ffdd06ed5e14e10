/*
 * Drives the form for a U-shaped stair. It shows or hides seven measurement fields and the two
 * turn buttons, and marks the chosen turn. On submit it checks every field, passes the numbers to
 * FilterHandler, and then moves to the model list or stays on the specifications.
 * ShowModernClasicTurnantaView runs first: it sets the turn type on SpecsViewController, hides the
 * fields and loads their placeholder texts. ActivateLeftOrRightArrowStairTurn later shows the
 * fields again through ActivateInputField. The turn itself is read from SpecsViewController, and
 * the family index is copied in from FamilyModelViewController when filtering runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class ModernUShape_Controller : MonoBehaviour
    {
        /// <summary>
        /// Cache behind Instance; it stays null until the first access finds a controller in the
        /// scene.
        /// </summary>
        private static ModernUShape_Controller modernUShape_Controller;
        /// <summary>
        /// Lazily finds the controller in the scene and caches it. FindObjectOfType searches active
        /// objects only, so while none is active the getter returns null and searches again on the
        /// next access.
        /// </summary>
        public static ModernUShape_Controller Instance
        {
            get
            {
                if (modernUShape_Controller == null)
                {
                    modernUShape_Controller = FindObjectOfType<ModernUShape_Controller>();
                }
                return modernUShape_Controller;
            }
        }
        /// <summary>
        /// Two sprites for the turn buttons: index 1 goes on the button of the current turn and
        /// index 0 on the other, so the array needs at least two entries.
        /// </summary>
        public Sprite[] higlightedImageLeftRight;
        /// <summary>
        /// Stair pictures for stairUShapeModelImage: index 0 is used for a LEFT turn and index 1
        /// for RIGHT.
        /// </summary>
        public Sprite[] left_rightStairs;
        public Enums.FamilyType familySelected;
        public InputField lengthLeft;
        public InputField lengthRight;
        public InputField width;
        public InputField heigthFloorFloor;
        public InputField heigthFloorCeiling;
        public InputField lenghtLeftCavity;
        public InputField lenghtRightCavity;
        public InputField widthCavity;

        public Button turnantaLeft;
        public Button turnantaRight;
        public Button nextButton;

        public Button infoButton;
        
        public Image stairUShapeModelImage;

        /// <summary>
        /// Setter only. FiltredUShapeByValuesStairModels overwrites the field from
        /// FamilyModelViewController on every run, so a value set here lasts only until the next
        /// filter attempt.
        /// </summary>
        public Enums.FamilyType Familyselected
        {
            set { familySelected = value; }
        }

        /// <summary>
        /// Hooks the info button once at start-up; after that, ActivateInputField and
        /// DezactivateInputField only show or hide it.
        /// </summary>
        private void Start()
        {
            infoButton.onClick.AddListener(() => OnClickTutorialForms());
        }

        #region ButtonMethods

        /// <summary>
        /// Entry point for this view. Order: set the turn type, hide every field and block both
        /// turn buttons, then fill the placeholders. The user first sees an empty form whose turn
        /// buttons are not interactable.
        /// </summary>
        public void ShowModernClasicTurnantaView()
        {
            GUIManagerViewController.SpecsViewController.ChangeTypeOfTurn_UShape(1);
            DezactivateInputField();
            ChangeLanguageModernClasicTurnView();
        }

        /// <summary>
        /// Mirror of DezactivateInputField: it touches the same seven fields, both turn buttons and
        /// the info button.
        /// </summary>
        public void ActivateInputField()
        {
            // Both flights and both sides of the opening are asked for, whatever the turn: the
            // filter checks all of them.
            lengthLeft.gameObject.SetActive(true);
            lengthRight.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            width.gameObject.SetActive(true);
            lenghtLeftCavity.gameObject.SetActive(true);
            lenghtRightCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);

            turnantaLeft.interactable = true;
            turnantaRight.interactable = true;

            infoButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Swaps sprites by the turn read from SpecsViewController. Example: with StairTurn RIGHT,
        /// turnantaLeft gets higlightedImageLeftRight[0], turnantaRight gets [1], and the picture
        /// becomes left_rightStairs[1].
        /// </summary>
        public void ActivateLeftOrRightArrowStairTurn()
        {
            if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
            {
                turnantaLeft.image.sprite = higlightedImageLeftRight[1];
                turnantaRight.image.sprite = higlightedImageLeftRight[0];

                stairUShapeModelImage.sprite = left_rightStairs[0];
            }
            else if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
            {
                turnantaLeft.image.sprite = higlightedImageLeftRight[0];
                turnantaRight.image.sprite = higlightedImageLeftRight[1];

                stairUShapeModelImage.sprite = left_rightStairs[1];
            }

            // Runs even when StairTurn is neither LEFT nor RIGHT.
            ActivateInputField();
        }

        /// <summary>
        /// Hides the fields that ActivateInputField shows and blocks the turn buttons. Text already
        /// typed stays in the fields; ResetInputFieldsModerClasicTurnanta is what clears it.
        /// </summary>
        public void DezactivateInputField()
        {
            lengthLeft.gameObject.SetActive(false);
            lengthRight.gameObject.SetActive(false);
            width.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);

            lenghtLeftCavity.gameObject.SetActive(false);
            lenghtRightCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            turnantaLeft.interactable = false;
            turnantaRight.interactable = false;
            infoButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Empties all seven fields so their placeholders show again; visibility is left as it is.
        /// </summary>
        public void ResetInputFieldsModerClasicTurnanta()
        {
            lenghtLeftCavity.text = string.Empty;
            lenghtRightCavity.text = string.Empty;
            widthCavity.text = string.Empty;
            heigthFloorCeiling.text = string.Empty;
            lengthRight.text = string.Empty;
            lengthLeft.text = string.Empty;
            width.text = string.Empty;
        }

        #endregion

        #region FilteringMethods

        /// <summary>
        /// All seven fields are checked, so each must hold a valid value for filtering to go ahead.
        /// </summary>
        public void FiltredUShapeByValuesStairModels()
        {

            // The family index is cast straight to FamilyType, so index n becomes the enum member
            // with value n; this replaces anything set through Familyselected.
            familySelected = (Enums.FamilyType) GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

            // The && chain stops at the first field that fails, so only one notice shows per
            // attempt. Example: lengthRight "120" and lengthLeft empty gives the
            // enter-specifications notice, and the other five fields are not checked. lengthRight
            // is checked before lengthLeft.
            if (
                CheckInputValidity(lengthRight) &&
                CheckInputValidity(lengthLeft) &&
                CheckInputValidity(width) &&
                CheckInputValidity(heigthFloorCeiling) &&
                CheckInputValidity(lenghtLeftCavity) &&
                CheckInputValidity(lenghtRightCavity) &&
                CheckInputValidity(widthCavity))
            {
                // double.Parse uses the same current culture as the TryParse in
                // CheckInputValidity, so text that passed there parses here to the same value.
                // Arguments go in as left length, right length, width, floor-to-ceiling height,
                // left cavity, right cavity, cavity width.
                FilterHandler.Instance.FilterStairsUShape(Enums.StairType.U_SHAPE,
                                                           double.Parse(lengthLeft.text),
                                                           double.Parse(lengthRight.text),
                                                           double.Parse(width.text),
                                                           double.Parse(heigthFloorCeiling.text),
                                                           double.Parse(lenghtLeftCavity.text),
                                                           double.Parse(lenghtRightCavity.text),
                                                           double.Parse(widthCavity.text));

                // The result list is read as soon as FilterStairsUShape returns. At least one
                // match leads to the model list; none keeps the user on the specifications.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);
                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                }
                else
                {
                    // No match: a notice is shown and the title scene is sent back to
                    // SpecificationView with isReadyToGo false.
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
                }
            }
            else
            {
                // A field failed and its notice has already shown, so this only marks the title
                // scene as not ready and sets the title panel's view to SpecificationView.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                return;
            }
        }

        /// <summary>
        /// Empty text gets the enter-specifications notice; any other text must parse and lie in
        /// (0, 9999]. Examples: "0" and "-5" fail, "9999" passes, "9999.5" fails. Whitespace-only
        /// text is not string.Empty, so it fails TryParse and gets the number notice instead.
        /// </summary>
        public bool CheckInputValidity(InputField input)
        {
            if (input.text == string.Empty)
            {
                NotificationCenter.Instance.EnterSpecificationsNotificationUser();
                return false;
            }

            // TryParse uses the current culture; text that isn't numeric gets the number notice.
            double valueUser;

            if (!double.TryParse(input.text, out valueUser) || valueUser == 0 || valueUser <= 0 || valueUser > 9999)
            {
                NotificationCenter.Instance.ZeroNotificationUser();
                return false;
            }

            return true;
        }

        #endregion

        #region ChangeTextsLanguage

        /// <summary>
        /// Fills the seven placeholders from the current language dictionary. CurrentView is set
        /// before LoadLanguage so the load runs with the specification view current. A key that is
        /// not found leaves its placeholder unchanged, and the keys are looked up exactly as
        /// spelled.
        /// </summary>
        void ChangeLanguageModernClasicTurnView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();
            string result;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtLeft", out result))
            {
                lengthLeft.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtRight", out result))
            {
                lengthRight.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out result))
            {
                heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("width", out result))
            {
                width.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtLeftCavity", out result))
            {
                lenghtLeftCavity.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtRightCavity", out result))
            {
                lenghtRightCavity.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("widthCavity", out result))
            {
                widthCavity.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            else
            {
                // This else pairs only with the widthCavity lookup, so the message prints only
                // when that key is absent; the other six lookups fail silently.
                print("Key not found");
            }

        }

        #endregion
        
        /// <summary>
        /// Listener target wired in Start; it hands off to SpecsViewController to open the
        /// tutorial.
        /// </summary>
        void OnClickTutorialForms()
        {
            GUIManagerViewController.SpecsViewController.OpenTutorial();
        }



    }
}
