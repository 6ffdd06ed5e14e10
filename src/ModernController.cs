/*
 * Switches between the simple, turning and U-shaped stair choices on the modern panel. A click
 * stores the chosen StairType as an int, scales the chosen picture to full size and the other two
 * to 0.8, and tells the three per-type controllers which one shows its fields. Reset returns the
 * choice to NONE with all three pictures at full size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
public class ModernController : MonoBehaviour
{
   public  GameObject simple;
   public GameObject turnanta;
   public GameObject uShape;

   /// <summary>
   /// OnClickEventsStairsModel stores any index here, even one that matches none of the three
   /// types; in that case scales and fields stay unchanged.
   /// </summary>
   private int simpleOrTurnataIdSelected=(int)Enums.StairType.NONE;

    static ModernController modernController;

    public static ModernController InstanceModernClassicController
    {
        get
        {
            if (modernController == null)
            {
                modernController = FindObjectOfType<ModernController>();
            }

            return modernController;
        }
    }

    public int SimpleOrTurnataIdSelected { get => simpleOrTurnataIdSelected; }

    public void OnClickEventsStairsModel(int indexOfClick)
    {
        // Example: clicking TURNANTA gives scales simple 0.8, turnanta 1 and uShape 0.8, and
        // activates only ModernTurnanta_Controller's fields.
        simpleOrTurnataIdSelected = indexOfClick;
 
        if (indexOfClick == (int)Enums.StairType.SIMPLE)
        {
            simple.transform.localScale = new Vector3(1f, 1f, 1f);
            turnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            uShape.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            CheckModelStairsSelected(indexOfClick);
        }

        else if (indexOfClick == (int)Enums.StairType.TURNANTA)
        {
            CheckModelStairsSelected(indexOfClick);
            simple.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
            uShape.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        else if (indexOfClick == (int)Enums.StairType.U_SHAPE)
        {
            CheckModelStairsSelected(indexOfClick);
            simple.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            turnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            uShape.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public void ShowModernClassicView()
    {
        // Activates the simple and turnanta objects, then lets each per-type controller reset its
        // own panel; uShape's active state is not changed here.
        simple.gameObject.SetActive(true);
        turnanta.gameObject.SetActive(true);
        ModernSimple_Controller.Instance.ShowModernClasicSimpleView();
        ModernTurnanta_Controller.Instance.ShowModernClasicTurnantaView();
        ModernUShape_Controller.Instance.ShowModernClasicTurnantaView();
    }

    public void ResetPositionModerClasicSimpleAndTurnanta()
    {
        simpleOrTurnataIdSelected = (int)Enums.StairType.NONE;
        turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
        simple.transform.localScale = new Vector3(1f, 1f, 1f);
        uShape.transform.localScale = new Vector3(1f, 1f, 1f);
        // Besides restoring NONE and full scale, the reset turns the HorizontalLayoutGroup on this
        // GameObject back on.
        GetComponent<HorizontalLayoutGroup>().enabled = true;
    }

    /// <summary>
    /// For each of the three types, exactly one controller is activated and the other two
    /// deactivated; ids outside the three types change nothing.
    /// </summary>
    public void CheckModelStairsSelected(int idReceived)
    {
        if (idReceived == (int)Enums.StairType.TURNANTA)
        {
            ModernTurnanta_Controller.Instance.ActivateInputField();
            ModernSimple_Controller.Instance.DezactivateInputField();
            ModernUShape_Controller.Instance.DezactivateInputField();
        }
       else if (idReceived == (int)Enums.StairType.SIMPLE)
        {
            ModernSimple_Controller.Instance.ActivateInputField();
            ModernTurnanta_Controller.Instance.DezactivateInputField();
            ModernUShape_Controller.Instance.DezactivateInputField();
        }
        else if (idReceived == (int)Enums.StairType.U_SHAPE)
        {
            ModernSimple_Controller.Instance.DezactivateInputField();
            ModernTurnanta_Controller.Instance.DezactivateInputField();
            ModernUShape_Controller.Instance.ActivateInputField();
        }
    }
}
}
