/*
 * Holds the name of the screen currently shown, which the title strip and the view controllers
 * read and write during navigation, and gives lazy access to the single instance found in the
 * scene. It can also resize its 2D box collider to match its rect.
 */
using UnityEngine;


namespace Dalnolor
{
    /// <summary>
    /// Represents titles panel controller.
    /// </summary>
    public class TitlePanelController : MonoBehaviour 
	{
        /// <summary>
        /// Read by ChangeView to choose the swipe case, and set by each view when it becomes the
        /// active screen.
        /// </summary>
        public Enums.ViewsNames currentView;
		private static TitlePanelController titlePanel;

        public Enums.ViewsNames CurentView {
            get{ return currentView; }
            set{ currentView = value; }
        }
      
        /// <summary>
        /// The first call searches the scene and caches the result; if no instance exists it
        /// returns null, and the search runs again on the next call.
        /// </summary>
        public static TitlePanelController InstanceTitlePanelController {
            get {
                if (titlePanel == null) {
                    titlePanel = GameObject.FindObjectOfType<TitlePanelController> ();
                }
                return titlePanel;
            }
            
        }
		public void ChangeBoxColliderSize()
		{
			// Uses the rect's width and height in local units, without scale; the object must have
			// both a RectTransform and a BoxCollider2D.
			Vector2 newColliderSize = new Vector2(this.gameObject.GetComponent<RectTransform>().rect.width,this.gameObject.GetComponent<RectTransform>().rect.height);
			this.gameObject.GetComponent<BoxCollider2D>().size = newColliderSize;
		}
        
    }
}
