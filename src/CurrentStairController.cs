using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// Controller for current stair
    /// </summary>
    public class CurrentStairController : MonoBehaviour
    {
        /// <summary>
        /// Scale is clamped per axis into [0.3, 3.5] by ScaleStair.
        /// </summary>
        private const float minScale = 0.3f; // Minim scale for the current stair with the scroll
        private const float maxScale = 3.5f; // Maxim scale for teh current stair with the scroll

        // Position threshold -> while we are controlling with the value of the x-position and y-position
        private const float xMin = -3.12f;
        private const float xMax = 3.12f;
        private const float yMin = -3.14f;
        private const float yMax = 1.76f;

        private Vector3 oldScaleStair = new Vector3(1, 1, 1);
        private Vector3 oldPositionStair = new Vector3(0, 0, 0);
        private Quaternion oldRotationStair = Quaternion.Euler(new Vector3(0, 0, 0));

        public static CurrentStairController curentStairController;

        public bool touchStair;
        public GameObject currentStairPrefab;   // The prefab of the current Stair - we choose the stair

        #region Properties
        public static CurrentStairController InstanceCurrentStairController { get { return curentStairController; } }

        /// <summary>
        /// Current Stair Propety 
        /// </summary>
        public GameObject CurrentStair
        {
            get
            {
                return currentStairPrefab;
            }
            set
            {
                currentStairPrefab = value;
                // Setting the stair also makes FreeLookCam rotate the same object.
                FreeLookCam.Instance.rotateGameObject = value;
            }
        }
        #endregion

        /// <summary>
        /// Awake method for the controller of the current stair
        /// </summary>
        void Awake()
        {
            // The first instance wins, and later instances leave the static unchanged.
            if (curentStairController == null)
            {
                curentStairController = this;
            }
        }

        /// <summary>
        /// Method for rotating the stair around y with the rotata on the object core
        /// </summary>
        public void RotateStair(float valueSlider)
        {
            if (currentStairPrefab != null)
            {
                // The rotation is absolute, not incremental, and negated: slider 90 gives a Y
                // rotation of -90.
                currentStairPrefab.transform.rotation = Quaternion.Euler(new Vector3(0, -valueSlider, 0));
            }
            else
            {
                // Show notification to the user that he didn't select a  stair yet
                ManagerERController.NotificationController.ShowNotification("You didn't select a stair yet!!!");
            }
        }

        /// <summary>
        /// Method for scaling stair with local scale -> value comes from scroll mouse
        /// </summary>
        /// <param name="deltaScale">Delta scale value</param>
        public void ScaleStair(float deltaScale)
        {
            if (currentStairPrefab != null)
            {
                Vector3 refScale = currentStairPrefab.transform.localScale;

                // Each 100 units of delta change the scale by 1. Positive delta shrinks, e.g. 1.0
                // with delta 20 gives 0.8.
                var newX = Mathf.Clamp(refScale.x - (deltaScale / 100f), minScale, maxScale);
                var newY = Mathf.Clamp(refScale.y - (deltaScale / 100f), minScale, maxScale);
                var newZ = Mathf.Clamp(refScale.z - (deltaScale / 100f), minScale, maxScale);

                currentStairPrefab.transform.localScale = new Vector3(newX, newY, newZ);
            }
        }

        /// <summary>
        /// Method which resets the scale of the stair to 1, and poistion to 0,0,0
        /// </summary>
        public void ResetStair()
        {
            if (currentStairPrefab != null)
            {
                currentStairPrefab.transform.localScale = new Vector3(1, 1, 1);
                currentStairPrefab.transform.localPosition = Vector3.zero;

                // Resets the camera's look angles too, so the view returns to its start with the
                // stair.
                FreeLookCam.Instance.m_TiltAngle = 0;
                FreeLookCam.Instance.m_LookAngle = 0;

                currentStairPrefab.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                // Show notification to the user that he didn't select a  stair yet
                ManagerERController.NotificationController.ShowNotification("You didn't select a stair yet!!!");
            }
        }

        /// <summary>
        /// Method for moving the stair to the mouse position
        /// </summary>
        public void MoveToMousePosition()
        {
            if (currentStairPrefab != null)
            {
                // Keeps the stair's depth from the camera so the mouse maps onto the same plane.
                var screenSpace = Camera.main.WorldToScreenPoint(currentStairPrefab.transform.position);
                var mouseWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));

                // Uses world x,y as the local position with z fixed at 0, which holds only when
                // the parent sits at the world origin.
                currentStairPrefab.transform.localPosition = new Vector3(mouseWorldPosition.x, mouseWorldPosition.y, 0);
            }
        }
    }
}
