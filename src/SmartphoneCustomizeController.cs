/*
 * Lets the user browse smartphone module choices for the selected stair material with back and
 * next buttons, updating the label, the final stair's module and its HasSmartPhoneModule flag.
 * ShowSmartPhoneCustomizeController restores the previous list's default on the material it came
 * from, rebuilds the list from the current default and all module options, and applies the entry
 * at the current index through ShowCustomizeButtonLeftRight. Each button press changes the index
 * and runs ChangeGuiData and UpdateDataToModel; no 3D model update is sent. OnDisable returns the
 * index to 0.
 */
using Enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class SmartphoneCustomizeController : MonoBehaviour
    {
        /// <summary>
        /// Cache for InstanceSmartModuleController, filled on first access.
        /// </summary>
        static SmartphoneCustomizeController smartphoneCustomizeController;
        public Text nameOfCustomize;

        public Button backButton;
        public Button nextButton;

        StairStep currentstairStep;
        [SerializeField]
        int currentIndex;
        private LanguageName currentLanguage;
        private Stair finalStair;

        private List<ModuleSmartPhone> smartphoneList = new List<ModuleSmartPhone>();
        // The material the list was built from: its default goes back on it before a rebuild.
        private StairMaterial stairMaterialOfList;

        public SmartphoneCustomizeController() { }
        /// <summary>
        /// The first access searches the scene and later accesses return the cached object; while
        /// none exists each access searches again.
        /// </summary>
        public static SmartphoneCustomizeController InstanceSmartModuleController
        {
            get
            {
                if (smartphoneCustomizeController == null)
                {
                    smartphoneCustomizeController = FindObjectOfType<SmartphoneCustomizeController>();
                }

                return smartphoneCustomizeController;
            }
        }
        public void ShowSmartPhoneCustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;


            // As for the landing and receiver, the earlier default goes back on its material
            // before the list is rebuilt from the current default and options.
            if (smartphoneList.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairModuleSmartPhone = smartphoneList[0];
            }
            smartphoneList = new List<ModuleSmartPhone>();
            smartphoneList.Add(stairMaterial.DefaultComponents.StairModuleSmartPhone);
            // Recorded so the next show restores this material's default even if another material
            // is selected by then.
            stairMaterialOfList = stairMaterial;
            if (stairMaterial.OptionsComponents.StairModuleSmartPhone.Count > 0)
            {
                for (int i = 0; i < stairMaterial.OptionsComponents.StairModuleSmartPhone.Count; i++)
                {
                    smartphoneList.Add(stairMaterial.OptionsComponents.StairModuleSmartPhone[i]);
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

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }
            // Next is shown whenever the list has any entry, which a rebuilt list always has.
            if (smartphoneList.Count > 0)
            {
                nextButton.gameObject.SetActive(true);
            }

            // The label reads the list entry, so it does not depend on the model being written
            // first.
            ChangeGuiData();
            UpdateDataToModel();
        }

        void ChangeImagesToRight()
        {
            // Label and model are updated before the buttons change.
            currentIndex++;
            ChangeGuiData();
            UpdateDataToModel();

            if (currentIndex >= 1)
            {
                backButton.gameObject.SetActive(true);
            }

            // Next hides only when the index equals Count - 1; example: with three entries, moving
            // from 1 to 2 hides it.
            if (currentIndex == smartphoneList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Back is always hidden here, and next is hidden at the last entry, as when the list
        /// holds only the default.
        /// </summary>
        private void ShowCustomizeButtonLeftRight()
        {
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);
            if (currentIndex >= smartphoneList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            ChangeGuiData();
            UpdateDataToModel();

        }

        private void ChangeGuiData()
        {
            // A null entry, or one whose flag is off, clears HasSmartPhoneModule and shows the
            // none text; UpdateDataToModel still stores that entry in the model.
            if (smartphoneList[currentIndex] != null && smartphoneList[currentIndex].IsDefaultModuleSmartPhone)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSmartPhoneModule = true;
                nameOfCustomize.text = smartphoneList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);

            }
            else
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSmartPhoneModule = false;
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                return;
            }

        }

        public void UpdateDataToModel()
        {
            // currentIndex must lie within the list here.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairModuleSmartPhone = smartphoneList[currentIndex];
        }

        /// <summary>
        /// The list is not cleared, so the next show writes its default back onto
        /// stairMaterialOfList before rebuilding.
        /// </summary>
        public void ResetSmartPhoneDefaultsData()
        {
            currentIndex =  0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSmartPhoneModule = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairModuleSmartPhone = smartphoneList[0];
        }

        private void OnDisable()
        {
            currentIndex =  0;
        }
    }
}
