/*
 * Switches between the simple and the turnanta space-saver models. A click records the chosen
 * type, shows the clicked model at full scale and the other at 0.8, and opens only the clicked
 * type's fields through the two sub-controllers. ShowSpaceSaverView saves both models' positions.
 * It should run before ResetPositionSpaceSaverSimpleAndTurnanta, which restores those positions
 * and clears the choice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor {
    public class SpaceSaverController : MonoBehaviour {

        private static SpaceSaverController spaceSaverController;
        public static SpaceSaverController InstanceSpaceSaverController {
            get {
                if (spaceSaverController == null) {
                    spaceSaverController = FindObjectOfType<SpaceSaverController>();
                }

                return spaceSaverController;
            }
        }

        public GameObject spaceSaverSimpla;
        public GameObject spaceSaverTurnanta;
        private Vector3 positionSimpleSP;
        private Vector3 positionTurnantaSP;

        /// <summary>
        /// Starts as NONE and is exposed read-only through SimpleOrTurnataIdSelectedSpaceSaver.
        /// </summary>
        private int simpleOrTurnataIdSelected = (int)Enums.StairType.NONE;

        public int SimpleOrTurnataIdSelectedSpaceSaver {
            get { return simpleOrTurnataIdSelected; }
        }

        /// <summary>
        /// Stores any index, even one that is neither SIMPLE nor TURNANTA; such an index changes no
        /// scale and no field. Example: clicking TURNANTA sets the turnanta model to scale 1 and
        /// the simple one to 0.8, shows the turnanta fields and hides the simple ones.
        /// </summary>
        public void OnClickEventsStairsModelSP(int indexOfClick) {
            simpleOrTurnataIdSelected = indexOfClick;

            if (indexOfClick == (int)Enums.StairType.SIMPLE) {
                spaceSaverTurnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                spaceSaverSimpla.transform.localScale = new Vector3(1, 1, 1);

                CheckModelSpaceSaverStairsSelected(indexOfClick);
            }

            if (indexOfClick == (int)Enums.StairType.TURNANTA) {
                CheckModelSpaceSaverStairsSelected(indexOfClick);
                spaceSaverTurnanta.transform.localScale = new Vector3(1, 1, 1);
                spaceSaverSimpla.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }

        /// <summary>
        /// Positions are saved before anything else runs. Both sub-controllers' show methods hide
        /// their fields, so no fields appear until a model is clicked.
        /// </summary>
        public void ShowSpaceSaverView() {
            positionSimpleSP = spaceSaverSimpla.transform.position;
            positionTurnantaSP = spaceSaverTurnanta.transform.position;

            spaceSaverSimpla.gameObject.SetActive(true);
            spaceSaverTurnanta.gameObject.SetActive(true);

            SpaceSaverSimple_Controller.InstanceSpaceSaverSimple.ShowSpaceSaverSimpleView();
            SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.ShowSpaceSaverTurnantaView();
        }

        /// <summary>
        /// Until ShowSpaceSaverView has run, the saved positions are Vector3.zero, so both models
        /// would be moved there. Needs a HorizontalLayoutGroup on this same object.
        /// </summary>
        public void ResetPositionSpaceSaverSimpleAndTurnanta() {
            simpleOrTurnataIdSelected = (int)Enums.StairType.NONE;
            spaceSaverSimpla.transform.position = positionSimpleSP;
            spaceSaverTurnanta.transform.position = positionTurnantaSP;

            spaceSaverSimpla.transform.localScale = new Vector3(1, 1, 1);
            spaceSaverTurnanta.transform.localScale = new Vector3(1, 1, 1);

            GetComponent<HorizontalLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// Opens one type's fields and closes the other's so that only one set is visible; any
        /// other id changes nothing.
        /// </summary>
        private void CheckModelSpaceSaverStairsSelected(int idReceived) {
            if (idReceived == (int)Enums.StairType.TURNANTA) {
                SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.ActivateInputField();
                SpaceSaverSimple_Controller.InstanceSpaceSaverSimple.DezactivateInputField();
            } else if (idReceived == (int)Enums.StairType.SIMPLE) {
                SpaceSaverSimple_Controller.InstanceSpaceSaverSimple.ActivateInputField();
                SpaceSaverTurnanta_Controller.InstanceSpaceSaverController.DezactivateInputField();
            }
        }
    }
}
