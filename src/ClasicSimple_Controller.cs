using Enums;
using Dalnolor;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor{
    /// <summary>
    /// This class contains methdos executes on the specification of classis view scene 
    /// </summary>
    public class ClasicSimple_Controller : MonoBehaviour
	{
        public InputField lenght;
        public InputField heigthFloorFloor;
        public InputField heigthFloorCeiling;
        public InputField lenghtCavity;
        public InputField widthCavity;


        /// <summary>
        /// The familly that contains this classe
        /// </summary>
        public FamilyType familySelected;
        /// <summary>
        /// The index selected from family Model
        /// </summary>
        int stairIndexSelected;



        private static ClasicSimple_Controller clasicSimpleController;

        public static ClasicSimple_Controller Instance
        {
            get
            {
                if (!clasicSimpleController)
                {
                    clasicSimpleController = FindObjectOfType(typeof(ClasicSimple_Controller)) as ClasicSimple_Controller;
                }

                return clasicSimpleController;
            }
        }

        public FamilyType Familyselected
        {
            set
            {
                familySelected = value;
            }
        }

        /// <summary>
        /// The info button give notification user to help him to understood specification
        /// </summary>
        public Button infoButton;

        // Start is called before the first frame update
        void Start()
        {
            
            infoButton.onClick.AddListener(() =>
            {
                GUIManagerViewController.SpecsViewController.OpenTutorial();
            });
        }
        /// <summary>
        /// Hide the input fields and translate their placeholders
        /// </summary>
        public void ShowModernClasicSimpleView()
        {     
            DezactivateInputField();
            ChangeLanguageModernClasicView();
        }

        /// <summary>
        /// Activeate the input fields to edit
        /// </summary>
        public void ActivateInputField()
        {
            // The family index is cast straight to FamilyType, so the enum order must match the
            // family index order.
            familySelected = (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            // heigthFloorFloor is never shown here; its value goes to the filter as 0.
            lenght.gameObject.SetActive(true);
            infoButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Deactivate the input fields to edit
        /// </summary>
        public void DezactivateInputField()
        {
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            lenght.gameObject.SetActive(false);
            infoButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resert Input fields text 
        /// </summary>
        public void ResetInputFieldsModerClasicSimple()
        {
            lenghtCavity.text = string.Empty;
            widthCavity.text = string.Empty;
            heigthFloorCeiling.text = string.Empty;
            lenght.text = string.Empty;
        }

        /// <summary>
        /// This method filters the stair models and goes to the stair models view
        /// </summary>
        public void FilterStairAndGoToStairView()
        {
            familySelected = (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
            //Verify all specs
            if( CheckInputValidity(lenght) && CheckInputValidity(heigthFloorCeiling) && CheckInputValidity(lenghtCavity) && CheckInputValidity(widthCavity))
            {
                //Show Stair Models View

                bool classicWithRailing = ClasicController.InstanceClassicController.classicWithRailing;
                // CheckInputValidity has parsed the same text in the same culture, so these parses succeed.
                FilterHandler.Instance.FilterClassic(classicWithRailing, Enums.StairType.SIMPLE, double.Parse(lenght.text), 0, double.Parse(heigthFloorCeiling.text), double.Parse(lenghtCavity.text), double.Parse(widthCavity.text));

                //Verify if exist a stair to show 
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    //Mutam la dreapta control bara portocie
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);

                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                    if (GUIManagerViewController.SpecsViewController.gameObject)
                    {
                        GUIManagerViewController.SpecsViewController.gameObject.SetActive(false);
                    }
                }
                else
                {
                    //Alert Pop Up user
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    //Scenaa controller control bara de la fel
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                }
            }
            else
            {
                //Scenaa controller control bara de la fel
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                // Failed validation pins the title panel to the specification view.
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
            }
        }
        /// <summary>
        /// Check input filde validity verify emty notification, zero notification and grater that 9999
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool CheckInputValidity(InputField input)
        {
            if (input.text == string.Empty)
            {
                NotificationCenter.Instance.EnterSpecificationsNotificationUser();
                return false;
            }
            else
            {
                double inputText;
                // The accepted range is 0 < value <= 9999; for example 9999 passes and 10000, -5 or
                // text that is not a number raise the zero warning.
                if (!double.TryParse(input.text, out inputText) || inputText == 0 || inputText < 0 || inputText > 9999)
                {
                    //alert pop up notification
                    NotificationCenter.Instance.ZeroNotificationUser();
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #region set up language 
        private void ChangeLanguageModernClasicView()
        {
            // LoadLanguage is called after setting the view so the dictionary holds this view's
            // keys.
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
            LanguageManager.Instance.LoadLanguage();

            string textFromList;
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out textFromList))
            {
                lenght.placeholder.gameObject.GetComponent<Text>().text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out textFromList))
            {
                heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenghtCavity", out textFromList))
            {
                lenghtCavity.placeholder.gameObject.GetComponent<Text>().text = textFromList;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("widthCavity", out textFromList))
            {
                widthCavity.placeholder.gameObject.GetComponent<Text>().text = textFromList;
            }
            else
            {
                print("Key not found");
            }
        }
        #endregion
    }
}
