/*
 * Runs the turning-stair part of the modern panel. It shows or hides five size fields and the info
 * button, toggles whether the two turn buttons are interactable, and marks the chosen turn by
 * swapping button and model sprites. On submit it validates the fields and calls
 * FilterHandler.FilterStairs as TURNANTA. ShowModernClasicTurnantaView calls ChangeTypeOfTurn(1),
 * hides the fields and localizes placeholders, and ModernController later activates them. The turn
 * comes from the shared SpecsViewController, so the sprites reflect whatever turn was set there
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
public class ModernTurnanta_Controller : MonoBehaviour
{
    /// <summary>
    /// Needs at least two sprites: index 1 goes on the chosen turn button and index 0 on the other.
    /// </summary>
    public Sprite[] higlightedImageLeftRight;
    public Sprite[] left_rightStairs;

    #region INPUT_FIELDS
    public InputField lenght;
    public InputField width;
    public InputField heigthFloorFloor;
    public InputField heigthFloorCeiling;
    public InputField lenghtCavity;
    public InputField widthCavity;
    #endregion

    public Button turnantaLeft;
    public Button turnantaRight;
    public Button nextButton;
    public Button infoButton;
    /// <summary>
    /// A separate Image shows the stair picture for the chosen turn, instead of this object's own
    /// Image.
    /// </summary>
    public Image stairTurnantaModelImage;

    #region INSTANCES
    public Enums.FamilyType familySelected;
    static ModernTurnanta_Controller  modernTurnanta_Controller;
    #endregion

    public static ModernTurnanta_Controller Instance
    {
        get
        {
            // Cached after the first scene search; a destroyed instance compares null under
            // Unity's ==, which triggers a new search.
            if (modernTurnanta_Controller == null)
            {
                modernTurnanta_Controller = FindObjectOfType<ModernTurnanta_Controller>();

            }
            return modernTurnanta_Controller;
        }
    }

    public Enums.FamilyType Familyselected { set => familySelected = value; }

    void Start()
    {
        // The tutorial button is visible only between ActivateInputField and
        // DezactivateInputField.
        infoButton.onClick.AddListener(() => 
        GUIManagerViewController.SpecsViewController.OpenTutorial());
    }
    public void ShowModernClasicTurnantaView()
    {
        GUIManagerViewController.SpecsViewController.ChangeTypeOfTurn(1);
        DezactivateInputField();
        ChangeLanguageModernClasicTurnView();
    }
    public void ActivateInputField()
    {
        lenght.gameObject.SetActive(true);
        heigthFloorCeiling.gameObject.SetActive(true);
        width.gameObject.SetActive(true);
        lenghtCavity.gameObject.SetActive(true);
        widthCavity.gameObject.SetActive(true);
        // The turn buttons are made interactable rather than shown, so they stay visible while the
        // fields are hidden.
        turnantaLeft.interactable = true;
        turnantaRight.interactable = true;
        infoButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// LEFT shows the left-turn sprites at index 0 of left_rightStairs and RIGHT shows index
    /// 1; other turn values leave the sprites unchanged.
    /// </summary>
    public void ActivateLeftOrRightArrowStairTurn()
    {
        if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
        {
               // Button.image is the button's target graphic, so the sprite change appears on the
               // button itself.
               turnantaLeft.image.sprite = higlightedImageLeftRight[1];                  
               turnantaRight.image.sprite = higlightedImageLeftRight[0];
               stairTurnantaModelImage.sprite = left_rightStairs[0];
        }
        else if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
        {
               turnantaLeft.image.sprite = higlightedImageLeftRight[0];
               turnantaRight.image.sprite = higlightedImageLeftRight[1];                 
               stairTurnantaModelImage.sprite = left_rightStairs[1];
        }
    }

    public void DezactivateInputField()
    {
        lenght.gameObject.SetActive(false);
        width.gameObject.SetActive(false);
        heigthFloorCeiling.gameObject.SetActive(false);
        lenghtCavity.gameObject.SetActive(false);
        widthCavity.gameObject.SetActive(false);
        // Only interactable is cleared on the turn buttons, so their current sprites stay as they
        // are.
        turnantaLeft.interactable = false;        
        turnantaRight.interactable = false;
        infoButton.gameObject.SetActive(false);
    }

    public void ResetInputFieldsModerClasicTurnanta()
    {
        lenghtCavity.text = string.Empty;
        widthCavity.text = string.Empty;
        heigthFloorCeiling.text = string.Empty;
        lenght.text = string.Empty;
        width.text = string.Empty;
    }

    public void FiltredTurnantaByValuesStairModels()
    {
        Debug.Log("FILTERING TURNANTA");
        // The family index is cast and stored before validation, so it updates even if the input
        // is rejected.
        familySelected =
            (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
      

        // All five fields are checked, including width, and the chain stops at the first failure.
        // For example, a valid lenght with width "0" shows ZeroNotificationUser and skips the
        // three later fields.
        if (CheckInputValidity(lenght) &&
            CheckInputValidity(width) &&
            CheckInputValidity(heigthFloorCeiling) &&
            CheckInputValidity(lenghtCavity) &&
            CheckInputValidity(widthCavity))
        {
                      
            // Every double.Parse reads text that CheckInputValidity already accepted through
            // double.TryParse with the same culture, so none of them throws.
            FilterHandler.Instance.FilterStairs(
                Enums.StairType.TURNANTA,
                double.Parse(lenght.text),
                double.Parse(width.text),
                double.Parse(heigthFloorCeiling.text),
               
                double.Parse(lenghtCavity.text),
                double.Parse(widthCavity.text));
            // Any count above zero is success; the title scene moves before the specification view
            // is hidden and the models view is shown.
            if (FilterHandler.Instance.filteredStairs.Count > 0 )
            {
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
            // Invalid input skips the filter entirely and points the title panel's CurentView back
            // at SpecificationView.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
            return;
        }

    }

    /// <summary>
    /// Range (0, 9999]. Non-numeric text shows the number notice and returns false.
    /// </summary>
    public bool CheckInputValidity(InputField input)
    {
        double doubleContent;

        // Examples: empty text gives EnterSpecificationsNotificationUser; "0", "-1" or "10000"
        // give ZeroNotificationUser; "250" passes.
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

    private void ChangeLanguageModernClasicTurnView()
    {
        LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
        LanguageManager.Instance.LoadLanguage();
        string result;

        // Lookups are independent, so a missing key leaves that placeholder unchanged. "Key not
        // found" prints only when widthCavity is missing.
        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("lenght", out result))
        {
            lenght.placeholder.gameObject.GetComponent<Text>().text = result;
        }

        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("heigthFloorCeiling", out result))
        {
            heigthFloorCeiling.placeholder.gameObject.GetComponent<Text>().text = result;
        }

        if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("width", out result))
        {
            width.placeholder.gameObject.GetComponent<Text>().text = result;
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
