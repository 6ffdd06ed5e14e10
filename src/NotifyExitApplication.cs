/*
 * Shows a quit-confirmation panel where one button quits the application and the other destroys
 * the panel. While the stairs details view is active, enabling this panel stops FreeLookCam moving
 * and rotating. Disabling the panel hands that control back, and destroying it disables it first.
 * Labels are set through the string properties, which write to the first Text on each button or
 * its children.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Dalnolor
{
    public class NotifyExitApplication : MonoBehaviour
    {
        [SerializeField]
        private Text _title;
        public Button exitAppButton;
        public Button dismissPanelButton;

        public string title
        {
            set
            {
                _title.text = value;
            }
            get
            {
                return _title.text;
            }
        }

        public string exitApp
        {
            set
            {
                exitAppButton.GetComponentInChildren<Text>().text = value;
            }
            get
            {
                return exitAppButton.GetComponentInChildren<Text>().text;
            }
        }

        public string dismissButton
        {
            set
            {
                dismissPanelButton.GetComponentInChildren<Text>().text = value;
            }
            get
            {
                return dismissPanelButton.GetComponentInChildren<Text>().text;
            }
        }

        private void OnEnable()
        {
            if (GUIManagerViewController.StairsDetailsViewController.isActiveAndEnabled)
            {
                FreeLookCam.Instance.IsCameraMovingRotate = false;
                FreeLookCam.Instance.RotateObject = false;
            }
        }

        private void OnDisable()
        {
            // Rotation comes back only if the description customization panel is not showing, so
            // closing this dialog over that panel leaves the camera frozen.
            if (GUIManagerViewController.StairsDetailsViewController.isActiveAndEnabled && 
                !GUIManagerViewController.StairsDetailsViewController.DescriptionPanelCustomize.activeInHierarchy)
            {
                FreeLookCam.Instance.IsCameraMovingRotate = true;
                FreeLookCam.Instance.RotateObject = true;
            }
            
        }

        private void Start()
        {
            exitAppButton.onClick.AddListener(ExitApplication);
            // Destroy runs OnDisable first, so dismissing the panel also restores camera movement
            // when the conditions there hold.
            dismissPanelButton.onClick.AddListener(DestroyObj);
        }

        private void ExitApplication()
        {
            // Application.Quit is ignored in the Unity Editor and takes effect only in a built
            // player.
            Application.Quit();
        }

        private void DestroyObj()
        {
            Destroy(this.gameObject);
        }
    }
}
