/*
 * Handles mouse events on the stair's collider. Entering the collider marks the stair as touched
 * and stops the free-look camera from rotating it, and exiting reverses both. Dragging moves the
 * stair to the pointer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Dalnolor
{
    /// <summary>
    /// Stair controller for PDF5 - this script should be attached to the Current Stair object
    /// </summary>
    public class StairController : MonoBehaviour
    {
        private void OnMouseDrag()
        {

            // The drag moves the stair while exactly one touch is down, or while the pointer is
            // over the stair as set by OnMouseEnter.
            if (Input.touchCount == 1 || ManagerERController.CurrentStairController.touchStair)
            {
                ManagerERController.CurrentStairController.MoveToMousePosition();

            }
        }

        private void OnMouseEnter()
        {
            ManagerERController.CurrentStairController.touchStair = true;
            FreeLookCam.Instance.RotateObject = false;
        }

        private void OnMouseExit()
        {
            ManagerERController.CurrentStairController.touchStair = false;
            FreeLookCam.Instance.RotateObject = true;
        }
    }
}
