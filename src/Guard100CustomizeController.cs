/*
 * Lets the user step with back and next buttons through the guard-100 choices of the stair
 * material selected in FilterHandler's final stair, and writes each choice back onto that
 * material. ShowGuard100CustomizeController builds a list with the material's default guard first
 * and its option guards after it. It then sets button visibility and shows the entry at
 * currentIndex. Each step moves currentIndex, refreshes the label and HasGuard100 through
 * ChangeGuiData, and stores the entry as the material's default through UpdateDataToModel. Because
 * that store overwrites the default, index 0 keeps the original so it can be put back.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalnolor;
using UnityEngine.UI;

namespace Dalnolor
{
    public class Guard100CustomizeController : MonoBehaviour
    {
        public Text nameOfCustomize;
        public Button backButton;
        public Button nextButton;
        private static Guard100CustomizeController guard100CustomizeController;

        #region Singleton

        /// <summary>
        /// Finds the scene's controller with FindObjectOfType on first access and caches it in the
        /// static field; if none exists it returns null and searches again on the next access.
        /// </summary>
        public static Guard100CustomizeController InstanceGuard100
        {
            get
            {
                if (guard100CustomizeController == null)
                {
                    guard100CustomizeController = FindObjectOfType<Guard100CustomizeController>();
                }
                return guard100CustomizeController;
            }
        }

        #endregion

        StairGuard100 currentStairGuard100;
        /// <summary>
        /// Position in stairGuar100List, where 0 is the default entry. OnDisable and
        /// ResetGuard100DefaultsData set it to 0, but ShowGuard100CustomizeController does not, so
        /// it relies on them.
        /// </summary>
        int currentIndex = 0;
        List<StairGuard100> stairGuar100List = new List<StairGuard100>();
        // The material the list was built from: its default goes back on it before a rebuild.
        StairMaterial stairMaterialOfList;


        Enums.LanguageName currentLanguage;
        Stair finalStair;
        public void ShowGuard100CustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial selectedStairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;

            // Before the list is rebuilt, the previous list's default goes back on its material,
            // so an option picked last time does not carry over.
            if (stairGuar100List != null && stairGuar100List.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairGuard100 = stairGuar100List[0];
            }

            stairGuar100List = new List<StairGuard100>();

            // Index 0 is the material's own default, which lets ResetGuard100DefaultsData and the
            // next rebuild restore it.
            stairGuar100List.Add(selectedStairMaterial.DefaultComponents.StairGuard100);
            stairMaterialOfList = selectedStairMaterial;

            if (selectedStairMaterial.OptionsComponents.StairGuard100.Count > 0)
            {
                for (int i = 0; i < selectedStairMaterial.OptionsComponents.StairGuard100.Count; i++)
                {
                    stairGuar100List.Add(selectedStairMaterial.OptionsComponents.StairGuard100[i]);
                }
            }

            // Example: a default plus two options gives 3 entries, and at index 0 only the next
            // button is shown.
            ShowCustomizeButtonLeftRight();
        }

        // Use this for initialization
        void Start()
        {
            // Start runs once per component, so these handlers are added a single time however
            // often the panel is shown.
            backButton.onClick.AddListener(delegate { ChangeImagesToLeft(); });

            nextButton.onClick.AddListener(delegate { ChangeImagesToRight(); });
        }

        void ChangeImagesToLeft()
        {
            currentIndex--;

            // After a step back there is again an entry to the right, so next is shown.
            if (currentIndex < stairGuar100List.Count)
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

            ChangeGuiData();
            UpdateDataToModel();

            if (currentIndex >= 1 && currentIndex < stairGuar100List.Count)
            {
                backButton.gameObject.SetActive(true);
            }

            // Example: with 3 entries, reaching index 2 meets 2 >= 3 - 1 and hides next.
            if (currentIndex >= stairGuar100List.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
        }

        void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            // Makes the buttons match currentIndex on each show. With no options the list has one
            // entry, so 0 >= 0 hides next and both buttons are hidden.
            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }

            if (currentIndex >= stairGuar100List.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            ChangeGuiData();
            UpdateDataToModel();
        }

        private void ChangeGuiData()
        {
            // An entry counts as a guard only when it is non-null and its IsDefaultStairGuard100
            // flag is set. Then HasGuard100 becomes true and the label shows its description in
            // the current language with double quotes removed. Otherwise HasGuard100 is false and
            // the label takes the shared none text from CustomizeStairController.
            if (stairGuar100List[currentIndex] != null && stairGuar100List[currentIndex].IsDefaultStairGuard100)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard100 = true;
                nameOfCustomize.text = stairGuar100List[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
            }
            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard100 = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                return;
            }
        }


        public void UpdateDataToModel()
        {
            // Stores the chosen entry, null included, as the selected material's default guard,
            // replacing the original that index 0 still holds.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard100 = stairGuar100List[currentIndex];
        }

        public void ResetGuard100DefaultsData()
        {
            // Needs a list built by at least one show, since list[0] throws on an empty list. It
            // restores the original default and clears HasGuard100 but leaves the label and
            // buttons as they are.
            currentIndex = 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard100 = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard100 = stairGuar100List[0];
        }

        void OnDisable()
        {
            // Makes the next show start again at the default entry.
            currentIndex = 0;
        }
    }
}
