/*
 * Keeps one scene-wide controller that shows at most one of nine view panels at a time. Static
 * properties find each view's component with FindObjectOfType on first access and cache it in a
 * static field, searching again when the cached object has been destroyed. On Start, the view
 * chosen in the inspector is opened through InitGUI. InitGUI first hides all nine panels, then
 * activates the one matching the index; the welcome view is opened through its own method instead.
 * After that, the start-up coroutine waits on a location lookup.
 */
namespace Dalnolor
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    public class GUIManagerViewController : MonoBehaviour
    {
        /// <summary>
        /// Static, so the cached reference outlives this component. Unity's overloaded null check
        /// treats a destroyed object as null, so the getter searches again once the old instance is
        /// gone.
        /// </summary>
        private static GUIManagerViewController guiManager = null;
        public static GUIManagerViewController GuiInstance
        {
            get
            {
                if (guiManager == null)
                {
                    // FindObjectOfType returns only active objects, so this lookup yields null
                    // while the manager's GameObject is inactive.
                    guiManager = FindObjectOfType<GUIManagerViewController>();
                }
                return guiManager;
            }
        }

        /// <summary>
        /// Each view property below follows the same lazy lookup-and-cache pattern as GuiInstance,
        /// including the dependence on the target object being active at first access.
        /// </summary>
        private static WelcomeViewController welcomeView;
        public static WelcomeViewController WelcomViewController
        {
            get
            {
                if (welcomeView == null)
                {
                    welcomeView = FindObjectOfType<WelcomeViewController>();
                }
                return welcomeView;
            }
        }

        private static InsideOutside_ViewController insideOutsideView;
        public static InsideOutside_ViewController InsideOutSideController
        {
            get
            {
                if (insideOutsideView == null)
                {
                    insideOutsideView = FindObjectOfType<InsideOutside_ViewController>();
                }
                return insideOutsideView;
            }
        }

        private static SpecificationExteriorStair_ViewController specificationViewExterior;
        public static SpecificationExteriorStair_ViewController SpecificationExteriorStair
        {
            get
            {
                if (specificationViewExterior == null)
                {
                    specificationViewExterior = FindObjectOfType<SpecificationExteriorStair_ViewController>();
                }
                return specificationViewExterior;
            }
        }

        private static SpecificationsViewController specsView;
        public static SpecificationsViewController SpecsViewController
        {
            get
            {
                if (specsView == null)
                {
                    specsView = FindObjectOfType<SpecificationsViewController>();
                }
                return specsView;
            }
        }

        private static FamilyModelsViewController familyView;
        public static FamilyModelsViewController FamilyModelViewController
        {
            get
            {
                if (familyView == null)
                {
                    familyView = FindObjectOfType<FamilyModelsViewController>();
                }
                return familyView;
            }
        }

        private static StairsModels_ViewController stairsModels;
        public static StairsModels_ViewController StairsModelsViewController
        {
            get
            {
                if (stairsModels == null)
                {
                    stairsModels = FindObjectOfType<StairsModels_ViewController>();
                }
                return stairsModels;
            }
        }

        private static StairsDetails_ViewController stairsDetails;
        public static StairsDetails_ViewController StairsDetailsViewController
        {
            get
            {
                if (stairsDetails == null)
                {
                    stairsDetails = FindObjectOfType<StairsDetails_ViewController>();
                }
                return stairsDetails;
            }
        }

        private static PriceView_Controller priceView;
        public static PriceView_Controller PriceViewController
        {
            get
            {
                if (priceView == null)
                {
                    priceView = FindObjectOfType<PriceView_Controller>();
                }
                return priceView;
            }
        }

        private static ERViewController erView;
        public static ERViewController ERViewController
        {
            get
            {
                if (erView == null)
                {
                    erView = FindObjectOfType<ERViewController>();
                }
                return erView;
            }
        }

        /// <summary>
        /// Public and static, so any code can read or set it without holding a reference to the
        /// manager.
        /// </summary>
        public static bool isShowPrices = false;

        /// <summary>
        /// Set in the inspector. Init casts it to int and passes it to InitGUI as the view to open
        /// first.
        /// </summary>
        public Enums.ViewsNames viewNames;
        public GoogleAnalyticsV4 googleAnalytics;

        #region Unity Functions
        void Start()
        {
            // Runs Init as a coroutine so the GUI is set up at start and the location request can
            // then be awaited across frames without blocking.
            StartCoroutine(Init());
        }
        /// <summary>
        /// The back key opens the exit dialog on every view.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                NotificationCenter.Instance.AlertUserExitApplication();
            }
        }

        IEnumerator Init()
        {
            InitGUI((int)viewNames);
            // InitGUI has already run before this yield, so the chosen view is shown while the
            // location request is still pending.
            yield return StartCoroutine(LocationScript.Instance.GetIpWebGL());
        }
        #endregion

        /// <summary>
        /// The index is interpreted as a ViewsNames value. For example, passing
        /// (int)Enums.ViewsNames.PriceView hides all nine panels and then activates only the price
        /// panel.
        /// </summary>
        public void InitGUI(int index)
        {
            // Each property is read here just before its own panel is deactivated, so its
            // FindObjectOfType lookup still sees an active object and fills the cache. A property
            // read for the first time after its panel was hidden would return null instead.
            WelcomViewController.gameObject.SetActive(false);
            InsideOutSideController.gameObject.SetActive(false);
            SpecificationExteriorStair.gameObject.SetActive(false);
            SpecsViewController.gameObject.SetActive(false);
            FamilyModelViewController.gameObject.SetActive(false);
            StairsModelsViewController.gameObject.SetActive(false);
            StairsDetailsViewController.gameObject.SetActive(false);
            PriceViewController.gameObject.SetActive(false);
            ERViewController.gameObject.SetActive(false);

            // Any index outside the ViewsNames values leaves every view hidden.
            switch ((Enums.ViewsNames)index)
            {
                case Enums.ViewsNames.WelcomeView:
                    // Uses the welcomeView field rather than the property. The field is filled
                    // only because WelcomViewController was read at the top of this method; moving
                    // or removing that read would leave the field null here.
                    welcomeView.OpenWelcomeScene();
                    break;
                case Enums.ViewsNames.InsideOutsideView:
                    InsideOutSideController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.FamilyModelsView:
                    FamilyModelViewController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.SpecificationsExteriorStairs:
                    SpecificationExteriorStair.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.SpecificationView:
                    SpecsViewController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.StairsModelView:
                    StairsModelsViewController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.StairsDetailsView:
                    StairsDetailsViewController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.PriceView:
                    PriceViewController.gameObject.SetActive(true);
                    break;
                case Enums.ViewsNames.ErView:
                    ERViewController.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
