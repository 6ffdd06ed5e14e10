/*
 * Holds one stair model tile and, on pointer down, sends its idStairs through SendMessage to
 * OnClickEventsStairsModel on the stairs models view; pointer up does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace  Dalnolor{
public class ImageContainerStairsModels : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
        public int idStairs;
        public Image imageView;
        public Text title;
        public Text subtitle;

        public void OnPointerDown(PointerEventData eventData)
        {
           
            if (GUIManagerViewController.StairsModelsViewController != null)
            {
                // DontRequireReceiver lets the message pass silently when no component has that
                // method.
                GUIManagerViewController.StairsModelsViewController.gameObject.SendMessage("OnClickEventsStairsModel", idStairs, SendMessageOptions.DontRequireReceiver);

            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
