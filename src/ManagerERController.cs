using System.Collections.Generic;
using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// Manager controller for everything about AR for current stair - ManagerER stands for ManagerExtraNarrow
    /// </summary>
    public class ManagerERController : MonoBehaviour
    {
        #region Variables for the class
        private static ManagerERController instance;
        private static NotificationController notificationController;
        private static CurrentStairController currentStairController;
        public List<GameObject> stairs;
        #endregion

        #region Properties
        public static ManagerERController Instance { get { return instance; } }
        public static NotificationController NotificationController { get { return notificationController; } }
        public static CurrentStairController CurrentStairController { get { return currentStairController; } }
        #endregion

        #region MonoBehaviour methods -> Awake
        /// <summary>
        /// Awake method 
        /// </summary>
        void Awake()
        {
            // The first instance wins. The static references stay bound to it for the rest of the
            // session.
            if (instance == null)
            {
                instance = this;
            }

            if (notificationController == null)
            {
                notificationController = gameObject.GetComponent<NotificationController>();
            }

            if (currentStairController == null)
            {
                currentStairController = gameObject.GetComponent<CurrentStairController>();
            }
        }
        #endregion

        /// <summary>
        /// Method for setting dimensions on a plane for AR
        /// </summary>
        /// <param name="plane">Plane for who we need to set the dimensions</param>
        public void SetDimensionPlane(GameObject plane)
        {
            Vector3 heading = plane.transform.position - Camera.main.transform.position;
            // Depth along the camera's view axis, not straight-line distance, so the plane fits
            // the frustum.
            float distance = Vector3.Dot(heading, Camera.main.transform.forward);

            //Vertical Dimension
            float vertDimension = (2 * Mathf.Tan(0.5f * Camera.main.fieldOfView * Mathf.Deg2Rad)) * distance;

            //Horizontal Dimension
            float horzDimension = (vertDimension * Screen.width / Screen.height);

            //Apply dimension on plane
            plane.GetComponent<RectTransform>().sizeDelta = new Vector2(horzDimension, vertDimension);
        }
    } // End of ManagerERController class
}// End of namespace Dalnolor
