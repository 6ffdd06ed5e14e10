/*
 * Runs the simple-stair part of the modern panel. It hides or shows four size fields and the info
 * button, localizes their placeholders, and on submit validates them and calls
 * FilterHandler.FilterStairs as SIMPLE with width 0. ModernController decides when
 * ActivateInputField and DezactivateInputField run. A match moves the title scene to the
 * stair-models view and swaps the specification view for it. No match warns, clears isReadyToGo
 * and moves to SpecificationView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
public class ModernSimple_Controller : MonoBehaviour
{
    #region INPUT_FIELDS
    public InputField lenght;
    public InputField heigthFloorFloor;
    public InputField heigthFloorCeiling;
    public InputField lenghtCavity;
    public InputField widthCavity;

    #endregion

    public Button infoButton;

    #region INSTANCES
    public Enums.FamilyType familySelected;
    int stairIndexSelected;
    static ModernSimple_Controller modernSimple_Controller;
    #endregion

    public static ModernSimple_Controller Instance
    {
        get
        {
            // The result is cached after the first FindObjectOfType search. Unity's == makes a
            // destroyed instance look null, which triggers a new search, and the getter returns
            // null when none is active.
            if (modernSimple_Controller == null)
            {
                modernSimple_Controller = FindObjectOfType<ModernSimple_Controller>();

            }
            return modernSimple_Controller;
        }
    }

    public Enums.FamilyType Familyselected { set => familySelected = value; }
  
    void Start()
    {
        // The info button is hidden along with the fields, so the tutorial opens only after
        // ActivateInputField.
        infoButton.onClick.AddListener(() =>
            GUIManagerViewController.SpecsViewController.OpenTutorial());
    }

    public void ShowModernClasicSimpleView()
    {

        // The panel opens hidden; ModernController activates it when the simple stair is clicked.
        DezactivateInputField();
        ChangeLanguageModernClasicView();
    }

    public void ActivateInputField()
    {
        // The family is re-read on every activation as well as on submit, so it follows the family
        // view's current index.
        familySelected =
            (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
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

    /// <summary>
    /// Clears text only; field visibility is unchanged.
    /// </summary>
    public void ResetInputFieldsModerClasicSimple()
    {
        lenghtCavity.text = string.Empty;
        widthCavity.text = string.Empty;
        heigthFloorCeiling.text = string.Empty;
        lenght.text = string.Empty;
    }

    public void FilterStairAndGoToStairView()
    {
        Debug.Log("FILTERING SIMPLE");
        familySelected =
            (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

        // The first invalid field stops the chain, so only its notice shows. For example, "abc" in
        // lenght yields ZeroNotificationUser, and the cavity fields are not checked.
        if (CheckInputValidity(lenght) &&
            CheckInputValidity(heigthFloorCeiling) &&
            CheckInputValidity(lenghtCavity) &&
            CheckInputValidity(widthCavity))
        {
            
            // This panel has no width field and sends 0 for it. Each double.Parse reads text
            // already accepted by double.TryParse, so it does not throw.
            FilterHandler.Instance.FilterStairs(
                Enums.StairType.SIMPLE,
                double.Parse(lenght.text),
                0,
                double.Parse(heigthFloorCeiling.text),
             
                double.Parse(lenghtCavity.text),
                double.Parse(widthCavity.text));
            if (FilterHandler.Instance.filteredStairs.Count > 0)
            {
                // isReadyToGo is set before MoveToRight, and the specification view is hidden
                // after the move.
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);
                
                GUIManagerViewController.SpecsViewController.HideSpecificationView();
                GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
            }
            else
            {
                NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
            }
        }
        else
        {
            // No filter call happens on invalid input; the title panel's CurentView is pointed
            // back at SpecificationView.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
               TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
            return;
        }
    }
    /// <summary>
    /// Accepts values in (0, 9999]. Empty text triggers the enter-specifications notice;
    /// non-numeric text the number notice.
    /// </summary>
    public bool CheckInputValidity(InputField input)
    {
        double doubleContent;

        // Worked values: "1" and "9999" pass, while "0", "-3" and "10000" fail with
        // ZeroNotificationUser.
        if (input.text == string.Empty)
        {
            NotificationCenter.Instance.EnterSpecificationsNotificationUser();
            return false;
        }
        if (!double.TryParse(input.text, out doubleContent) || doubleContent == 0 || doubleContent < 0 || doubleContent > 9999)
        {
            NotificationCenter.Instance.ZeroNotificationUser();
            return false;
        }
        return true;
    }

    private void ChangeLanguageModernClasicView()
    {
        LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
        LanguageManager.Instance.LoadLanguage();
        string result;

        // Keys are looked up one by one, so a missing key leaves its placeholder unchanged. Only a
        // missing widthCavity prints "Key not found".
        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out result))
        {
            lenght.placeholder.gameObject.GetComponent<Text>().text = result;
        }

        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out result))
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
            print("Key not found");
        }
    }
}
}
