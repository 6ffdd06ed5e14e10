/*
 * Handles the loft-ladder specification panel. It localizes the placeholders of four size fields,
 * and on submit validates them and runs FilterHandler.FilterStairs as a SIMPLE stair with width 0.
 * A stair turn that is still UNDEFINED is set to RIGHT first. With at least one match it hides the
 * specification view, shows the stair-models view and moves the title scene there. With none it
 * warns, clears isReadyToGo and moves to SpecificationView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
public class LoftLaddersController : MonoBehaviour
{

    #region INPUT_FIELDS
    public InputField length;
    public InputField heigthFloorFloor;
    public InputField heigthFloorCeiling;
    public InputField lenghtCavity;
    public InputField widthCavity;

    #endregion

    public Button infoButton;

    #region INSTANCES
    public Enums.FamilyType familySelected;
    static LoftLaddersController loftLaddersController;
    #endregion

    public static LoftLaddersController InstanceLoftLadders
    {
        get
        {
            // Unity's == makes a destroyed instance look null, which triggers a new
            // FindObjectOfType search; the getter returns null when no active instance exists.
            if (loftLaddersController == null)
            {
                loftLaddersController = FindObjectOfType<LoftLaddersController>();

            }
            return loftLaddersController;
        }
    }

    public Enums.FamilyType Familyselected { set => familySelected = value; }

    void Start()
    {
        infoButton.onClick.AddListener(() =>
            GUIManagerViewController.SpecsViewController.OpenTutorial());
    }

    /// <summary>
    /// Only localizes placeholders; nothing here hides or shows fields.
    /// </summary>
    public void ShowLoftLaddersStairView()
    {
        ChangeLanguageLoftladdersView();
    }

    public void FiltredLoftLaddersStairs()
    {
        // The default is written into the shared SpecsViewController, so StairTurn stays RIGHT for
        // any later reader.
        if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.UNDEFINED)
        {
            GUIManagerViewController.SpecsViewController.StairTurn =
                Enums.StairTurned.RIGHT;
        }

        familySelected =
            (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

        // The chain stops at the first failing field, so only one notice shows per attempt.
        if (CheckInputValidity(length) &&
            CheckInputValidity(heigthFloorCeiling) &&
            CheckInputValidity(lenghtCavity) &&
            CheckInputValidity(widthCavity))
        {
            
            // This panel has no width field and sends 0 in that position. Each parse reads text
            // that double.TryParse just accepted with the same culture, so it cannot throw.
            FilterHandler.Instance.FilterStairs(
                Enums.StairType.SIMPLE,
                double.Parse(length.text),
                0,
                double.Parse(heigthFloorCeiling.text),
               
                double.Parse(lenghtCavity.text),
                double.Parse(widthCavity.text));
            if (FilterHandler.Instance.filteredStairs.Count > 0)
            {

                // Here the views are switched before isReadyToGo is set and MoveToRight is called.
                GUIManagerViewController.SpecsViewController.HideSpecificationView();
                GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);

            }
            else
            {
                NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                // An empty result still calls MoveToRight, with SpecificationView as the target.
                TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.SpecificationView);
            }
        }
        else
        {
            // Invalid input makes no filter call, so this method leaves filteredStairs untouched.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
               TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
            return;
        }

    }

    /// <summary>
    /// Same rules as the other panels: non-empty and in (0, 9999]. Non-numeric text shows the
    /// number notice.
    /// </summary>
    private bool CheckInputValidity(InputField input)
    {
        double doubleContent;

        // Example: "2500" passes, "0" or "12000" gives ZeroNotificationUser, and empty text gives
        // the enter-specifications notice.
        if (input.text == string.Empty)
        {
            NotificationCenter.Instance.EnterSpecificationsNotificationUser();
            return false;
        }
        if (!double.TryParse(input.text, out doubleContent) || doubleContent == 0 || doubleContent <= 0 || doubleContent > 9999)
        {
            NotificationCenter.Instance.ZeroNotificationUser();
            return false;
        }
        return true;
    }

    private void ChangeLanguageLoftladdersView()
    {
        LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
        LanguageManager.Instance.LoadLanguage();
        string result;

        // A missing key leaves the old placeholder text, and "Key not found" prints only for a
        // missing widthCavity.
        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out result))
        {
            length.placeholder.gameObject.GetComponent<Text>().text = result;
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
