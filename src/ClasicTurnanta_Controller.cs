/*
 * Drives the classic turning-stair specification panel. It shows or hides five size fields and the
 * left/right turn buttons, swaps sprites to mark the chosen turn, and on submit validates the
 * fields. It then passes them to FilterHandler.FilterClassic together with the railing flag read
 * from ClasicController. ShowModernClasicTurnantaView prepares the panel with the fields hidden
 * and the placeholders localized, and ActivateInputField is what makes them usable. A submit with
 * at least one match moves the title scene to the stair-models view and deactivates the
 * specification view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
public class ClasicTurnanta_Controller : MonoBehaviour
{
    /// <summary>
    /// ActivateLeftOrRightArrowStairTurn reads indexes 0 and 1, so this array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] higlightedImageLeftRight;
    /// <summary>
    /// Stair pictures for the two turns: index 0 for LEFT and index 1 for RIGHT, applied to this
    /// object's own Image.
    /// </summary>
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
    #region INSTANCES
    public Enums.FamilyType familySelected;
    static ClasicTurnanta_Controller clasicTurnantaController;
    #endregion

    public static ClasicTurnanta_Controller Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so the cache is refilled
            // by a new scene search. If no active ClasicTurnanta_Controller exists, Instance
            // returns null.
            if (clasicTurnantaController == null)
            {
                clasicTurnantaController = FindObjectOfType<ClasicTurnanta_Controller>();
            }
            return clasicTurnantaController;
        }
    }
    public Enums.FamilyType Familyselected { set => familySelected = value; }

    void Start()
    {
        // DezactivateInputField hides the info button, so the tutorial can be opened only after
        // ActivateInputField has shown it again.
        infoButton.onClick.AddListener(() =>
            GUIManagerViewController.SpecsViewController.OpenTutorial());
    }
    public void ShowModernClasicTurnantaView()
    {
        GUIManagerViewController.SpecsViewController.ChangeTypeOfTurn(1);
        // The panel opens with its fields hidden, and placeholders are localized even while
        // hidden.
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
        turnantaLeft.interactable = true;
        turnantaRight.interactable = true;
        infoButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only LEFT and RIGHT are handled; any other turn value leaves the current sprites as
    /// they are. Index 1 of higlightedImageLeftRight marks the selected arrow and index 0 the
    /// unselected one.
    /// </summary>
    public void ActivateLeftOrRightArrowStairTurn()
    {
        if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
        {
            turnantaLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
            turnantaRight.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
            // The stair picture goes on this component's own Image rather than on a separate Image
            // field.
            this.GetComponent<Image>().sprite = left_rightStairs[0];
        }
        else if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
        {
            turnantaLeft.GetComponent<Image>().sprite = higlightedImageLeftRight[0];
            turnantaRight.GetComponent<Image>().sprite = higlightedImageLeftRight[1];
            this.GetComponent<Image>().sprite = left_rightStairs[1];
        }
    }

    public void DezactivateInputField()
    {
        lenght.gameObject.SetActive(false);
        width.gameObject.SetActive(false);
        heigthFloorCeiling.gameObject.SetActive(false);
        lenghtCavity.gameObject.SetActive(false);
        widthCavity.gameObject.SetActive(false);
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
        // The family index is cast straight to FamilyType and stored before validation, so it is
        // updated even when validation then fails.
        familySelected =
            (Enums.FamilyType)GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
        

        // The && chain stops at the first invalid field, so one notice shows per attempt. For
        // example, a valid length with empty width shows only the enter-specifications notice, and
        // the three later fields are not checked.
        if (CheckInputValidity(lenght) &&
            CheckInputValidity(width) &&
            CheckInputValidity(heigthFloorCeiling) &&
            CheckInputValidity(lenghtCavity) &&
            CheckInputValidity(widthCavity))
            {

                var classicWithRailing = ClasicController.InstanceClassicController.classicWithRailing;

                // Each double.Parse reads text that CheckInputValidity already accepted with
                // double.TryParse under the same current culture, so none of them throws here.
                FilterHandler.Instance.FilterClassic(
                    classicWithRailing,
                    Enums.StairType.TURNANTA,
                    double.Parse(lenght.text),
                    double.Parse(width.text),
                    double.Parse(heigthFloorCeiling.text),
                    double.Parse(lenghtCavity.text),
                    double.Parse(widthCavity.text));
                // Success is judged from FilterHandler.filteredStairs after FilterClassic returns;
                // any count above zero counts.
                if (FilterHandler.Instance.filteredStairs.Count > 0)
                {
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);
                    GUIManagerViewController.SpecsViewController.HideSpecificationView();
                    GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();

                    // Unity's implicit bool conversion is false for a null or destroyed object, so
                    // SetActive is reached only on a live GameObject.
                    if (GUIManagerViewController.SpecsViewController.gameObject)
                    {
                        GUIManagerViewController.SpecsViewController.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // With no match the panel only warns and clears isReadyToGo; it does not call
                    // MoveToRight or reset CurentView.
                    NotificationCenter.Instance.WarnningChangeLanguageNotFoundMessage();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                }
            }
            else
            {
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                   TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                return;
            }

    }

    /// <summary>
    /// Valid means non-empty and in (0, 9999]. Text that isn't a number shows the number notice
    /// and returns false.
    /// </summary>
    public bool CheckInputValidity(InputField input)
    {
        double doubleContent;

        // Worked cases: empty text gives the enter-specifications notice; "0", "-5", "10000" or
        // "abc" give ZeroNotificationUser; "9999" passes.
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
        // CurrentView is set before LoadLanguage, and every lookup below reads CurrentLanguage
        // after that load.
        LanguageManager.Instance.CurrentView = Enums.ViewsNames.SpecificationView;
        LanguageManager.Instance.LoadLanguage();
        string result;

        // Each key is looked up separately, so a missing key leaves that placeholder's previous
        // text. "Key not found" is printed only when widthCavity is missing.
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
