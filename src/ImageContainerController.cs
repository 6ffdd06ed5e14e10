/*
 * Holds one family tile's image and texts, and on pointer down sends its idFamily to the family
 * view's OnClickEvents through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Dalnolor
{
    public class ImageContainerController : MonoBehaviour, IPointerDownHandler
    {
        public int idFamily;
        public Image imageView;
        public Text title;
        public Text subtitle;

        public void OnPointerDown(PointerEventData eventData)
        {
          
            if (GUIManagerViewController.FamilyModelViewController != null)
            {
               // DontRequireReceiver makes the message a no-op if nothing on that object handles
               // OnClickEvents.
               GUIManagerViewController.FamilyModelViewController.gameObject.SendMessage("OnClickEvents", idFamily,  SendMessageOptions.DontRequireReceiver);
             
            }
        }
    }
}
