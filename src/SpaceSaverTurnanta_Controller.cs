/*
 * Handles the turnanta space-saver form: five measurement fields, left and right turn buttons and
 * an info button. ShowSpaceSaverTurnantaView sets the turn type on SpecsViewController, hides the
 * fields and relabels them. SpaceSaverController then shows them when the turnanta model is
 * clicked. The turn buttons' sprites and this object's own picture follow
 * SpecsViewController.StairTurn. On submit the five values are checked and sent to FilterHandler
 * as a TURNANTA search, and the result decides the next view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class SpaceSaverTurnanta_Controller : MonoBehaviour
    {
        /// <summary>
        /// Lazy cache for InstanceSpaceSaverController. It is filled by FindObjectOfType on first
        /// access and searched for again while it is null.
        /// </summary>
        private static SpaceSaverTurnanta_Controller spaceSaverTurnantaController;

        public static SpaceSaverTurnanta_Controller InstanceSpaceSaverController
        {
            get
            {
                if (spaceSaverTurnantaController == null)
                {
                    spaceSaverTurnantaController = FindObjectOfType<SpaceSaverTurnanta_Controller>();
                }

                return spaceSaverTurnantaController;
            }
        }

        /// <summary>
        /// Turn-button sprites: index 1 marks the current turn's button and index 0 the other, so
        /// at least two entries are needed.
        /// </summary>
        public Sprite[] higlightedImageLeftRight;
        /// <summary>
        /// Pictures for this object's own Image: index 0 is used for LEFT and index 1 for RIGHT.
        /// </summary>
        public Sprite[] left_rightStair;
        public InputField lenght;
        public InputField width;
        public InputField heigthFloorFloor;
        public InputField heigthFloorCeiling;
        public InputField lenghtCavity;
        public InputField widthCavity;
        public Button infoButton;
        public Button spaceSaverLeft;
        public Button spaceSaverRight;
        public Enums.FamilyType familySelected;

        /// <summary>
        /// Setter only. FiltredTurnantaByValuesStairModels overwrites the field from
        /// FamilyModelViewController on each run, so a value set here holds only until the next
        /// filter attempt.
        /// </summary>
        public Enums.FamilyType Familyselected
        {
            set { familySelected = value; }
        }

        /// <summary>
        /// Wires the info button once; later code only shows or hides it.
        /// </summary>
        private void Start()
        {
            infoButton.onClick.AddListener(() => OpenTutorialForm());
        }

        #region ButtonsMethods

        /// <summary>
        /// Order: set the turn type, hide the fields and block both turn buttons, then fill the
        /// placeholders.
        /// </summary>
        public void ShowSpaceSaverTurnantaView()
        {
            GUIManagerViewController.SpecsViewController.ChangeTypeOfTurn(1);
            DezactivateInputField();
            ChangeLanguageSpaceSaverTurnView();
        }

        /// <summary>
        /// Called from SpaceSaverController when the turnanta model is clicked; it also makes both
        /// turn buttons clickable again.
        /// </summary>
        public void ActivateInputField()
        {
            lenght.gameObject.SetActive(true);
            width.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            spaceSaverLeft.interactable = true;
            spaceSaverRight.interactable = true;

            infoButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Unlike the U-shape controller's version, this does not show the fields; a turn other
        /// than LEFT or RIGHT changes nothing. Needs Image components on both buttons and on this
        /// object. Example: LEFT gives spaceSaverLeft higlightedImageLeftRight[1], spaceSaverRight
        /// [0], and this object left_rightStair[0].
        /// </summary>
        public void ActivateLeftOrRightArrowStairTurnSP()
        {
            if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
            {
                spaceSaverLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
                spaceSaverRight.GetComponent<Image>().sprite = higlightedImageLeftRight[0];

                GetComponent<Image>().sprite = left_rightStair[0];
            }
            else if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
            {
                spaceSaverLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
                spaceSaverRight.GetComponent<Image>().sprite = higlightedImageLeftRight[1];

                GetComponent<Image>().sprite = left_rightStair[1];
            }
        }

        /// <summary>
        /// Hides the five fields and the info button and blocks both turn buttons; text already
        /// typed is kept.
        /// </summary>
        public void DezactivateInputField()
        {
            lenght.gameObject.SetActive(false);
            width.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            spaceSaverLeft.interactable = false;
            spaceSaverRight.interactable = false;

            infoButton.gameObject.SetActive(false);
        }

        #endregion

        #region FilteringMethods

        public void FiltredTurnantaByValuesStairModels()
        {

            familySelected = (Enums.FamilyType) GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

            // Fields are checked in order: length, width, floor-to-ceiling height, cavity length,
            // cavity width. The first failure ends the chain with its own notice.
            if (CheckInputValidity(lenght) &&
                CheckInputValidity(width) &&
                CheckInputValidity(heigthFloorCeiling) &&
                CheckInputValidity(lenghtCavity) &&
                CheckInputValidity(widthCavity))
            {
                // Same argument order as the simple controller's call, but with the real width
                // where that one passes 0. Parse agrees with the TryParse that validated the text,
                // since both use the current culture.
                FilterHandler.Instance.FilterStairs(Enums.StairType.TURNANTA,
                                                  double.Parse(lenght.text),
                                                  double.Parse(width.text),
                                                        double.Parse(heigthFloorCeiling.text),
                                                        double.Parse(lenghtCavity.text),
                                                        double.Parse(widthCavity.text));

                // At least one match: hide the specifications, show the models, mark the title
                // scene as ready, then move it to StairsModelView.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);
                }
                else
                {
                    // No match: a notice is shown and the title scene goes back to
                    // SpecificationView with isReadyToGo false.
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
                }
            }
            else
            {
                // A field failed and its notice is already shown; only the ready flag and the
                // title panel's view are set.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                return;
            }
        }

        /// <summary>
        /// Accepts (0, 9999]. Example: "9999" passes, "10000" and "0" get the number notice, and ""
        /// gets the enter-specifications notice.
        /// </summary>
        private bool CheckInputValidity(InputField input)
        {
            if (input.text == string.Empty)
            {
                NotificationCenter.Instance.EnterSpecificationsNotificationUser();
                return false;
            }

            double valueUser;

            if (!double.TryParse(input.text, out valueUser) || valueUser == 0 || valueUser <= 0 || valueUser > 9999)
            {
                NotificationCenter.Instance.ZeroNotificationUser();
                return false;
            }

            return true;
        }

        #endregion

        #region ChangeTextLanguage

        /// <summary>
        /// CurrentView is set before LoadLanguage so the load happens with the specification view
        /// current. Each key found replaces one placeholder, and a key that is not found leaves its
        /// placeholder as it was.
        /// </summary>
        void ChangeLanguageSpaceSaverTurnView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();
            string result;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out result))
            {
                lenght.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("width", out result))
            {
                width.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling",
                out result))
            {
                heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtCavity", out result))
            {
                lenghtCavity.placeholder.gameObject.GetComponent<Text>().text = result;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("widthCavity", out result))
            {
                widthCavity.placeholder.gameObject.GetComponent<Text>().text = result;
            }
            else
            {
                // Tied to the widthCavity lookup alone; a missing earlier key prints nothing.
                print("Key not found");
            }
        }

        #endregion
        /// <summary>
        /// Info button listener wired in Start; opens the tutorial through SpecsViewController.
        /// </summary>
        void OpenTutorialForm()
        {
            GUIManagerViewController.SpecsViewController.OpenTutorial();
        }
    }
}
