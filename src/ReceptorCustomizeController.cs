/*
 * Lets the user browse receiver choices for the selected stair material with back and next
 * buttons, updating the label, the final stair's receiver and its HasReceptor flag.
 * ShowReceptorCustomizeController writes the previous list's default back onto the material it
 * came from, rebuilds the list from the current default and all receiver options, and sets buttons
 * and data through ShowCustomizeButtonLeftRight. No 3D model update is sent for a change.
 * OnDisable returns the index to 0.
 */
using Enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class ReceptorCustomizeController : MonoBehaviour
    {
        public Text nameOfCustomize;

        public Button backButton;
        public Button nextButton;

        /// <summary>
        /// Cache for InstanceReceptor, filled on first access.
        /// </summary>
        static ReceptorCustomizeController receptorCustomizeController;

        StairReceptor currentStairReceptor;
        /// <summary>
        /// Position in stairReceptorList of the receiver shown; 0 is the material's default.
        /// </summary>
        int currentIndex;
        private LanguageName currentLanguage;
        private Stair finalStair;

        private List<StairReceptor> stairReceptorList = new List<StairReceptor>();
        // The material the list was built from: its default goes back on it before a rebuild.
        private StairMaterial stairMaterialOfList;

        public ReceptorCustomizeController() { }
        /// <summary>
        /// The first access searches the scene and later accesses return the cached object; while
        /// none exists each access searches again.
        /// </summary>
        public static ReceptorCustomizeController InstanceReceptor
        {
            get
            {
                if (receptorCustomizeController == null)
                {
                    receptorCustomizeController = FindObjectOfType<ReceptorCustomizeController>();
                }

                return receptorCustomizeController;
            }
        }
        public void ShowReceptorCustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            // The previous session's default is written back to its material before the list is
            // rebuilt.
            if (stairReceptorList != null && stairReceptorList.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairReceptor = stairReceptorList[0];
            }

            stairReceptorList = new List<StairReceptor>();
            stairReceptorList.Add(stairMaterial.DefaultComponents.StairReceptor);
            // Recorded so the next show can restore this material's default even if a different
            // material is selected by then.
            stairMaterialOfList = stairMaterial;
            if (stairMaterial.OptionsComponents.StairReceptors.Count > 0)
            {
                for (int i = 0; i < stairMaterial.OptionsComponents.StairReceptors.Count; i++)
                {
                    stairReceptorList.Add(stairMaterial.OptionsComponents.StairReceptors[i]);
                }
            }
                ShowCustomizeButtonLeftRight();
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

        void ChangeImagesToLeft()
        {

            currentIndex--;

            // A step left always leaves an entry to the right, so next is shown; back hides at 0.
            if (currentIndex < stairReceptorList.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }

            // The label reads the list entry directly, so here it does not depend on the model
            // being written first.
            ChangeGuiData();
            UpdateDataToModel();
        }

        void ChangeImagesToRight()
        {
            currentIndex++;
            // The label, model and buttons change only when the new index lies between 1 and Count
            // - 1; the index is incremented in every case.
            if (currentIndex >= 1 && currentIndex < stairReceptorList.Count)
            {
                backButton.gameObject.SetActive(true);
                ChangeGuiData();
                UpdateDataToModel();
                // Example: with three entries, reaching index 2 hides next since 2 >= 3 - 1.
                if (currentIndex >= stairReceptorList.Count - 1)
                {
                    nextButton.gameObject.SetActive(false);
                }
            }
        }

        private void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }
            // A list holding only the default leaves both buttons hidden.
            if (currentIndex >= stairReceptorList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            ChangeGuiData();
            UpdateDataToModel();

        }

        /// <summary>
        /// The list entry's own flag decides: when on, HasReceptor is set and its description is
        /// shown with double quotes removed; otherwise HasReceptor is cleared and the none text is
        /// shown.
        /// </summary>
        private void ChangeGuiData()
        {
            if (stairReceptorList[currentIndex].IsDefaultStairReceptor)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasReceptor = true;
                nameOfCustomize.text = stairReceptorList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
            }

            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasReceptor = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                return;
            }
        }

        public void UpdateDataToModel()
        {
            // currentIndex must lie within the list here.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairReceptor = stairReceptorList[currentIndex];
        }
        /// <summary>
        /// The list is not cleared, so the next show writes this list's default back onto
        /// stairMaterialOfList before rebuilding.
        /// </summary>
        public void ResetReceptorDefaultsData()
        {
            currentIndex =  0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasReceptor = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairReceptor = stairReceptorList[0];
        }

        private void OnDisable()
        {
            currentIndex =  0;
        }
    }
}
