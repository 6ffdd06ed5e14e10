/*
 * Handles the simple space-saver form: four measurement fields plus an info button. The fields are
 * hidden and relabelled when the view opens, shown when SpaceSaverController selects the simple
 * model, and checked and sent to FilterHandler on submit. The filter result decides whether the
 * specification view gives way to the model list or a not-found notice appears. The family index
 * from FamilyModelViewController is copied into familySelected both when the fields open and when
 * filtering runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class SpaceSaverSimple_Controller : MonoBehaviour
    {
        /// <summary>
        /// Lazy cache for InstanceSpaceSaverSimple, filled by FindObjectOfType on first access.
        /// While no active controller exists it stays null and is searched for again on each
        /// access.
        /// </summary>
        private static SpaceSaverSimple_Controller spaceSaverSimpleController;

        public static SpaceSaverSimple_Controller InstanceSpaceSaverSimple
        {
            get
            {
                if (spaceSaverSimpleController == null)
                {
                    spaceSaverSimpleController = FindObjectOfType<SpaceSaverSimple_Controller>();
                }

                return spaceSaverSimpleController;
            }
        }

        public InputField length;
        public InputField heigthFloorFloor;
        public InputField heigthFloorCeiling;
        public InputField lenghtCavity;
        public InputField widthCavity;
        public Enums.FamilyType familySelected;

        public Button infoButton;

        /// <summary>
        /// Setter only. ActivateInputField and FilterStairAndGoToStairView both overwrite the field
        /// from FamilyModelViewController, so a value set here lasts only until one of them runs.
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
            infoButton.onClick.AddListener(() => OnClickTutorialForms());
        }

        #region ButtonMethods

        /// <summary>
        /// Called from SpaceSaverController.ShowSpaceSaverView: the fields start hidden and their
        /// placeholders get the current language.
        /// </summary>
        public void ShowSpaceSaverSimpleView()
        {
            DezactivateInputField();
            ChangeLanguageSpaceSaverView();
        }

        /// <summary>
        /// Called when the simple model is clicked; it refreshes familySelected from the family
        /// index before showing the four fields and the info button.
        /// </summary>
        public void ActivateInputField()
        {
            familySelected = (Enums.FamilyType) GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
            length.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            infoButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the same four fields and the info button; text already typed stays in them.
        /// </summary>
        public void DezactivateInputField()
        {
            length.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            infoButton.gameObject.SetActive(false);
        }

        #endregion

        #region FilteringMethods

        public void FilterStairAndGoToStairView()
        {

            familySelected = (Enums.FamilyType) GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

            // Fields are checked in order: length, floor-to-ceiling height, cavity length, cavity
            // width. The first failure stops the chain, and its notice is the only one shown.
            if (CheckInputValidity(length) &&
                CheckInputValidity(heigthFloorCeiling) &&
                CheckInputValidity(lenghtCavity) &&
                CheckInputValidity(widthCavity))
            {
                // The second number is 0 here, where the turnanta controller passes its width,
                // because this form has no width field. Parse succeeds on text that passed
                // CheckInputValidity, since both use the current culture.
                FilterHandler.Instance.FilterStairs(Enums.StairType.SIMPLE,
                                                  double.Parse(length.text),
                                                  0,
                                                        double.Parse(heigthFloorCeiling.text),
                                                        double.Parse(lenghtCavity.text),
                                                        double.Parse(widthCavity.text));

                // At least one match: hide the specifications, show the model list and mark the
                // title scene as ready.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                }
                else
                {
                    // No match: a notice is shown, the title scene is marked not ready, and it
                    // goes back to SpecificationView.
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
                }
            }
            else
            {
                // A field failed and its notice is already up; only the ready flag and the title
                // panel's view are set here.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                return;
            }
        }

        /// <summary>
        /// Accepts values in (0, 9999]; empty text shows one notification and out-of-range values
        /// another, as does non-numeric text.
        /// </summary>
        private bool CheckInputValidity(InputField input)
        {
            // Examples: "" gives the enter-specifications notice, " " and "abc" fail TryParse and
            // give the number notice, and "0.5" passes.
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

        #region ChangeTextsLanguage

        /// <summary>
        /// CurrentView is set before LoadLanguage so the dictionary is loaded with the
        /// specification view current. A key that is not found leaves its placeholder unchanged,
        /// and keys are looked up as spelled, including "lenght".
        /// </summary>
        void ChangeLanguageSpaceSaverView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();
            string result;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out result))
            {
                length.placeholder.gameObject.GetComponent<Text>().text = result;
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
                // Belongs to the widthCavity lookup only; the other three lookups fail without a
                // message.
                print("Key not found");
            }
        }

        #endregion
        
        /// <summary>
        /// Info button listener; opens the tutorial through SpecsViewController.
        /// </summary>
        void OnClickTutorialForms()
        {
            GUIManagerViewController.SpecsViewController.OpenTutorial();
        }



    }
}
