using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Dalnolor;

namespace Dalnolor
{
    /// <summary>
    /// Forwards a press on a selection panel to the inside/outside controller and the filter
    /// handler, using panelIdClicked as the id.
    /// </summary>
    public class SelectionController : MonoBehaviour, IPointerDownHandler
    {
        public int panelIdClicked;
        public Image imageView;
        public Text textSelectionPanel;
        public void OnPointerDown(PointerEventData eventData)
        {
            if (GUIManagerViewController.InsideOutSideController != null)
            {

                // Each pointer-down replaces the onClick listener, so a click calls OnClickEvents
                // once. It relies on a Button component being present on the same object.
                gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                gameObject.GetComponent<Button>().onClick.AddListener(() => GUIManagerViewController.InsideOutSideController.OnClickEvents((Enums.InsideOutside)panelIdClicked));


            }
            if (GameManagerController.Instance != null)
            {
              
                // Only GameManagerController.Instance is null-checked, but FilterHandler.Instance
                // is the object dereferenced here. If no component has ReceivedId, the message is
                // silently ignored.
                FilterHandler.Instance.gameObject.SendMessage("ReceivedId", panelIdClicked, SendMessageOptions.DontRequireReceiver);


            }
        }
    }
}
