using Enums;
using Dalnolor;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    /// <summary>
    /// This controller manage classic type of stairs
    /// </summary>
	public class ClasicController : MonoBehaviour
    {
        /// <summary>
        /// -1 means neither simple nor turnanta has been chosen yet, and Reset returns it to that
        /// state.
        /// </summary>
        private int simpleOrTurnataIdSelected = (int)Enums.StairType.NONE;

        public GameObject TypeStair;
        public GameObject ClassicStairs;

        public GameObject simple;
        public GameObject turnanta;

        public bool classicWithRailing = false;

        public Button[] StairTypesButtons;

        /// <summary>
        /// Whether a stair type (with or without railing) was selected
        /// </summary>
        [HideInInspector]
        public bool SelectedType = false;

        private static ClasicController clasicCintroller;

        public static ClasicController InstanceClassicController
        {
            get
            {
                // Unity's overloaded bool is false for destroyed objects, so a destroyed instance
                // is found again.
                if (!clasicCintroller)
                {
                    clasicCintroller = FindObjectOfType(typeof(ClasicController)) as ClasicController;
                }

                return clasicCintroller;
            }
        }

        /// <summary>
        /// Gets the index of the selected model, simple or turnanta
        /// </summary>
        /// <value>The index of the selected model, -1 if none</value>
        public int SimpleOrTurnataIdSelected { get { return simpleOrTurnataIdSelected; } }

        Vector3 positionSimpleMC;
        Vector3 positionTurnantaMC;

        public void SelectTypeOfStair( int typeStairId )
        {
            ResetStairRailingButtons();
            // 1 selects the version with railing and enlarges button 0; any other value means no
            // railing and enlarges button 1.
            if (typeStairId == 1)
            {
                StairTypesButtons[0].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                classicWithRailing = true;
            }
            else
            {
                StairTypesButtons[1].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                classicWithRailing = false;
            }
            SelectedType = true;
        }

        /// <summary>
        /// Reset button size on deselected
        /// </summary>
        public void ResetStairRailingButtons()
        {
            foreach (Button item in StairTypesButtons)
            {
                item.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        
        /// <summary>
        /// Evenimentt pentru click pe model de scara
        /// </summary>
        /// <param name="indexOfClick"></param>
        public void OnClickEventsStairsModel(int indexOfClick)
        {
            simpleOrTurnataIdSelected = indexOfClick;
            // The chosen model is shown at full scale and the other one shrunk to 0.8; only 0 and
            // 1 do anything, but the id is stored in any case.
            if (indexOfClick == (int)Enums.StairType.SIMPLE)
            {
                turnanta.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                simple.transform.localScale = new Vector3(1f, 1f, 1f);
                CheckModelStairsSelected(indexOfClick);

            }
            else if (indexOfClick == (int)Enums.StairType.TURNANTA)
            {
                CheckModelStairsSelected(indexOfClick);
                turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
                simple.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        /// <summary>
        /// Show the first scene with the tpye simple or turnanta
        /// </summary>
        public void ShowClassicTypeOfStairs()
        {
            GUIManagerViewController.SpecsViewController.ChangeDescriptionLanguageText("railingDescription");
            ResetBackButton();
            ResetStairRailingButtons();
            SelectedType = false;
            TypeStair.SetActive(true);
            ClassicStairs.SetActive(false);
        }
        /// <summary>
        /// Show the the second scene wit the shape of the stair
        /// </summary>
        public void ShowClassicView()
        {

            if (!SelectedType)
                SelectedType = true;

            // Back is rewired on this screen to only hide the specs; ResetBackButton restores the
            // route back to the family view.
            Button backButton = GUIManagerViewController.SpecsViewController.backButton;
            backButton.onClick.RemoveAllListeners();
            backButton.onClick.AddListener(() =>
            {
                GUIManagerViewController.SpecsViewController.HideSpecificationView();
            });

            GUIManagerViewController.SpecsViewController.ChangeDescriptionLanguageText("description");
            TypeStair.SetActive(false);
            ClassicStairs.SetActive(true);
            //Salvam pozitie MC
            //Save position MC
            positionSimpleMC = simple.transform.position;
            positionTurnantaMC = turnanta.transform.position;

            //forced on set active
            simple.gameObject.SetActive(true);
            turnanta.gameObject.SetActive(true);

            ClasicSimple_Controller.Instance.ShowModernClasicSimpleView();
            ClasicTurnanta_Controller.Instance.ShowModernClasicTurnantaView();
        }

        /// <summary>
        /// Reset pozition from moderbclasicturnata and moderbclasicsimple
        /// </summary>
        public void ResetPositionModerClasicSimpleAndTurnanta()
        {
            // Calling this before ShowClassicView has ever run restores the positions to
            // Vector3.zero.
            simpleOrTurnataIdSelected = (int)Enums.StairType.NONE;
            simple.transform.position = positionSimpleMC;
            turnanta.transform.position = positionTurnantaMC;
            //Reset scale
            turnanta.transform.localScale = new Vector3(1f, 1f, 1f);
            simple.transform.localScale = new Vector3(1f, 1f, 1f);
            //ACtive
            gameObject.GetComponent<HorizontalLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// Verifica daca simple sau turnanta este selectat
        /// </summary>
        /// <param name="idReceived"></param>
        public void CheckModelStairsSelected(int idReceived)
        {
            // Only one model's fields are editable at a time: enabling one disables the other.
            if(idReceived == (int)Enums.StairType.TURNANTA)
            {
                ClasicTurnanta_Controller.Instance.ActivateInputField();
                ClasicSimple_Controller.Instance.DezactivateInputField();
            }
           else if (idReceived == (int)Enums.StairType.SIMPLE)
            {
                ClasicSimple_Controller.Instance.ActivateInputField();
                ClasicTurnanta_Controller.Instance.DezactivateInputField();
            }
        }

        /// <summary>
        /// Reset la click back in view ul cu TYPE OF STAIR
        /// </summary>
        public void ResetBackButton()
        {
            Button backButton = GUIManagerViewController.SpecsViewController.backButton;
            backButton.onClick.RemoveAllListeners();
            backButton.onClick.AddListener(() =>
            {
                GUIManagerViewController.SpecsViewController.HideSpecificationView();
                GUIManagerViewController.FamilyModelViewController.ShowFamilyModelView();
            });
        }
    }
}
