/*
 * Lets the user browse railing choices with back and next buttons, keeping the final stair's
 * railing, its HasRailing and HasSupport flags, the support panel and the 3D railing in step.
 * ShowRailingCustomizeController rebuilds the list from the selected material's default and all
 * its railing options, remembering that material so its default can be restored on the next
 * rebuild, then sets up buttons and runs the update sequence. Each step writes the entry at the
 * index into the model, refreshes label and flags, and asks the scene manager to rebuild the
 * railing. Moving to a non-default railing may create a popup, limited by a delay counter kept on
 * FreeLookCam and set to 0 on each popup.
 */
using Enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class RailingCustomizeController : MonoBehaviour
    {
        /// <summary>
        /// Cache for InstanceRailing, filled on first access.
        /// </summary>
        static RailingCustomizeController railingCustomizeController;
        /// <summary>
        /// Popup prefab instantiated under parentForPopIn by InstantiatePopup.
        /// </summary>
        public GameObject popInRailing;
        public GameObject parentForPopIn;
        public Text nameOfCustomize;

        public Button backButton;
        public Button nextButton;

        /// <summary>
        /// Position in stairRailingList of the railing shown; 0 is the material's default.
        /// </summary>
        int currentIndex;
        private LanguageName currentLanguage;
        private Stair finalStair;


        /// <summary>
        /// Holds only the most recent popup; ResetRailingDefaultsData destroys it.
        /// </summary>
        public GameObject popupInstance;

        /// <summary>
        /// FreeLookCam's DelayForNextInstantiate must be greater than this for a popup to appear.
        /// </summary>
        public float delayForNextInstantiate = 5f;

        private List<StairRailing> stairRailingList = new List<StairRailing>();
        // The material the list was built from: its default goes back on it before a rebuild.
        private StairMaterial stairMaterialOfList;

        public RailingCustomizeController() { }
        /// <summary>
        /// The first access searches the scene and later accesses return the cached object; while
        /// none exists each access searches again.
        /// </summary>
        public static RailingCustomizeController InstanceRailing
        {
            get
            {
                if (railingCustomizeController == null)
                {
                    railingCustomizeController = FindObjectOfType<RailingCustomizeController>();
                }

                return railingCustomizeController;
            }
        }
        public void ShowRailingCustomizeController()
        {

            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            // The previous default goes back on its material before the list is rebuilt, so a
            // railing chosen last time does not become index 0. Index 0 is written to the model
            // before the buttons are set up, so each show begins from the default railing.
            if (stairRailingList.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairRailing = stairRailingList[0];
            }
            stairRailingList = new List<StairRailing>();
            stairRailingList.Add(stairMaterial.DefaultComponents.StairRailing);
            stairMaterialOfList = stairMaterial;
            // An empty options list leaves only the default, and ShowCustomizeButtonLeftRight then
            // hides both buttons.
            for (int i = 0; i < stairMaterial.OptionsComponents.StairRailings.Count; i++)
            {
                stairRailingList.Add(stairMaterial.OptionsComponents.StairRailings[i]);
            }
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing = stairRailingList[0];
            ShowCustomizeButtonLeftRight();
        }

        public void ChangeLanguageRailing()
        {
        }
        private void Start()
        {
            backButton.onClick.AddListener(() =>
            {
                ChangeImagesToLeft();
            });


            nextButton.onClick.AddListener(() =>
            {
                ChangeImagesToRight();
            });
        }

        /// <summary>
        /// Back hides at 0, and a step left always leaves an entry to the right, so next is shown.
        /// </summary>
        void ChangeImagesToLeft()
        {
            currentIndex--;

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }
            if (currentIndex < stairRailingList.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            // The model is written before ChangeGuiData, which reads the railing from the final
            // stair rather than the list.
            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();

            // Prints the index to the Unity console.
            print(currentIndex);
            // A popup follows a step left only while a non-default railing is still shown.
            if(currentIndex >0)
                InstantiatePopup();
        }

        /// <summary>
        /// Example: with three entries, moving from 1 to 2 shows back and hides next; each step
        /// right tries to show a popup.
        /// </summary>
        void ChangeImagesToRight()
        {
            currentIndex++;

            if (currentIndex >= 1 && currentIndex < stairRailingList.Count)
            {
                backButton.gameObject.SetActive(true);
            }

            if (currentIndex >= stairRailingList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
            InstantiatePopup();
           
        }

        /// <summary>
        /// Sets visibility and applies the entry at the current index without a popup; a list
        /// holding only the default leaves both buttons hidden.
        /// </summary>
        private void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }
            if (currentIndex >= stairRailingList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();

        }

        /// <summary>
        /// When the chosen railing's flag is on, HasRailing is set and the label shows its
        /// description; support changes only if the material has support options. At index 0, or
        /// when RailingHasSupport rejects the railing's article code, support is switched off and
        /// destroyed in the scene; otherwise support is enabled and its panel shown. When the flag
        /// is off, the label shows the none text and the support state is left as it was.
        /// </summary>
        private void ChangeGuiData()
        {
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.IsDefaultRailingOn)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasRailing = true;
                nameOfCustomize.text = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
                if (FilterHandler.Instance.finalStair.SelectedStairMaterials.OptionsComponents.StairSupport.Count > 0)
                {
                    if (currentIndex == 0 || !CustomizeStairController.Instance.RailingHasSupport(FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode.ToString()))
                    {
                        CustomizeStairController.Instance.RailingAndSupport(false);
                        FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSupport = false;
                        SceneManager.Instance.SendMessage("DestroySupport");
                    }
                    else
                    {
                        CustomizeStairController.Instance.RailingAndSupport(true);
                        FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSupport = true;
                        CustomizeStairController.Instance.supportCustomize.SetActive(true);
                    }
                }
            }
            else
            {
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasRailing = false;
            }
        }
        private void Update3DStairModel()
        {
            // Only the railing is rebuilt here, unlike the landing controller, which can rebuild
            // all components.
            SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelRailing");
        }

        void UpdateDataToModel()
        {
             // currentIndex must lie within the list here.
             FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing = stairRailingList[currentIndex];
        }
        /// <summary>
        /// The default railing is written back before Clear, since the next show skips its
        /// write-back on an empty list.
        /// </summary>
        public void ResetRailingDefaultsData()
        {
            currentIndex = 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing = stairRailingList[0];
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasRailing = false;
            stairRailingList.Clear();
            Destroy(popupInstance);
        }
        /// <summary>
        /// A popup appears only for a SIMPLE stair once the camera's counter exceeds
        /// delayForNextInstantiate; resetting the counter to 0 makes the next popup wait until it
        /// passes the threshold again. The text comes from the language dictionary's "popup" entry;
        /// without that key the prefab's own text remains.
        /// </summary>
        private void InstantiatePopup()
        {
            if (GUIManagerViewController.SpecsViewController.StairIndexSelected == Enums.StairType.SIMPLE && FreeLookCam.Instance.DelayForNextInstantiate > delayForNextInstantiate)
            {
                popupInstance = Instantiate(popInRailing, parentForPopIn.transform);

                Text popupText = popupInstance.GetComponentInChildren<Text>();
                if (popupText != null)
                {
                    if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("popup", out string popupStr))
                    {
                        popupText.text = popupStr;
                    }
                }

                Popup popupHandler = popupInstance.GetComponentInChildren<Popup>();
                if (popupHandler != null)
                {
                    popupHandler.SetUpBackGroundColor();
                }

                RectTransform rect = popupInstance.GetComponent<RectTransform>();
                // Zero offsets put the popup's edges on its anchors, so with stretched anchors it
                // covers the parent.
                rect.offsetMax = Vector2.zero;
                rect.offsetMin = Vector2.zero;

                FreeLookCam.Instance.DelayForNextInstantiate = 0;
            }
        }

        private void OnDisable()
        {
            // Only the index is reset; the list, the model and any popup stay as they are.
            currentIndex = 0;
        }
    }

}
