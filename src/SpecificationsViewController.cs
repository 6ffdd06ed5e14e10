/*
 * Runs the specification step of the stair configurator. It opens the panel for the family picked
 * in the family view and sets the view's texts in the current language. On Next it hands control
 * to that family's filter controller, which leads on to the stair list. ShowSpecificationView
 * reads the family index and turns on one of five panels. GoToNextScene reads the sub-type
 * (SIMPLE, TURNANTA, U_SHAPE) from the family controller and dispatches on it, and
 * HideSpecificationView steps back, one panel at a time for CLASSIC. familySelected,
 * stairIndexSelected and stairTurn are the shared state, and ChangeTypeOfTurn writes the turn side
 * into every unfiltered stair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Dalnolor
{
    public class SpecificationsViewController : MonoBehaviour
    {
        /// <summary>
        /// Family currently shown, copied from the family view's index in ShowSpecificationView;
        /// every switch in this class branches on it, so it must be set before GoToNextScene,
        /// HideSpecificationView or ChangeTypeOfTurn run.
        /// </summary>
        [SerializeField]
        private Enums.FamilyType familySelected;
        public Text descriptionText;
        public Text nextButtonText;
        public Text backButtonText;
        public Text titleInstructionsText;
        public Text dowloadInfoTextButton;
        public Text descriptionInstructionsText;
        public Text withRailing;
        public Text withoutRailing;

        public GameObject modernPanel;
        public GameObject classicPanel;
        public GameObject spiralPanel;
        public GameObject loftLaddersPanel;
        public GameObject spaceSaverPanel;
        /// <summary>
        /// Tutorial backgrounds indexed by the FamilyType value, so the array needs one sprite per
        /// family in enum order.
        /// </summary>
        public Sprite[] infobackground;
        public GameObject infoTutorialPanel;

        public Button backButton;
        public Button infoMeasureButton;
        /// <summary>
        /// Sub-type read from the family controller inside GoToNextScene; SPIRAL and LOFTLADDERS do
        /// not write it, so it keeps its last value for them.
        /// </summary>
        [SerializeField]
        private Enums.StairType stairIndexSelected;

        /// <summary>
        /// Turn side last chosen through ChangeTypeOfTurn or ChangeTypeOfTurn_UShape.
        /// </summary>
        [SerializeField]
        private Enums.StairTurned stairTurn;

        public Enums.FamilyType Familyselected
        {
            set
            {
                this.familySelected = value;
            }
            get
            {
                return this.familySelected;
            }
        }
        public Enums.StairType StairIndexSelected
        {
            get
            {
                return stairIndexSelected;
            }
        }

        public Enums.StairTurned StairTurn
        {
            get
            {
                return stairTurn;
            }
            set
            {
                stairTurn = value;
            }
        }

        /// <summary>
        /// Wires the two buttons once, when Unity first enables the object.
        /// </summary>
        void Start()
        {
            // Back first runs the step-back logic of HideSpecificationView and then asks the
            // family view to show itself, whichever branch was taken.
            backButton.onClick.AddListener(() =>
            {
                HideSpecificationView();
                GUIManagerViewController.FamilyModelViewController.ShowFamilyModelView();
            });

            // Opens the measuring guide in the system browser or viewer through
            // Application.OpenURL.
            infoMeasureButton.onClick.AddListener(() =>
            {
                Application.OpenURL("http://media.stairdesigner.example/files/stair-dimensions.pdf");
            });
        }

        public void OpenTutorial()
        {
            infoTutorialPanel.SetActive(true);
            // The enum value doubles as the sprite index; for example, if a family's value is 2,
            // the third sprite is used.
            infoTutorialPanel.GetComponent<UnityEngine.UI.Image>().sprite = infobackground[(int)this.familySelected];
        }

        /// <summary>
        /// Next button handler: routes to the filter-and-show method of the controller that matches
        /// the family and, where one exists, the sub-type. Any sub-type a family does not handle
        /// falls to CheckSelectedModelsStair, which alerts and blocks navigation only for NONE.
        /// </summary>
        public void GoToNextScene()
        {           
            switch (this.familySelected)
            {
                case Enums.FamilyType.MODERN:
                {
                   
                    // The controller's integer id is cast straight to StairType, so its numbering
                    // must match the enum.
                    this.stairIndexSelected = (Enums.StairType)ModernController.InstanceModernClassicController.SimpleOrTurnataIdSelected;
                    
                    Debug.Log("GoToNextScene(): " + this.stairIndexSelected);
                     switch(this.stairIndexSelected)
                    {
                        case Enums.StairType.SIMPLE:
                        {
                            ModernSimple_Controller.Instance.FilterStairAndGoToStairView();
                            break;
                        }
                        case Enums.StairType.TURNANTA:
                        {
                            ModernTurnanta_Controller.Instance.FiltredTurnantaByValuesStairModels();
                            break;
                        }
                        case Enums.StairType.U_SHAPE:
                        {
                            ModernUShape_Controller.Instance.FiltredUShapeByValuesStairModels();
                            break;
                        }
                        // Reached for NONE or any other value: with NONE the user is alerted and
                        // isReadyToGo is cleared; otherwise it only sets isReadyToGo and no filter
                        // runs.
                        default:
                        {
                            this.CheckSelectedModelsStair();
                            break;
                        }
                    }
                    break;
                }

                // CLASSIC has two stages inside one panel: first the TypeStair panel, then the
                // ClassicStairs panel. Next advances from the first to the second, and only from
                // the second does it filter. If neither is active in the hierarchy, nothing
                // happens.
                case Enums.FamilyType.CLASSIC:
                {
                    // The second stage opens only once SelectedType is true; otherwise the user
                    // gets a notification and stays on the type panel.
                    if (ClasicController.InstanceClassicController.TypeStair.activeInHierarchy == true)
                    {
                        if (ClasicController.InstanceClassicController.SelectedType == true)
                        {
                            ClasicController.InstanceClassicController.ShowClassicView();
                        }
                        else
                        {
                            // Display a message.
                            NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                        }
                    }
                    else if (ClasicController.InstanceClassicController.ClassicStairs.activeInHierarchy == true)
                    {
                        // Display the next view which is the Filtred Classic Stairs
                        this.stairIndexSelected = (Enums.StairType)ClasicController.InstanceClassicController.SimpleOrTurnataIdSelected;

                        // Unlike MODERN, the classic dispatch goes through FilterClassicStairs by
                        // name, and there is no U_SHAPE case, so a U_SHAPE id ends up in the
                        // default branch.
                        switch (this.stairIndexSelected)
                        {
                            case Enums.StairType.SIMPLE:
                            { 
                                this.FilterClassicStairs("Simple");
                                break;
                            }
                             
                            case Enums.StairType.TURNANTA:
                            {
                                this.FilterClassicStairs("Turnata");
                                break;
                            }
                             
                            default:
                            {
                                this.CheckSelectedModelsStair();
                                break;
                            }
                             
                        }
                    }
                    break;
                }

                // SPIRAL and LOFTLADDERS have no sub-type choice and go straight to their filter.
                case Enums.FamilyType.SPIRAL:
                {
                    SpiralStairController.InstanceSpiral.FilterStairSpiralAndGoToStairView();
                    break;
                }

                case Enums.FamilyType.LOFTLADDERS:
                {
                    LoftLaddersController.InstanceLoftLadders.FiltredLoftLaddersStairs();
                    break;
                }

                // Same pattern as MODERN, reading the id from SpaceSaverController, with only
                // SIMPLE and TURNANTA handled.
                case Enums.FamilyType.SPACESAVER:
                {
                    this.stairIndexSelected = (Enums.StairType)SpaceSaverController.InstanceSpaceSaverController.SimpleOrTurnataIdSelectedSpaceSaver;
                    switch (this.stairIndexSelected)
                    {
                        case Enums.StairType.SIMPLE:
                        {
                            SpaceSaverSimple_Controller.InstanceSpaceSaverSimple.FilterStairAndGoToStairView();
                            break;
                        }

                        case Enums.StairType.TURNANTA:
                        {
                            SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.FiltredTurnantaByValuesStairModels();
                            break;
                        }

                        default:
                        {
                            CheckSelectedModelsStair();
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Matches the type string exactly and case-sensitively; only "Simple" and "Turnata" do
        /// anything, and any other string is ignored.
        /// </summary>
        public void FilterClassicStairs(string Type)
        {
            switch(Type)
            {
                case "Simple":
                {
                    ClasicSimple_Controller.Instance.FilterStairAndGoToStairView();
                    break;
                }
                
                case "Turnata":
                {
                    ClasicTurnanta_Controller.Instance.FiltredTurnantaByValuesStairModels();
                    break;
                }
            }
        }

        /// <summary>
        /// Entry point from the family view: activates this view, slides the title bar and marks
        /// this as the current view. It then opens the chosen family's panel and applies the
        /// language texts last. Only the matching panel is switched on here, and
        /// HideSpecificationView is what turns all five off.
        /// </summary>
        public void ShowSpecificationView()
        {
         
            this.gameObject.SetActive(true);

            // isReadyToGo is set before MoveToRight, the same order used before every title move
            // in this class.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;

            // The integer index is cast to FamilyType, so the family view's numbering must follow
            // the enum order.
            this.familySelected = (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

            
            switch (this.familySelected)
            {
                case Enums.FamilyType.MODERN:
                {
                    modernPanel.SetActive(true);
                    ModernController.InstanceModernClassicController.ShowModernClassicView();
                    break;
                }

                case Enums.FamilyType.CLASSIC:
                {
                    classicPanel.SetActive(true);
                    ClasicController.InstanceClassicController.ShowClassicTypeOfStairs();
                    break;
                }

                case Enums.FamilyType.SPIRAL:
                {
                    spiralPanel.SetActive(true);
                    SpiralStairController.InstanceSpiral.ShowspiralStairView();
                    break;
                }

                case Enums.FamilyType.LOFTLADDERS:
                {
                    loftLaddersPanel.SetActive(true);
                    LoftLaddersController.InstanceLoftLadders.ShowLoftLaddersStairView();
                    break;
                }

                case Enums.FamilyType.SPACESAVER:
                {
                    spaceSaverPanel.SetActive(true);
                    SpaceSaverController.InstanceSpaceSaverController.ShowSpaceSaverView();
                    break;
                }
            }
            // Runs after the family is known, because the description key depends on it.
            this.ChangeLanguageSpecidicationsView();
        }

        /// <summary>
        /// Back navigation in three cases. On CLASSIC's type panel it leaves the view entirely. On
        /// CLASSIC's stairs panel it returns to the type panel and stays in this view. Any other
        /// state closes the view, turns off all panels and slides the title bar left.
        /// </summary>
        public void HideSpecificationView()
        {
            // Checking TypeStair before ClassicStairs decides which classic stage counts as
            // current when both report active.
            if(this.familySelected == Enums.FamilyType.CLASSIC && ClasicController.InstanceClassicController.TypeStair.activeInHierarchy == true)
            {
                // Go back from Type panel to First View
                this.HideStairPanelClassicView();
                GUIManagerViewController.FamilyModelViewController.ShowFamilyModelView();
            }
            else if (this.familySelected == Enums.FamilyType.CLASSIC && ClasicController.InstanceClassicController.ClassicStairs.activeInHierarchy == true)
            {
                //Go back from Stairs portrait panel to Type Panel
                ClasicController.InstanceClassicController.ShowClassicTypeOfStairs();
                // Resets the classic sub-views' positions so the stairs panel starts from its
                // initial layout the next time Next opens it.
                ClasicController.InstanceClassicController.ResetPositionModerClasicSimpleAndTurnanta();
            }
            else
            {

                // Every family panel is turned off, not only the current one, so the next
                // ShowSpecificationView starts with only its own panel active.
                this.gameObject.SetActive(false);

                // Desable all the panels
                modernPanel.SetActive(false);
                classicPanel.SetActive(false);
                spiralPanel.SetActive(false);
                loftLaddersPanel.SetActive(false);
                spaceSaverPanel.SetActive(false);

                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToLeft(Enums.ViewsNames.SpecificationView);

                // Only MODERN and SPACESAVER reset their sub-view positions here; CLASSIC resets
                // in its own branches above, and SPIRAL and LOFTLADDERS have no reset.
                switch (this.familySelected)
                {
                    case Enums.FamilyType.MODERN:
                    {
                        ModernController.InstanceModernClassicController.ResetPositionModerClasicSimpleAndTurnanta();
                        break;
                    }

                    case Enums.FamilyType.SPACESAVER:
                    {
                        SpaceSaverController.InstanceSpaceSaverController.ResetPositionSpaceSaverSimpleAndTurnanta();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the classic type stage: turns off the type panel and the classic panel, resets
        /// the positions, and turns off the object held by
        /// GUIManagerViewController.SpecsViewController.
        /// </summary>
        public void HideStairPanelClassicView()
        {
            ClasicController.InstanceClassicController.TypeStair.SetActive(false);
            classicPanel.SetActive(false);
            ClasicController.InstanceClassicController.ResetPositionModerClasicSimpleAndTurnanta();
            GUIManagerViewController.SpecsViewController.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the turn side for turning stairs: 0 means LEFT, 1 means RIGHT, and any other value
        /// changes nothing. The side is written into every stair of FilterHandler's unfiltered
        /// list, stored in stairTurn, and then the family's turning controller refreshes its
        /// arrows.
        /// </summary>
        public void ChangeTypeOfTurn(int typeTurn)
        {
            // A reference to the handler's own list, so the loops below change the shared Stair
            // objects and not copies of them.
            List<Stair> unfilteredStairs = FilterHandler.Instance.unfilteredStairs;

            switch (typeTurn)
            {
                case 0:
                {
                    for (int i = 0; i < unfilteredStairs.Count; i++)
                    {
                        unfilteredStairs[i].TurnType = Enums.StairTurned.LEFT;
                    }
                    // Stored before the controller call, so a read of StairTurn during that call
                    // already sees LEFT.
                    this.stairTurn = Enums.StairTurned.LEFT;
                    // LOFTLADDERS has no case, so for it only the stair data and the field change.
                    switch (this.familySelected)
                    {
                        case Enums.FamilyType.MODERN:
                        {
                            ModernTurnanta_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                            break;
                        }
                        case Enums.FamilyType.CLASSIC:
                        {   
                            ClasicTurnanta_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                            break;
                        }
                        case Enums.FamilyType.SPACESAVER:
                        {
                            SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.ActivateLeftOrRightArrowStairTurnSP();
                            break;
                        }
                        case Enums.FamilyType.SPIRAL:
                        {
                            SpiralStairController.InstanceSpiral.ActivateLeftOrRightArrowStairTurnSPC();
                            break;
                        }
                    }
                }break;

                // Mirror of case 0 with RIGHT; an empty list just skips the loop.
                case 1:
                {
                    for (int i = 0; i < unfilteredStairs.Count; i++)
                    {
                        unfilteredStairs[i].TurnType = Enums.StairTurned.RIGHT;
                    }
                    this.stairTurn = Enums.StairTurned.RIGHT;
                    switch (this.familySelected)
                    {
                        case Enums.FamilyType.MODERN:
                        {
                            ModernTurnanta_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                            break; 
                        }
                        case Enums.FamilyType.CLASSIC:
                        {
                            ClasicTurnanta_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                            break;
                        }
                        case Enums.FamilyType.SPACESAVER:
                        {
                            SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.ActivateLeftOrRightArrowStairTurnSP();
                            break;
                        }
                        case Enums.FamilyType.SPIRAL:
                        {
                            SpiralStairController.InstanceSpiral.ActivateLeftOrRightArrowStairTurnSPC();
                            break;
                        }
                    }
                }break;
            }
        }

        /// <summary>
        /// U-shape variant of ChangeTypeOfTurn: same 0/1 mapping and list update, but it always
        /// refreshes the modern U-shape controller, whatever the family.
        /// </summary>
        public void ChangeTypeOfTurn_UShape(int typeTurn)
        {
            List<Stair> unfilteredStairs = FilterHandler.Instance.unfilteredStairs;

            switch (typeTurn)
            {
                case 0:
                {
                    for (int i = 0; i < unfilteredStairs.Count; i++)
                    {
                        unfilteredStairs[i].TurnType = Enums.StairTurned.LEFT;
                    }
                    this.stairTurn = Enums.StairTurned.LEFT;
                    ModernUShape_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                  
                }
                break;

                case 1:
                {
                    for (int i = 0; i < unfilteredStairs.Count; i++)
                    {
                        unfilteredStairs[i].TurnType = Enums.StairTurned.RIGHT;
                    }
                    this.stairTurn = Enums.StairTurned.RIGHT;
                    ModernUShape_Controller.Instance.ActivateLeftOrRightArrowStairTurn();
                }
                break;
            }
        } 

        /// <summary>
        /// Guard for a missing sub-type. With NONE it shows a notification, sets isReadyToGo to
        /// false and returns false; for any other value it sets isReadyToGo to true and returns
        /// true. The flag is written in both cases, so the last call decides it.
        /// </summary>
        public bool CheckSelectedModelsStair()
        {
            if (this.stairIndexSelected == Enums.StairType.NONE)
            {
                NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                return false;
            }
            else
            {
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                return true;
            }
        }

        /// <summary>
        /// Loads the specification view's strings and copies each one found into its Text. A
        /// missing key leaves that Text unchanged, and only a missing "withoutRailing" key is
        /// reported in the log.
        /// </summary>
        private void ChangeLanguageSpecidicationsView()
        {
            // CurrentView is set before LoadLanguage, so the strings loaded belong to this view.
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();
            
            // CLASSIC shows the railing description under the key "railingDescription"; every
            // other family uses "description".
            switch (this.Familyselected)
            {
                case Enums.FamilyType.CLASSIC:
                {
                    this.ChangeDescriptionLanguageText("railingDescription");
                    break;
                }
                default:
                {
                    this.ChangeDescriptionLanguageText("description");
                    break;
                }
            }

            // Reused as the out target for each lookup; it is only read after a successful
            // TryGetValue.
            string currentValueFromDic;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out currentValueFromDic))
            {
                this.nextButtonText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("backbutton", out currentValueFromDic))
            {
                this.backButtonText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("instructionTitle", out currentValueFromDic))
            {
                this.titleInstructionsText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("infoButton", out currentValueFromDic))
            {
                this.dowloadInfoTextButton.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("instructionDescriptions", out currentValueFromDic))
            {
                this.descriptionInstructionsText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("withRailing", out currentValueFromDic))
            {
                this.withRailing.text = currentValueFromDic;
            }

            // This else belongs only to the last lookup, so failures of the earlier keys are
            // silent.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("withoutRailing", out currentValueFromDic))
            {
                this.withoutRailing.text = currentValueFromDic;
            }
            else
            {
                print("Key not found");
            }
        }

        /// <summary>
        /// Sets descriptionText from a single key. It reloads the view's language itself, so
        /// callers can use it on its own; when called from ChangeLanguageSpecidicationsView, the
        /// language loads twice.
        /// </summary>
        public void ChangeDescriptionLanguageText(string languageKey)
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();

            string currentValueFromDic;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue(languageKey, out currentValueFromDic))
            {
                this.descriptionText.text = currentValueFromDic;
            }
        }
    }
}
