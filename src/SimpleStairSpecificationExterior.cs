/*
 * Drives the exterior simple-stair form. It has four numeric input fields and an info button, all
 * hidden at Start and shown through ActivateInputField. ChangeLanguagSimpleStairExteriorView fills
 * the field placeholders from the dictionary loaded for the exterior-specifications view.
 * FilterStairSimpleAndGoToStairView checks each field with CheckInputValidity and passes the
 * parsed numbers to FilterHandler. It moves on to the stair model view only when the filter leaves
 * at least one stair, and otherwise keeps the form on screen. Other controllers reach the
 * component through a lazily found static instance.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class SimpleStairSpecificationExterior : MonoBehaviour
    {
        public InputField lenght, heigthFloorCeiling, lenghtCavity, widthCavity;
        public Button infoButton;
        public GameObject infoTutorialPanel;
        FamilyType familySelected;
        static SimpleStairSpecificationExterior simpleStairSpecificationExterior;
        /// <summary>
        /// The first access scans the scene with FindObjectOfType and caches the result. If no
        /// active instance exists, the getter returns null and searches again on the next call. A
        /// destroyed instance compares equal to null under Unity's overloaded ==, so it is also
        /// looked up again.
        /// </summary>
        public static SimpleStairSpecificationExterior InstanceSimpleStairSpecificationExterior
        {
            get
            {
                if (simpleStairSpecificationExterior == null)
                {
                    simpleStairSpecificationExterior = FindObjectOfType<SimpleStairSpecificationExterior>();
                }
                return simpleStairSpecificationExterior;
            }
        }

        private void Start()
        {
            // Hiding the fields first keeps the form closed until ActivateInputField is called.
            // The click listener is added only here, because Unity runs Start once per component.
            DezactivateInputField();
            ButtonListener();
        }
        public void ActivateInputField()
        {
            lenghtCavity.gameObject.SetActive(true);
            widthCavity.gameObject.SetActive(true);
            heigthFloorCeiling.gameObject.SetActive(true);
            lenght.gameObject.SetActive(true);
            infoButton.gameObject.SetActive(true);

        }
        public void DezactivateInputField()
        {
            lenghtCavity.gameObject.SetActive(false);
            widthCavity.gameObject.SetActive(false);
            heigthFloorCeiling.gameObject.SetActive(false);
            lenght.gameObject.SetActive(false);
            infoButton.gameObject.SetActive(false);
        }
        public void ChangeLanguagSimpleStairExteriorView()
        {
            // CurrentView is assigned before LoadLanguage runs, and the lookups below read
            // CurrentLanguage after that load.
            LanguageManager.Instance.CurrentView = ViewsNames.SpecificationsExteriorStairs;
            LanguageManager.Instance.LoadLanguage();
            string word;

            // Each key is looked up on its own, and a missing key leaves that placeholder's text
            // as it was. Only a missing widthCavity key is printed, because the else belongs to
            // the last lookup alone. Each placeholder needs a Text component, or GetComponent
            // returns null.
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
            infoButton.onClick.AddListener(delegate { GUIManagerViewController.SpecificationExteriorStair.OpenTutorial(); });
        }
        public void FilterStairSimpleAndGoToStairView()
        {
            familySelected = (FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
            // The && chain stops at the first invalid field, so the user sees a single notice. For
            // example, an empty lenght shows only the empty-field notice, even when the other
            // fields are also wrong.
            if (CheckInputValidity(lenght) && CheckInputValidity(heigthFloorCeiling) && CheckInputValidity(lenghtCavity) && CheckInputValidity(widthCavity))
            {
                // Each text has just passed double.TryParse with the same default culture and
                // styles, so double.Parse accepts it here. The second numeric argument is the
                // literal 0.
                FilterHandler.Instance.FilterStairsExteriorSimple(Enums.StairType.SIMPLE, double.Parse(lenght.text), 0, double.Parse(heigthFloorCeiling.text), double.Parse(lenghtCavity.text), double.Parse(widthCavity.text));
                // Success is judged by the count of FilterHandler.filteredStairs after the call.
                // An empty list shows a warning and moves the title scene back to this form.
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
                // Invalid input moves nothing. The ready flag is cleared and the title panel's
                // current view is pointed back at this form, without calling MoveToRight.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
   
                    TitlePanelController.InstanceTitlePanelController.CurentView = ViewsNames.SpecificationsExteriorStairs;
            }
        }
        /// <summary>
        /// Same rules as the other screens: empty gives one notice, and a value of 0 or less, or
        /// above 9999, or non-numeric text, gives the zero notice.
        /// </summary>
        public bool CheckInputValidity(InputField input)
        {
            // The empty test comes first so empty text gets its own notice instead of the
            // parse-failure one. TryParse without a provider reads the text with the current
            // culture's number format.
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
