/*
 * Shows a notification panel whose title, body and dismiss label are set through properties.
 * Dismissing destroys the panel; opening launches the image path held by the scene's
 * MainCameraController and then destroys the panel too.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Dalnolor
{
    public class NotifyController : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _content;
        public Button _buttonDismiss;
        public Button _buttonOpen;
        private string pathImage;

        public string title
        {
            set { _title.text = value; }

            get { return _title.text; }
        }

        public string content
        {
            set { _content.text = value; }

            get { return _content.text; }
        }

        public string buttonDismiss
        {
            // Reads and writes the first Text found on the dismiss button itself or on its
            // children.
            set { _buttonDismiss.GetComponentInChildren<Text>().text = value; }

            get { return _buttonDismiss.GetComponentInChildren<Text>().text; }
        }

        private void Start()
        {
            // Listeners are attached in Start, so the text properties can be set before the
            // panel's first frame without losing clicks.
            _buttonDismiss.onClick.AddListener(DestroyObj);
            _buttonOpen.onClick.AddListener(OpenImage);
        }


        public void DestroyObj()
        {
            Object.Destroy(gameObject);
        }

        private void OpenImage()
        {
            // The path is looked up at click time, so it reflects the camera controller's current
            // value.
            Application.OpenURL(Object.FindObjectOfType<MainCameraController>().fullPathImage);
            DestroyObj();
        }
    }
}
