using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Dalnolor
{
    /// <summary>
    /// Script for the classic stair panel - corresponding to classic stair type game object
    /// When this script is enabled -> we start the procces of creating a stair in client
    /// </summary>
    public class ClassicStairType : MonoBehaviour, IPointerDownHandler
    {
        #region Variables and Properties
        public int panelIdClicked;
        public Text textSelectionPanel;
        #endregion

        /// <summary>
        /// Reuired method when we are setting up a UI panel to respond to some events
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)
        {
            // Each pointer down replaces the click listener, so a click calls SelectTypeOfStair once.
            if (GUIManagerViewController.SpecsViewController.classicPanel != null)
            {
                gameObject.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                // We add a listener(version 5.6) so we can get the panel Id and we can access different stair types
                gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => ClasicController.InstanceClassicController.SelectTypeOfStair(this.panelIdClicked));
            }
        } // End of OnPointerDown method
    } // End of ClassicStairType class
}// End of namespace Dalnolor
