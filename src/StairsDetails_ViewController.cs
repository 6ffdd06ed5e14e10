/*
 * Shows the chosen stair in 3D between the stair list and the price view. Opening from the list
 * builds the stair anew through FilterHandler and SceneManager. Opening back from the price view
 * reuses the existing finalStair and moves it under the preview transform. Back destroys the stair
 * and its description panels, while Next keeps it and moves on only when a 3D object exists.
 * Camera rotate and zoom are turned on while this view is visible and off when it hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Dalnolor
{ 
    public class StairsDetails_ViewController : MonoBehaviour
    {
        /// <summary>
        /// Panel turned off on every ShowStairDetailsView.
        /// </summary>
        public GameObject DescriptionPanelCustomize;
        public GameObject editPanel;
        public GameObject infoPanel;
        public GameObject customizeStairPanel;
        /// <summary>
        /// Parent under which the final stair is instantiated; it is turned on and off together
        /// with this view.
        /// </summary>
        public GameObject parentForFinalStair;

        public Text descriptionText;
        public Text infoText;
        public Text editText;
        public Text nextButtonText;
        public Text backButtonText;

        public GameObject cameraController;

        public Button backButtonSD;
        public Button nextButtonSD;

        private string grade;

        private Button infoStair;

        private string textDegrees;

        /// <summary>
        /// Index of the stair picked in the models view, read on each show and passed to
        /// SetFinalStair.
        /// </summary>
        private int indexForInstance;

        private GameObject cameraCtrlRef;

        private UnityEngine.UI.Button editButton;
        private UnityEngine.UI.Button infoButton;
        
        /// <summary>
        /// Applies the texts first, then asks FilterHandler to set finalStair from the stored index
        /// and the current family, and builds it under parentForFinalStair. It then aims the camera
        /// at it and logs an analytics event labelled with the stair model.
        /// </summary>
        public void LoadStair()
        {
            this.ChangeLanguageDetailsView();
            FilterHandler.Instance.SetFinalStair(this.indexForInstance, FilterHandler.Instance.CurrentSelectedFamily);
            SceneManager.Instance.InstantiateStair(this.parentForFinalStair, 0);


            // The camera is targeted only when instantiation produced an object, so a missing
            // model leaves the previous target unchanged.
            if (FilterHandler.Instance.finalStair.object3d != null)
            {
                UnityEngine.Object.FindObjectOfType<FreeLookCam>().SetTarget(FilterHandler.Instance.finalStair.object3d.transform);
            }

            GUIManagerViewController.GuiInstance.googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Stair Kits")
            .SetEventAction("Stair Kits Viewed")
            .SetEventLabel(FilterHandler.Instance.finalStair.Model)
            .SetEventValue(1L));
        }


        /// <summary>
        /// Forward exit that keeps the built stair: it closes the customize view, hides the parent,
        /// stops camera rotation and slides the title bar right. The object is not destroyed, so
        /// ShowStairDetailViewFromPriceView can show it again.
        /// </summary>
        public void HideViewAndGoToPriceView()
        {
            this.customizeStairPanel.gameObject.GetComponent<CustomizeStairController>().CloseCustomizeView();
            this.parentForFinalStair.SetActive(false);
            FreeLookCam.Instance.IsCameraMovingRotate = false;
            FreeLookCam.Instance.RotateObject = false;
            this.gameObject.SetActive(false);
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsDetailsView);
        }

        /// <summary>
        /// Backward exit: destroys the stair and its description panels through UnloadContent,
        /// hides the view and turns off rotate and zoom before sliding the title bar left.
        /// </summary>
        public void HideScene()
        {
            this.UnloadContent();
            this.parentForFinalStair.SetActive(false);
            this.gameObject.SetActive(false);
            FreeLookCam.Instance.IsCameraMovingRotate = false;
            FreeLookCam.Instance.RotateObject = false;
            FreeLookCam.Instance.ZoomObject = false;
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToLeft(Enums.ViewsNames.StairsModelView);
        }

        /// <summary>
        /// Return path from the price view: nothing is rebuilt, so finalStair.object3d must still
        /// exist, as HideViewAndGoToPriceView leaves it. The object is re-targeted and parented to
        /// the preview transform with worldPositionStays false, so it keeps its local position,
        /// rotation and scale under the new parent.
        /// </summary>
        public void ShowStairDetailViewFromPriceView()
        {
            this.indexForInstance = GUIManagerViewController.StairsModelsViewController.StairIndexSelected;
            
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsDetailsView);
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            FreeLookCam.Instance.SetTarget(FilterHandler.Instance.finalStair.object3d.gameObject.transform);
            FreeLookCam.Instance.IsCameraMovingRotate = true;
            FreeLookCam.Instance.RotateObject = true;
            FreeLookCam.Instance.ZoomObject = true;
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsDetailsView;
            this.gameObject.SetActive(true);

            this.parentForFinalStair.SetActive(true);
            FilterHandler.Instance.finalStair.object3d.gameObject.transform.SetParent(SceneManager.Instance.previewTransform.transform, false);
        }

        /// <summary>
        /// Opening path from the stair list: sets up the title, camera and panels, then LoadStair
        /// builds the stair. The customize panel is shown and closed right away, and the
        /// description content is loaded. LoadStair runs after the parent is turned on, so the new
        /// stair appears active.
        /// </summary>
        public void ShowStairDetailsView()
        {
            
            this.indexForInstance = GUIManagerViewController.StairsModelsViewController.StairIndexSelected;

            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsDetailsView);
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;

            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsDetailsView;
           
            FreeLookCam.Instance.IsCameraMovingRotate = true;
            FreeLookCam.Instance.RotateObject = true;
            FreeLookCam.Instance.ZoomObject = true;
            this.gameObject.SetActive(true);
            this.DescriptionPanelCustomize.SetActive(false);
            parentForFinalStair.SetActive(true);

            this.LoadStair();

            CustomizeStairController.Instance.ShowCustomize();  
            CustomizeStairController.Instance.CloseCustomizeView();

            DescriptionContainerStairController.Instance.ShowDescriptioinAndLoadContent();
        }

        /// <summary>
        /// Registers the Back and Next listeners, then finds the first Button under the edit and
        /// info panels; a panel without a Button gets no listener.
        /// </summary>
        void Start()
        {
            this.ListenerButtonStairDetails();


            this.editButton = this.editPanel.GetComponentInChildren<UnityEngine.UI.Button>();
            this.infoButton = this.infoPanel.GetComponentInChildren<UnityEngine.UI.Button>();


            //edit listener
            if (this.editButton != null)
            {
                editButton.onClick.AddListener(() =>
                {
                    CustomizeStairController.Instance.ShowCustomizeSetActive();
                });
            }

            // info listener
            if (this.infoButton != null)
            {
                // Both listeners on the info button run in the order they were added: customize
                // closes first, then the description shows.
                infoButton.onClick.AddListener(() =>
                {
                    CustomizeStairController.Instance.CloseCustomizeView();
                });

                infoButton.onClick.AddListener(() =>
                {
                    DescriptionContainerStairController.Instance.ShowDescription();
                });
            }
        }

        private void ListenerButtonStairDetails()
        {
            this.backButtonSD.onClick.AddListener(() =>
            {
                HideScene();
                GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
            });

            this.nextButtonSD.onClick.AddListener(() =>
            {
                // Next does nothing while no 3D stair exists, so the price view is reached only
                // with a built stair.
                if (FilterHandler.Instance.finalStair.object3d != null)
                {
                    this.HideViewAndGoToPriceView();
                    GUIManagerViewController.PriceViewController.ShowPriceView();
                }
            });
        }

        /// <summary>
        /// Resets customization and destroys the stair object only when one exists; the description
        /// panels are cleared in every case.
        /// </summary>
        private void UnloadContent()
        {
            if (FilterHandler.Instance.finalStair.object3d != null)
            {
                CustomizeStairController.Instance.ResetCustomizeView();
                Destroy(FilterHandler.Instance.finalStair.object3d.gameObject);
            }

            DescriptionContainerStairController.Instance.DestroyAllGameObjPanels();
        }

        /// <summary>
        /// Same lookup scheme as the specification view: CurrentView is set before LoadLanguage, a
        /// missing key leaves its Text unchanged, and only a missing "backbutton" key is logged.
        /// </summary>
        private void ChangeLanguageDetailsView()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.StairsDetailsView;
            LanguageManager.Instance.LoadLanguage();

            string currentValueFromDic;

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("info", out currentValueFromDic))
            {
                this.infoText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("edit", out currentValueFromDic))
            {
                this.editText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out currentValueFromDic))
            {
                this.nextButtonText.text = currentValueFromDic;
            }

            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("backbutton", out currentValueFromDic))
            {
                this.backButtonText.text = currentValueFromDic;
            }
            else
            {
                print("Key not found");
            }
        }
    }
}
