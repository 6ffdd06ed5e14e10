using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace Dalnolor
{
    /// <summary>
    /// Main Camera controller for PDF5
    /// </summary>
    public class MainCameraController : MonoBehaviour
    {
        private string fileName;                            // Camera file name
        private WebCamTexture webCameraTexture;             // Web Camera Texture for a gameobject object
        public GameObject rawCameraTexture;                 // Web Camera Texture for a gameobject object
        public GameObject eRView;
        public GameObject panelScreenShot;
        public AudioSource screenShotSound;
        public bool isRotateScreen;
        public RawImage rowImageWebCamera;
        public RawImage imageCamera;
        public string fullPathImage;
        public string pathFolderScreenShoot;
        public string[] pathPicturesFolder;

        void OnEnable()
        {
            imageCamera = rawCameraTexture.GetComponent<RawImage>();
            // Until a camera exists, a blank screen-sized texture shows in place of the feed.
            if (webCameraTexture == null)
                imageCamera.material.mainTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            RecorderCamera();
        }

        void LateUpdate()
        {
            if (isRotateScreen)
            {
                ScreenOrientationCamera();
            }

            ZoomInOut();
        }

        /// <summary>
        /// Here we are zooming in and out with two fingers
        /// </summary>
        void ZoomInOut()
        {
            // The pinch delta is previous distance minus current distance. Spreading the fingers
            // gives a negative delta, which ScaleStair turns into growth.
            if (Input.touchCount == 2)
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                Vector2 touchZeroPreviousPosition = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePreviousPosition = touchOne.position - touchOne.deltaPosition;

                float previousMagnitude = (touchZeroPreviousPosition - touchOnePreviousPosition).magnitude;
                float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                float deltaMagnitude = previousMagnitude - currentMagnitude;

                ManagerERController.CurrentStairController.ScaleStair(deltaMagnitude);
            }
        }

        /// <summary>
        /// Method for handling screen in landscape mode
        /// </summary>
        void ScreenOrientationCamera()
        {
            imageCamera.material.mainTexture = webCameraTexture;

            // Frames narrower than 100 px are skipped, since the camera reports small sizes before
            // it has real frames.
            if (webCameraTexture.width < 100)
            {
                return;
            }

            int cwNeeded = webCameraTexture.videoRotationAngle;

            // Unity helpfully returns the _clockwise_ twist needed
            // guess nobody at Unity noticed their product works in counterclockwise:
            int ccwNeeded = -cwNeeded;

            // IF the image needs to be mirrored, it seems that it
            // ALSO needs to be spun. Strange: but true.
            if (webCameraTexture.videoVerticallyMirrored)
            {
                ccwNeeded += 180;
            }

            // you'll be using a UI RawImage, so simply spin the RectTransform

            imageCamera.rectTransform.localEulerAngles = new Vector3(0f, 0f, ccwNeeded);

            float videoRatio =
                (float)webCameraTexture.width / (float)webCameraTexture.height;

            // you'll be using an AspectRatioFitter on the Image, so simply set it

            AspectRatioFitter fitter = imageCamera.GetComponent<AspectRatioFitter>();
            fitter.aspectRatio = videoRatio;

            // alert, the ONLY correct way to mirror the image is:
            // scale(-1, 1)pi:pi
            // it is absolutely weird that Unity instead gives you "vertical mirroring"
            // which is identical to scale(1, -1)pi:pi
            // Whatever. Follow the methods below religiously.
            // But then:
            // flip it, according to whatever Unity tells us:

            if (webCameraTexture.videoVerticallyMirrored)
            {
                imageCamera.uvRect = new Rect(1, 0, -1, 1);  // means flip on vertical axis
            }
            else
            {
                imageCamera.uvRect = new Rect(0, 0, 1, 1);  // means no flip
            }
        }

        void Rotate()
        {
            if (Input.touchCount == 1)
            {
                Touch touchZero = Input.GetTouch(0);

                Vector2 touchZeroPreviousPosition = touchZero.position - touchZero.deltaPosition;

                ManagerERController.CurrentStairController.RotateStair(touchZeroPreviousPosition.x);
            }
        }

        /// <summary>
        /// Screen shot and send sound notification. After 0.5 secconds, the AR should be available to the user
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowScreenShotMesaje()
        {
            // The GUI is hidden 0.5 s before capture so it stays out of the screenshot.
            GUIManagerViewController.GuiInstance.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);

            SaveInAndroidPhoto();
            screenShotSound.Play();
            yield return new WaitForSeconds(0.5f);

            GUIManagerViewController.GuiInstance.gameObject.SetActive(true);
            screenShotSound.Stop();
            panelScreenShot.SetActive(false);
        }

        /// <summary>
        /// Method for try starting Webcam recorder
        /// </summary>
        public void RecorderCamera()
        {
            if (webCameraTexture == null)
            {
                // Asks for 1334x750 at 24 fps. The device may choose another size.
                webCameraTexture = new WebCamTexture(1334, 750, 24);
            }

            if (webCameraTexture != null)
            {
                webCameraTexture.Play();
                rowImageWebCamera.material.mainTexture = webCameraTexture;
            }
        }

        /// <summary>
        /// Method for Stopping Web Camera Recoder
        /// </summary>
        public void StopRecorderCamera()
        {
            webCameraTexture.Stop();
        }

        /// <summary>
        /// Method for taking a photo with an external plugin NativeGallery
        /// </summary>
        public void TakePhotoOnAllDev()
        {
            StartCoroutine(ShowScreenShotMesaje());
        }

        /// <summary>
        /// Method for Saving in android Photo on a path
        /// </summary>
        public void SaveInAndroidPhoto()
        {
            // The file name is the seconds elapsed since a fixed epoch, so names differ per
            // capture.
            System.TimeSpan t = (System.DateTime.Now - new System.DateTime(1994, 2, 11));
            fileName = t.TotalSeconds + ".png";

            // Builds a folder from persistentDataPath with "Android" removed. The split keeps the
            // part before any existing "/ScreenShotDalnolor".
            pathPicturesFolder = Application.persistentDataPath.Replace("Android", string.Empty).Split(new string[] { "/ScreenShotDalnolor" }, System.StringSplitOptions.None);
            pathFolderScreenShoot = pathPicturesFolder[0] + "/ScreenShotDalnolor/";
            if (!Directory.Exists(pathFolderScreenShoot))
            {
                Directory.CreateDirectory(pathFolderScreenShoot);
            }

            fullPathImage = pathFolderScreenShoot + fileName;
            // The AR view is hidden during capture and shown again at the end of
            // SaveScreenShotAndroid.
            eRView.SetActive(false);
            StartCoroutine(DelayShowNotification(fullPathImage));
        }

        /// <summary>
        /// Show the Notification inside of a gameobject -> NotifyObject from NotificationCenter class
        /// </summary>
        /// <param name="pathURL"></param>
        /// <returns></returns>
        IEnumerator DelayShowNotification(string pathURL)
        {
            // Save screen shot to the device gallery
            yield return SaveScreenShotAndroid(pathURL);
        }

        /// <summary>
        /// Save screenShot inside of a specific folder
        /// </summary>
        /// <param name="pathURL">Folder path</param>
        /// <returns></returns>
        IEnumerator SaveScreenShotAndroid(string pathURL)
        {
            // Reading pixels needs the frame to be fully rendered first.
            yield return new WaitForEndOfFrame();

            int widthImage = Screen.width;
            int heightImage = Screen.height;


            // Take Overview screen shot, screenshot is used later for a threshold when we are taking a picture on AR recording
            Camera camOV = Camera.main;
            RenderTexture currentRT = RenderTexture.active;
            // A null targetTexture makes this read the screen buffer. The previous active texture
            // is restored afterwards.
            RenderTexture.active = camOV.targetTexture;
            camOV.Render();
            Texture2D imageOverview = new Texture2D(widthImage, heightImage, TextureFormat.RGB24, false);
            imageOverview.ReadPixels(new Rect(0, 0, widthImage, heightImage), 0, 0);
            imageOverview.Apply();
            RenderTexture.active = currentRT;

            byte[] bytes = imageOverview.EncodeToPNG();

            // "{0}" is inserted literally into the name, leaving a placeholder.
            string captureName = string.Format("{0}_Capture{1}_{2}.png", Application.productName, "{0}", System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));

            // The gallery save uses its own name, and the folder path built earlier is not written
            // to.
            NativeGallery.SaveImageToGallery(imageOverview, Application.productName + " Captures", captureName, null);
            Destroy(imageOverview);

            NotificationCenter.Instance.AlertUserSavedScreenShot();

            NotifyController notifyController = NotificationCenter.Instance.NotifyObject.GetComponent<NotifyController>();
            notifyController.content = NotificationCenter.Instance.contentText + "\n" + captureName;
            notifyController._buttonDismiss.GetComponentInChildren<Text>().text = NotificationCenter.Instance.dismissBtnText;
            notifyController._buttonOpen.GetComponentInChildren<Text>().text = NotificationCenter.Instance.openBtnText;
            notifyController._buttonOpen.gameObject.SetActive(true);
            eRView.SetActive(true);
        }
    }
}
