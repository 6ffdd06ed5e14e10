/*
 * Backs the interior spiral-stair form. It shows the current turn direction on the arrow and model
 * sprites, localizes three input placeholders, and turns valid input into a spiral filter. The
 * direction lives in GUIManagerViewController.SpecsViewController.StairTurn, which
 * ActivateLeftOrRightArrowStairTurnSPC only reads, so it must be set there before the sprites are
 * refreshed. FilterStairSpiralAndGoToStairView validates height, cavity length and cavity width,
 * then calls FilterHandler.FilterStairsSpiral. It advances to the stair model view only if stairs
 * remain. A static getter finds and caches the scene instance.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;


namespace Dalnolor
{
    public class SpiralStairController : MonoBehaviour
    {

        public InputField heigthFloorFloor;
        public InputField heigthFloorCeiling;
        public InputField lenghtCavity;
        public InputField widthCavity;
        public Button left;
        public Button right;
        public Button nextButton;
        public Button infoButton;
        public Sprite[] higlightedImageLeftRight;
        public Sprite[] left_rightStairSpiral;
        /// <summary>
        /// Write-only property that forwards the value to the public familySelected field.
        /// </summary>
        public FamilyType Familyselected { set { familySelected = value; } }
        public FamilyType familySelected;
        public Image stairSpiralModelImage;
        public GameObject leftImg, rightImg;

        static SpiralStairController spiralController;
        /// <summary>
        /// The instance is looked up with FindObjectOfType on first use and cached. The getter
        /// returns null while no active instance exists, and a destroyed one is searched for again.
        /// </summary>
        public static SpiralStairController InstanceSpiral
        {
            get
            {
                if (spiralController == null)
                {
                    spiralController = FindObjectOfType<SpiralStairController>();
                }
                return spiralController;
            }
        }
        private void Start()
        {
            // The info button opens the tutorial through SpecsViewController, not through this
            // component.
            infoButton.onClick.AddListener(delegate { GUIManagerViewController.SpecsViewController.OpenTutorial(); });
        }
        public void ShowspiralStairView()
        {
            // Passes 1 to SpecsViewController.ChangeTypeOfTurn, then reloads the placeholders for
            // SpecificationView.
            GUIManagerViewController.SpecsViewController.ChangeTypeOfTurn(1);
            ChangeLanguageSpiralView();
        }
        public void ActivateLeftOrRightArrowStairTurnSPC()
        {
            // The arrow on the side that matches StairTurn gets higlightedImageLeftRight[1], and
            // the other arrow gets [0]. The model image takes left_rightStairSpiral[0] for LEFT
            // and [1] for RIGHT, so both arrays need at least two entries. Any other StairTurn
            // value changes no sprite.
            if (GUIManagerViewController.SpecsViewController.StairTurn == StairTurned.LEFT)
            {
                left.image.sprite = higlightedImageLeftRight[1];
                right.image.sprite = higlightedImageLeftRight[0];
                stairSpiralModelImage.sprite = left_rightStairSpiral[0];
            }
            else if (GUIManagerViewController.SpecsViewController.StairTurn == StairTurned.RIGHT)
            {
                left.image.sprite = higlightedImageLeftRight[0];
                right.image.sprite = higlightedImageLeftRight[1];
                stairSpiralModelImage.sprite = left_rightStairSpiral[1];
            }
        }
        public void FilterStairSpiralAndGoToStairView()
        {
            // Only these three fields are checked and filtered on. The && chain stops at the first
            // failure, so only one notice appears.
            if (CheckInputValidity(heigthFloorCeiling) && CheckInputValidity(lenghtCavity) && CheckInputValidity(widthCavity))
            {
                FilterHandler.Instance.FilterStairsSpiral(double.Parse(heigthFloorCeiling.text), double.Parse(lenghtCavity.text), double.Parse(widthCavity.text));
                // A non-empty filteredStairs after the call sends the user on. Here the
                // specification view is hidden and the model view shown before the ready flag is
                // set and MoveToRight is called.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(ViewsNames.StairsModelView);
                }
                else
                {
                    // No matching stairs: a warning is shown and the title scene is moved to
                    // SpecificationView with the ready flag cleared.
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(ViewsNames.SpecificationView);
                }
            }
            else
            {
                // Invalid input does not move the title scene. It only clears the ready flag and
                // points the title panel at SpecificationView.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;

                TitlePanelController.InstanceTitlePanelController.CurentView = ViewsNames.SpecificationView;
            }
        }
        /// <summary>
        /// Empty text gives the "enter specifications" notice. Values that are not positive or are
        /// above 9999 give the zero notice. For example, 0, -5 and 10000 are rejected and 9999 is
        /// accepted. Text that is not numeric gives the zero notice too.
        /// </summary>
        private bool CheckInputValidity(InputField input)
        {
            // Empty text is tested before parsing so it gets its own notice. TryParse reads the
            // text with the current culture's number format.
            if (input.text == string.Empty)
            {
                NotificationCenter.Instance.EnterSpecificationsNotificationUser();
                return false;
            }
            else if (!double.TryParse(input.text, out double valueUser) || valueUser == 0 || valueUser <= 0 || valueUser > 9999)
            {
                NotificationCenter.Instance.ZeroNotificationUser();
                return false;
            }
            else
                return true;
        }
        private void ChangeLanguageSpiralView()
        {
            // The view is set before LoadLanguage, and the lookups below read CurrentLanguage
            // after that load.
            LanguageManager.Instance.CurrentView = ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();

            string word;

            // A missing key leaves that placeholder unchanged. Only a miss on widthCavity is
            // printed, because the else belongs to the last lookup.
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
    }
}
