/*
 * Builds a list of stair supports for the material selected in FilterHandler's final stair, with
 * the material's default support first and its optional supports after it, and lets back and next
 * buttons step through it. Each step writes the support at currentIndex into the final stair's
 * default components. It then sets HasSupport and the label from that stored support and asks the
 * scene manager to rebuild the 3D support. ShowSupportCustomizeController must run before any
 * stepping or reset, since those index the list it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    /// <summary>
    /// Lets the user cycle through the support options of the selected stair material.
    /// </summary>
    public class SupportCustomizeController : MonoBehaviour
    {
        /// <summary>
        /// Cache for InstanceSupport, filled on first access.
        /// </summary>
        private static SupportCustomizeController supportCustomizeController;
        public Text nameOfCustomize;
        public Button backButton;
        public Button nextButton;
        /// <summary>
        /// Default support at index 0, then each option in order; a material with two options gives
        /// three entries, indexes 0 to 2.
        /// </summary>
        private List<StairSupport> stairSupportList;
        // The material the list was built from: its default goes back on it before a rebuild.
        private StairMaterial stairMaterialOfList;

        /// <summary>
        /// Position in stairSupportList of the support written to the model; 0 is the default.
        /// </summary>
        [SerializeField] private int currentIndex = 0;
        /// <summary>
        /// Captured when the panel is shown, so a language change appears only after the next
        /// ShowSupportCustomizeController call.
        /// </summary>
        private Enums.LanguageName currentLanguage;

        public static SupportCustomizeController InstanceSupport
        {
            get
            {
                // The scene is searched only while the cache is null, so if no controller exists
                // every access searches again and returns null.
                if (supportCustomizeController == null)
                {
                    supportCustomizeController = FindObjectOfType<SupportCustomizeController>();
                }

                return supportCustomizeController;
            }
        }

        public void ShowSupportCustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            StairMaterial selectedStairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            if (stairSupportList != null && stairSupportList.Count > 0)
            {
                // UpdateDataToModel overwrote the previous material's default with the chosen
                // support; putting entry 0 back undoes that before the list moves to the new
                // material.
                stairMaterialOfList.DefaultComponents.StairSupport = stairSupportList[0];
            }

            stairSupportList = new List<StairSupport>();
            // Slot 0 keeps the current default so it can be restored later and chosen again by
            // stepping back.
            stairSupportList.Add(selectedStairMaterial.DefaultComponents.StairSupport);
            stairMaterialOfList = selectedStairMaterial;

            if (selectedStairMaterial.OptionsComponents.StairSupport.Count > 0)
            {
                for (int i = 0; i < selectedStairMaterial.OptionsComponents.StairSupport.Count; i++)
                {
                    stairSupportList.Add(selectedStairMaterial.OptionsComponents.StairSupport[i]);
                }
            }

            // currentIndex is used as it stands here, not reset.
            ShowCustomizeButtonLeftRight();
        }

        // Start is called before the first frame update
        void Start()
        {
            //Add Listeners
            backButton.onClick.AddListener(() => { ChangeImagesToLeft(); });
            // The buttons are wired only here, once, when the component starts.
            nextButton.onClick.AddListener(() => { ChangeImagesToRight(); });
        }

        /// <summary>
        /// Change images on the left.
        /// </summary>
        private void ChangeImagesToLeft()
        {
            currentIndex--;

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }

            if (currentIndex < stairSupportList.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
        }

        /// <summary>
        /// Change images on the right.
        /// </summary>
        private void ChangeImagesToRight()
        {
            currentIndex++;

            if (currentIndex >= 1 && currentIndex < stairSupportList.Count)
            {
                backButton.gameObject.SetActive(true);
            }

            // With three entries, stepping from 1 to 2 meets 2 >= 2 and hides next.
            if (currentIndex >= stairSupportList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            // This reads the support still stored in the final stair, the one from before this
            // step, since UpdateDataToModel runs later. If it is the default support and the
            // railing, found by its article code, has no support, the panel is hidden and the
            // method returns without storing the new entry or redrawing.
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.IsDefaultSupport)
            {
                if (!CustomizeStairController.Instance.RailingHasSupport(FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode.ToString()))
                {
                    CustomizeStairController.Instance.supportCustomize.SetActive(false);
                    return;
                }
            }

            CustomizeStairController.Instance.supportCustomize.SetActive(true);

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
        }

        /// <summary>
        /// Get the correct gui list and show customize stair button .
        /// </summary>
        private void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }

            // With no options the list has one entry, so next is hidden at once and both buttons
            // are off.
            if (currentIndex >= stairSupportList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
        }

        /// <summary>
        /// Only change the gui label.
        /// </summary>
        private void ChangeGuiData()
        {
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.IsDefaultSupport)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSupport = true;
                // The description in the captured language, with every double quote removed.
                nameOfCustomize.text = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
            }
            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSupport = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
            }
        }


        /// <summary>
        /// Update data to the 3D model/object
        /// </summary>
        public void Update3DStairModel()
        {
            // SendMessage finds the method by its name at run time, so renaming
            // InstantiateFinalStair3dModelSupport breaks this call without a compile error.
            SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelSupport");
        }


        /// <summary>
        /// Store the currently selected support in the final stair.
        /// </summary>
        public void UpdateDataToModel()
        {
            // Needs the list built by ShowSupportCustomizeController and currentIndex within 0 to
            // Count - 1.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport = stairSupportList[currentIndex];
        }

        /// <summary>
        /// Set the support component to default settings.
        /// </summary>
        public void ResetSupportDefaultsData()
        {
            currentIndex = 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSupport = false;
            // The default entry is restored, but the label, buttons and 3D model are not refreshed
            // here.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport = stairSupportList[0];
        }

        private void OnDisable()
        {
            // The next show starts from the default entry; the support stored in the model is left
            // as it is.
            currentIndex = 0;
        }
    }
}
