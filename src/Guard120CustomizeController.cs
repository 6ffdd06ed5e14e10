/*
 * Drives a back and next picker over the guard-120 choices of the stair material currently
 * selected in FilterHandler's final stair. On each show the list is rebuilt with the material's
 * default guard at index 0, followed by its option guards in order. currentIndex selects the
 * entry. ChangeGuiData sets the label and HasGuard120 from it, and UpdateDataToModel writes it as
 * the material's default StairGuard120. The default is overwritten by each step, so the original
 * in index 0 is put back on the old material before every rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalnolor;
using UnityEngine.UI;

namespace Dalnolor
{
    public class Guard120CustomizeController : MonoBehaviour
    {
        private static Guard120CustomizeController guard120CustomizeController;

        public Text nameOfCustomize;
        public Button backButton;
        public Button nextButton;

        #region Singleton

        /// <summary>
        /// Finds the controller with FindObjectOfType on first use and keeps it in the static
        /// field; when none is found, null is returned and the search repeats next time.
        /// </summary>
        public static Guard120CustomizeController InstanceGuard120
        {
            get
            {
                if (guard120CustomizeController == null)
                {
                    guard120CustomizeController = FindObjectOfType<Guard120CustomizeController>();
                }
                return guard120CustomizeController;
            }
        }

        #endregion

        StairGuard120 currentStairGuard120;
        /// <summary>
        /// Index into stairGuar120List. It is reset to 0 only by OnDisable and
        /// ResetGuard120DefaultsData, so a show keeps whatever value was left.
        /// </summary>
        int currentIndex = 0;
        List<StairGuard120> stairGuar120List = new List<StairGuard120>();
        // The material the list was built from: its default goes back on it before a rebuild.
        StairMaterial stairMaterialOfList;

        Enums.LanguageName currentLanguage;
        Stair finalStair;

        public void ShowGuard120CustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial selectedStairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            // The old default goes back on its material first, so a choice from the last visit is
            // dropped when the list is rebuilt.
            if (stairGuar120List != null && stairGuar120List.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairGuard120 = stairGuar120List[0];
            }

            stairGuar120List = new List<StairGuard120>();

            // The default always goes first, so index 0 means the material's original guard.
            stairGuar120List.Add(selectedStairMaterial.DefaultComponents.StairGuard120);
            stairMaterialOfList = selectedStairMaterial;

            if (selectedStairMaterial.OptionsComponents.StairGuard120.Count > 0)
            {
                for (int i = 0; i < selectedStairMaterial.OptionsComponents.StairGuard120.Count; i++)
                {
                    stairGuar120List.Add(selectedStairMaterial.OptionsComponents.StairGuard120[i]);
                }
            }

            // Example: one default and one option give 2 entries, so at index 0 back is hidden and
            // next is shown.
            ShowCustomizeButtonLeftRight();
        }

        // Use this for initialization
        void Start()
        {
            // Start runs once, so each button gets exactly one handler here.
            backButton.onClick.AddListener(delegate
            {
                ChangeImagesToLeft();
            });

            nextButton.onClick.AddListener(delegate { ChangeImagesToRight(); });
        }

        void ChangeImagesToLeft()
        {
            currentIndex--;

            // A step back always leaves an entry to the right, so next becomes visible.
            if (currentIndex < stairGuar120List.Count)
            {
                nextButton.gameObject.SetActive(true);
            }
            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }

            ChangeGuiData();
            UpdateDataToModel();
        }

        void ChangeImagesToRight()
        {
            currentIndex++;

            // Here the label and model change only when the new index is in 1 to Count - 1.
            // Example: with 3 entries, going from 1 to 2 updates both, then hides next since 2 >=
            // 2.
            if (currentIndex >= 1 && currentIndex < stairGuar120List.Count)
            {
                backButton.gameObject.SetActive(true);
                ChangeGuiData();
                UpdateDataToModel();
                if (currentIndex >= stairGuar120List.Count - 1)
                {
                    nextButton.gameObject.SetActive(false);
                }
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

            // With only the default entry, 0 >= 0 hides next as well, leaving no buttons.
            if (currentIndex >= stairGuar120List.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            ChangeGuiData();
            UpdateDataToModel();
        }

        private void ChangeGuiData()
        {
            // A non-null entry with IsDefaultStairGuard120 set marks the guard as present and
            // shows its localized description without double quotes. Any other entry clears
            // HasGuard120 and shows CustomizeStairController's none text.
            if (stairGuar120List[currentIndex] != null && stairGuar120List[currentIndex].IsDefaultStairGuard120)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard120 = true;
                nameOfCustomize.text = stairGuar120List[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
            }
            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard120 = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
            }
        }

        public void UpdateDataToModel()
        {
            // Replaces the selected material's default guard with the chosen entry; the original
            // survives only in index 0.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard120 = stairGuar120List[currentIndex];
        }

        public void ResetGuard120DefaultsData()
        {
            // Requires a list built by an earlier show, or list[0] throws. It restores the
            // original default and clears HasGuard120 without redrawing the label or buttons.
            currentIndex = 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard120 = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard120 = stairGuar120List[0];
        }

        void OnDisable()
        {
            // Sends the next show back to the default entry.
            currentIndex = 0;
        }
    }
}
