/*
 * Drives the strip of screen titles along the top: Update eases the strip toward the child whose
 * index is held in indexCurrentTitle. A drag is timed by StartDragA and StopDragA, and a mostly
 * horizontal move of at least five pixels becomes a left or right swipe. ChangeView then checks
 * the current screen name on TitlePanelController, hides or shows the matching view controllers,
 * and may clear isReadyToGo when a required choice is missing. MoveToRight or MoveToLeft then
 * moves the strip to the view that was returned, but only if isReadyToGo is still set, so the
 * other controllers gate movement through that shared flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


namespace Dalnolor
{
    /// <summary>
    /// Represents titles scene view controller.
    /// </summary>
    public class TitleSceneViewController : MonoBehaviour
    {
        /// <summary>
        /// Set in StopDragA just before ChangeView runs, and read by ChangeView to choose the back
        /// or forward branch; it starts as None.
        /// </summary>
        private Swipe SwipeDirection;
        public GameObject welcomeTitleRef;
        public GameObject insideOutsideTitleRef;
        public GameObject familyTitleRef;
        public GameObject specificationsTitleRefExterior;
        public GameObject specificationsTitleRef;
        public GameObject stairModelsTitleRef;
        public GameObject stairPreviewTitleRef;
        public GameObject priceTitlePanel;
        public GameObject erTitlePanel;

        private Vector2 firstPressPosition;
        private Vector2 secondPressPosition;
        private Vector2 currentSwipe;

        private GridLayoutGroup grid;
        private RectTransform panel;        //Reference to the panel's RectTransform
        private ScrollRect scrollRect;      //Reference to the ScrollRect component, so we can enable/disable scrolling

        /// <summary>
        /// Compared against the raw swipe in screen pixels, since both press points come from
        /// Input.mousePosition.
        /// </summary>
        private float MinSwipeLength = 5f;
        private float[] distance;
        private bool dragging;

        /// <summary>
        /// Shared gate: the view controllers set it after valid input and clear it when a required
        /// pick is missing; MoveToRight and MoveToLeft do nothing while it is false.
        /// </summary>
        public bool isReadyToGo;

		private float t;
        const float speed = 1.0f;

        /// <summary>
        /// Cached instance that the other controllers reach through
        /// InstanceTitleSceneViewController.
        /// </summary>
        private static TitleSceneViewController titleSceneViewController;

        int previousIndex;

        public int PreviousIndex
        {
            get { return previousIndex; }
            set { previousIndex = value; }
        }

        /// <summary>
        /// Child index of the title that the strip is easing toward; it is set from ViewsNames
        /// values, so children must appear in the same order as that enum.
        /// </summary>
        int indexCurrentTitle;

        public int IndexCurrentTitle
        {
            get
            {
                return indexCurrentTitle;
            }
            set
            {
                indexCurrentTitle = value;
            }
        }

        Enums.InsideOutside idSelectedPanel;


        /// <summary>
        /// Lazy lookup that is cached after the first success; it returns null while no instance
        /// exists in the scene.
        /// </summary>
        public static TitleSceneViewController InstanceTitleSceneViewController
        {
            get
            {
                if (titleSceneViewController == null)
                {
                    titleSceneViewController = GameObject.FindObjectOfType<TitleSceneViewController>();
                }
                return titleSceneViewController;
            }

        }
        // Use this for initialization
        void Start()
        {
            grid = GetComponent<GridLayoutGroup>();
            panel = GetComponent<RectTransform>();
            scrollRect = GetComponentInParent<ScrollRect>();

            // Every LayoutElement below this object, and on it if it has one, gets a minimum width
            // of one screen, so each title fills the screen width.
            LayoutElement[] layoutElements = this.gameObject.GetComponentsInChildren<LayoutElement>();
            foreach (LayoutElement layoutElement in layoutElements)
            {
                print(Screen.dpi);
                layoutElement.minWidth = Screen.width;
            }
        }

        // Update is called once per frame
        void Update()
        {

            // Easing pauses during a drag, and a title index beyond the child count is ignored, so
            // a bad index does not throw.
            if (!dragging && this.transform.childCount > indexCurrentTitle)
            {
                if (indexCurrentTitle == 0)
                {
                    // The target is the absolute value of the child's local x, truncated to an
                    // int.
                    LerpToContent(Mathf.Abs((int)this.transform.GetChild(indexCurrentTitle).localPosition.x));
                }
                else
                {
                    LerpToContent(Mathf.Abs((int)this.transform.GetChild(indexCurrentTitle).localPosition.x));
                }
            }
        }

        public void LerpToContent(int position)
        {
            // Covers deltaTime*3 of the remaining distance each frame; at 60 fps that is 5 percent
            // per frame, and on frames slower than a third of a second Lerp clamps at 1 and the
            // strip jumps to the target.
            float newX = Mathf.Lerp(panel.localPosition.x, position, Time.deltaTime * 3f);
            Vector2 newPosition = new Vector2(newX, panel.localPosition.y);
            panel.localPosition = newPosition;
            
        }

        

        public void StartDragA()
        {
            // Setting dragging stops Update's easing until StopDragA runs.
            dragging = true;

            // get pointer position, from the same source as StopDragA
            firstPressPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        public void StopDragA()
        {
            // Easing resumes even when the drag turns out to be a tap.
            dragging = false;

            //DETECT SWIPE
            secondPressPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // Drag vector in screen pixels from press to release.
            currentSwipe = new Vector2(secondPressPosition.x - firstPressPosition.x, secondPressPosition.y - firstPressPosition.y);

            // Make sure it was a legit swipe, not a tap
            if (currentSwipe.magnitude < MinSwipeLength)
            {
                // A move shorter than 5 pixels counts as a tap: no view change happens and the
                // strip eases back to its current title.
                return;
            }
            currentSwipe.Normalize();
            // Swipe right
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f &&
                currentSwipe.y < 0.5)
            {
                // A normalized y between -0.5 and 0.5 means within 30 degrees of horizontal; for
                // example, a press at (200,100) and a release at (100,120) gives (-100,20), about
                // (-0.98,0.20) after normalizing, so a finger moving left means a move forward.
                SwipeDirection = Swipe.Right;
                // ChangeView runs first, as the argument, so the view switch and any isReadyToGo
                // change happen before MoveToRight checks the flag.
                MoveToRight(ChangeView());
            }

            // Swipe left
            if (currentSwipe.x > 0 &&
                currentSwipe.y > -0.5 && currentSwipe.y < 0.5f)
            {
                SwipeDirection = Swipe.Left;
                // A finger moving right means going back; ChangeView again runs before the move.
                MoveToLeft(ChangeView());
            }

        }

        public void MoveToRight(Enums.ViewsNames indexView)
        {
            // The index is taken from the view that was passed in, so this can also move the strip
            // backward, as the exterior-specifications back swipe does; nothing happens at the
            // last child or while isReadyToGo is false.
            if (indexCurrentTitle < this.transform.childCount - 1 && isReadyToGo)
            {
                // Compares the current index, not the new one, with the number of view names.
                if (indexCurrentTitle < (Enum.GetNames(typeof(Enums.ViewsNames))).Length)
                {
                    // The enum value is used directly as the child index that Update eases toward.
                    indexCurrentTitle = (int)indexView;
                }
            }
        }
        public void MoveToLeft(Enums.ViewsNames indexView)
        {
            // Moves only when the strip is not already at the first title and isReadyToGo is set.
            if (indexCurrentTitle > 0 && isReadyToGo)
            {
                indexCurrentTitle = (int)indexView;
            }
        }
        //Gets the current view names depending on the moves.
        Enums.ViewsNames ChangeView()
        {
            // Works as a state machine keyed on the current screen name: each case switches views
            // for the swipe direction and usually records the new screen; the name returned is the
            // title index to move to.
            switch (TitlePanelController.InstanceTitlePanelController.CurentView)
            {
                case Enums.ViewsNames.WelcomeView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        GUIManagerViewController.InsideOutSideController.HideCurrentSceneIE();
                        GUIManagerViewController.WelcomViewController.OpenWelcomeScene();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.WelcomeView;
                        isReadyToGo = true;
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        isReadyToGo = true;
                        GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
                        GUIManagerViewController.WelcomViewController.CloseScene();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.InsideOutsideView;
                    }
                    break;

                case Enums.ViewsNames.InsideOutsideView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        GUIManagerViewController.InsideOutSideController.HideCurrentSceneIE();
                        GUIManagerViewController.WelcomViewController.OpenWelcomeScene();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.WelcomeView;
                        isReadyToGo = true;
                    }
                    else if (SwipeDirection == Swipe.Right)
                    {
                        // Going forward needs an inside/outside choice; otherwise the alert path
                        // runs and the strip stays where it is.
                        if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex != Enums.InsideOutside.None)
                        {
                            isReadyToGo = true;
                            GUIManagerViewController.InsideOutSideController.GotoNextView();
                        }
                        else if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.None)
                        {
                            GUIManagerViewController.InsideOutSideController.CheckViewValidity();
                            isReadyToGo = false;
                        }
                    }
                    break;

                case Enums.ViewsNames.FamilyModelsView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        isReadyToGo = true;
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.InsideOutsideView;
                        GUIManagerViewController.FamilyModelViewController.HideScene();
                        GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        // -1 means no family was picked, so the forward move is blocked and the
                        // user is warned.
                        if (GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected != -1)
                        {
                            isReadyToGo = true;
                            GUIManagerViewController.FamilyModelViewController.GotoNextView();
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                        }
                        if (GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected == -1)
                        {
                            isReadyToGo = false;
                            GUIManagerViewController.FamilyModelViewController.CheckViewValidity();
                        }
                    }
                    break;
                case Enums.ViewsNames.SpecificationsExteriorStairs:
                    if (SwipeDirection == Swipe.Left)
                    {
                        InstanceTitleSceneViewController.isReadyToGo = true;
                        // Sets the title index to the inside/outside view directly; MoveToRight
                        // accepts a lower index here because it only checks the current position.
                        InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.InsideOutsideView);
                        GUIManagerViewController.SpecificationExteriorStair.HideSpecificationExteriorStairView();
                        GUIManagerViewController.InsideOutSideController.ShowInsideOutsideScene();
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        GUIManagerViewController.SpecificationExteriorStair.CheckSelectedAnStairModel();
                    }
                    break;
                case Enums.ViewsNames.SpecificationView:
                    if (SwipeDirection == Swipe.Left)
                    {
                       
                        isReadyToGo = true;

                        // For a classic family whose type list is showing, a back swipe returns to
                        // that list and stays on the specifications screen.
                        if (GUIManagerViewController.SpecsViewController.Familyselected == Enums.FamilyType.CLASSIC && ClasicController.InstanceClassicController.ClassicStairs.activeInHierarchy)
                        {
                            ClasicController.InstanceClassicController.ShowClassicTypeOfStairs();
                        }
                        else
                        {
                            GUIManagerViewController.SpecsViewController.HideSpecificationView();
                            GUIManagerViewController.FamilyModelViewController.ShowFamilyModelView();
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.FamilyModelsView;
                        }
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        SpecificationsViewController specsViewController = FindObjectOfType<SpecificationsViewController>();
                        // A classic family with no type chosen blocks forward movement with an
                        // alert; with no family at all, the selection check runs and the move is
                        // also blocked.
                        if (specsViewController.Familyselected == Enums.FamilyType.CLASSIC && ClasicController.InstanceClassicController.SelectedType == false)
                        {
                            NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                            isReadyToGo = false;
                        }
                        else if (GUIManagerViewController.SpecsViewController.Familyselected != Enums.FamilyType.NONE)
                        {
                            GUIManagerViewController.SpecsViewController.GoToNextScene();
                        }
                        else if (GUIManagerViewController.SpecsViewController.Familyselected == Enums.FamilyType.NONE)
                        {
                            GUIManagerViewController.SpecsViewController.CheckSelectedModelsStair();
                            isReadyToGo = false;
                        }
                    }
                    break;

                case Enums.ViewsNames.StairsModelView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        // The back target depends on the inside/outside choice; for a choice of
                        // None, neither branch runs and the view is unchanged.
                        idSelectedPanel = GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex;
                        if (idSelectedPanel == Enums.InsideOutside.Inside)
                        {
                            isReadyToGo = true;
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.SpecificationView;
                            GUIManagerViewController.StairsModelsViewController.HideScene();
                            GUIManagerViewController.SpecsViewController.ShowSpecificationView();
                            if (GUIManagerViewController.SpecsViewController.Familyselected == Enums.FamilyType.CLASSIC)
                            {
                                ClasicController.InstanceClassicController.ShowClassicView();
                            }
                        }
                        else if (idSelectedPanel == Enums.InsideOutside.Outside)
                        {
                            isReadyToGo = true;
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.InsideOutsideView;
                            // Uses the same back path as the BACK button on the stair-model
                            // screen.
                            GUIManagerViewController.StairsModelsViewController.HideSceneGoBackInsideOustideSelection();
                        }
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        if (GUIManagerViewController.StairsModelsViewController.StairIndexSelected != -1)
                        {
                            isReadyToGo = true;
                            GUIManagerViewController.StairsModelsViewController.GotoNextView();
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsDetailsView;
                        }
                        if (GUIManagerViewController.StairsModelsViewController.StairIndexSelected == -1)
                        {
                            GUIManagerViewController.StairsModelsViewController.CheckViewValidity();
                            isReadyToGo = false;
                        }
                    }
                    break;

                case Enums.ViewsNames.StairsDetailsView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        GUIManagerViewController.StairsDetailsViewController.HideScene();
                        GUIManagerViewController.StairsModelsViewController.ShowModelStairsView();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsModelView;
                        isReadyToGo = true;
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        // Moving forward needs a built 3D object for the final stair; without one
                        // nothing changes, and isReadyToGo keeps its earlier value.
                        if (FilterHandler.Instance.finalStair.object3d != null)
                        {
                            GUIManagerViewController.StairsDetailsViewController.HideViewAndGoToPriceView();
                            GUIManagerViewController.PriceViewController.ShowPriceView();
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.PriceView;
                            isReadyToGo = true;
                        }
                    }
                    break;
                case Enums.ViewsNames.PriceView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        GUIManagerViewController.StairsDetailsViewController.ShowStairDetailViewFromPriceView();
                        GUIManagerViewController.PriceViewController.HidePriceView();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsDetailsView;
                        isReadyToGo = true;
                    }
                    if (SwipeDirection == Swipe.Right)
                    {
                        print(erTitlePanel.gameObject.activeInHierarchy);
                        // The estimate screen can be reached only when its title panel is active
                        // in the hierarchy.
                        if (erTitlePanel.gameObject.activeInHierarchy)
                        {
                            GUIManagerViewController.PriceViewController.HidePriceView();
                            GUIManagerViewController.ERViewController.ShowERView();
                            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.ErView;
                            isReadyToGo = true;
                        }
                    }
                    break;
                case Enums.ViewsNames.ErView:
                    if (SwipeDirection == Swipe.Left)
                    {
                        GUIManagerViewController.ERViewController.HideERView();
                        GUIManagerViewController.PriceViewController.ShowPriceView();
                        TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.PriceView;
                        isReadyToGo = true;
                    }
                    break;


            }
            // When a branch does not set CurentView itself, this returns whatever the called
            // controllers left there, or the unchanged value.
            return TitlePanelController.InstanceTitlePanelController.CurentView;

        }

        /// <summary>
        /// None is the default value, so a fresh controller matches neither branch in ChangeView
        /// until a swipe is detected.
        /// </summary>
        public enum Swipe
        {
            None,
            Left,
            Right
        }
    }
}
