/*
 * Offers a back and next selector over the guard-200 choices of the stair material currently
 * selected in FilterHandler's final stair. A show rebuilds the list from that material: its
 * default guard first, then its option guards. currentIndex picks the entry. UpdateDataToModel
 * writes it as the material's default StairGuard200, and ChangeGuiData sets the label and
 * HasGuard200. The two write different fields, so their swapped order in some methods gives the
 * same result. Index 0 keeps the original default so it can be put back before a rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalnolor;
using UnityEngine.UI;

namespace Dalnolor
{
    public class Guard200CustomizeController : MonoBehaviour
    {
        public Text nameOfCustomize;
        public Button backButton;
        public Button nextButton;
        private static Guard200CustomizeController guard200CustomizeController;

        #region Singleton

        /// <summary>
        /// Looks up the controller with FindObjectOfType the first time and caches it statically; a
        /// null result leads to another lookup on the next call.
        /// </summary>
        public static Guard200CustomizeController InstanceGuard200
        {
            get
            {
                if (guard200CustomizeController == null)
                {
                    guard200CustomizeController = FindObjectOfType<Guard200CustomizeController>();
                }
                return guard200CustomizeController;
            }
        }

        #endregion

        StairGuard200 currentStairGuard200;
        /// <summary>
        /// Selected position in stairGuar200List, 0 being the default. Only OnDisable and
        /// ResetGuard200DefaultsData set it back to 0.
        /// </summary>
        int currentIndex = 0;
        List<StairGuard200> stairGuar200List = new List<StairGuard200>();
        // The material the list was built from: its default goes back on it before a rebuild.
        StairMaterial stairMaterialOfList;

        Enums.LanguageName currentLanguage;
        Stair finalStair;
        public void ShowGuard200CustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial selectedStairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            // Restores the previous default on its material before rebuilding, so last visit's
            // option does not stay selected.
            if (stairGuar200List != null && stairGuar200List.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairGuard200 = stairGuar200List[0];
            }

            stairGuar200List = new List<StairGuard200>();

            // Putting the default first keeps index 0 as the material's original guard.
            stairGuar200List.Add(selectedStairMaterial.DefaultComponents.StairGuard200);
            stairMaterialOfList = selectedStairMaterial;

            if (selectedStairMaterial.OptionsComponents.StairGuard200.Count > 0)
            {
                for (int i = 0; i < selectedStairMaterial.OptionsComponents.StairGuard200.Count; i++)
                {
                    stairGuar200List.Add(selectedStairMaterial.OptionsComponents.StairGuard200[i]);
                }
            }

            // Example: a default with three options gives 4 entries, and next stays visible until
            // index 3.
            ShowCustomizeButtonLeftRight();
        }

        // Use this for initialization
        void Start()
        {
            // Start runs once, so one handler per button.
            backButton.onClick.AddListener(delegate { ChangeImagesToLeft(); });

            nextButton.onClick.AddListener(delegate { ChangeImagesToRight(); });
        }

        void ChangeImagesToLeft()
        {
            currentIndex--;

            // Reaching index 0 hides back, and after any step back next is visible again.
            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }
            if (currentIndex < stairGuar200List.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            UpdateDataToModel();
            ChangeGuiData();
        }

        void ChangeImagesToRight()
        {
            currentIndex++;

            ChangeGuiData();
            UpdateDataToModel();

            if (currentIndex >= 1 && currentIndex < stairGuar200List.Count)
            {
                backButton.gameObject.SetActive(true);
            }

            // Example: with 4 entries, index 3 meets 3 >= 4 - 1 and hides next.
            if (currentIndex >= stairGuar200List.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
        }

        void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }

            // A list holding only the default hides next too, since 0 >= 0.
            if (currentIndex >= stairGuar200List.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            UpdateDataToModel();
            ChangeGuiData();
        }

        private void ChangeGuiData()
        {
            // The flag is read directly, so every entry in the list must be non-null here. A set
            // flag marks the guard as present and shows its localized description without double
            // quotes; otherwise HasGuard200 is cleared and the none text is shown.
            if (stairGuar200List[currentIndex].IsDefaultStairGuard200)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard200 = true;
                nameOfCustomize.text = stairGuar200List[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
            }
            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard200 = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                return;
            }
        }

        public void UpdateDataToModel()
        {
            // Overwrites the selected material's default guard with the chosen entry, which is why
            // index 0 keeps the original.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard200 = stairGuar200List[currentIndex];
        }

        public void ResetGuard200DefaultsData()
        {
            // Needs the list from an earlier show, or list[0] throws. It restores the original
            // default and clears HasGuard200 without updating the label or buttons.
            currentIndex = 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard200 = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard200 = stairGuar200List[0];
        }

        void OnDisable()
        {
            // Makes the next show begin at the default entry.
            currentIndex = 0;
        }
    }
}
