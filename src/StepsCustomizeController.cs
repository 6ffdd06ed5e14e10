/*
 * Lets the user browse step choices for the selected stair material with back and next buttons,
 * updating the label, the final stair's step, its HasSteps and HasLights flags and the 3D steps.
 * When the material has HasStepPalier set, a parallel list of step landings is also built, and the
 * same index picks the step landing written into the model. ShowStepsCustomizeController restores
 * the previous lists' defaults on the material they came from, rebuilds the lists, then runs
 * ShowCustomizeButtonLeftRight. Each press changes the index and runs the label, model and 3D
 * updates in that order.
 */
using Enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class StepsCustomizeController : MonoBehaviour
    {
        /// <summary>
        /// Cache for InstanceStepsController, filled on first access.
        /// </summary>
        static StepsCustomizeController stepsCustomizeController;
        public Text nameOfCustomize;

        public Button backButton;
        public Button nextButton;
        /// <summary>
        /// Step landings indexed with the same currentIndex as stairStepList; built only when the
        /// material has HasStepPalier set.
        /// </summary>
        private List<StairStepPalier> stairPalierStepList;
        StairStep currentstairStep;
        [SerializeField]
        int currentIndex;
        private LanguageName currentLanguage;
        private Stair finalStair;

        private List<StairStep> stairStepList = new List<StairStep>();
        // The material the lists were built from: their defaults go back on it before a rebuild.
        private StairMaterial stairMaterialOfList;
        public StepsCustomizeController() { }
        /// <summary>
        /// The first access searches the scene and later accesses return the cached object; while
        /// none exists each access searches again.
        /// </summary>
        public static StepsCustomizeController InstanceStepsController
        {
            get
            {
                if (stepsCustomizeController == null)
                {
                    stepsCustomizeController = FindObjectOfType<StepsCustomizeController>();
                }

                return stepsCustomizeController;
            }
        }
        public void ShowStepsCustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;


            // stairMaterialOfList still names the previous material here, since it is updated only
            // after both lists are rebuilt.
            if (stairStepList != null && stairStepList.Count > 0)
            {
                stairMaterialOfList.DefaultComponents.StairStep = stairStepList[0];
            }

            stairStepList = new List<StairStep>();
            stairStepList.Add(stairMaterial.DefaultComponents.StairStep);
            if (stairMaterial.OptionsComponents.StairSteps.Count > 0)
            {
                for (int i = 0; i < stairMaterial.OptionsComponents.StairSteps.Count; i++)
                {
                    stairStepList.Add(stairMaterial.OptionsComponents.StairSteps[i]);
                }
            }

            // Without HasStepPalier the step-landing list keeps whatever it held from an earlier
            // show.
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasStepPalier)
            {
                if (stairPalierStepList != null && stairPalierStepList.Count > 0)
                {
                    stairMaterialOfList.DefaultComponents.StairStepPalier = stairPalierStepList[0];
                }

                stairPalierStepList = new List<StairStepPalier>();
                stairPalierStepList.Add(stairMaterial.DefaultComponents.StairStepPalier);
                // The loop runs only when the material has step options, and then adds every
                // step-landing option.
                if (stairMaterial.OptionsComponents.StairSteps.Count > 0)
                {
                    for (int i = 0; i < stairMaterial.OptionsComponents.StairStepPaliers.Count; i++)
                    {
                        stairPalierStepList.Add(stairMaterial.OptionsComponents.StairStepPaliers[i]);
                    }
                }
            }
            stairMaterialOfList = stairMaterial;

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
            if (currentIndex < stairStepList.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }

            ChangeGuiData();
            UpdateDataToModel();
            Update3DStairModel();
        }

        void ChangeImagesToRight()
        {
            currentIndex++;
            // Example: with three steps, moving from 1 to 2 shows back and hides next since 2 >= 3
            // - 1.
            if (currentIndex >= 1 && currentIndex < stairStepList.Count)
            {
                backButton.gameObject.SetActive(true);
            }
       
            if (currentIndex >= stairStepList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            ChangeGuiData();
            UpdateDataToModel();
            Update3DStairModel();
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
            if (currentIndex >= stairStepList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            ChangeGuiData();
            UpdateDataToModel();
            Update3DStairModel();
        }

        /// <summary>
        /// The list entry's own flag decides; a null entry or a cleared flag shows the none text
        /// and clears HasSteps, leaving HasLights as it was.
        /// </summary>
        private void ChangeGuiData()
        {
            if (stairStepList[currentIndex] != null && stairStepList[currentIndex].IsDefaultStepsOn)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSteps = true;
                nameOfCustomize.text = stairStepList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
                // Lights go on at index 2, or at index 3 when HasStairTransparent accepts the
                // model; example: index 3 with a model it rejects turns them off, and HackAlaska
                // gets the same value as HasLights.
                if (currentIndex == 2 || (currentIndex == 3 && CustomizeStairController.Instance.HasStairTransparent(FilterHandler.Instance.finalStair.Model)))
                {
                    CustomizeStairController.Instance.HackAlaska(true);
                    FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasLights = true;
                }
                else
                {
                    CustomizeStairController.Instance.HackAlaska(false);
                    FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasLights = false;

                }
            }
            else
            {
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSteps = false;
            }
        }

        public void UpdateDataToModel()
        {
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairStep = stairStepList[currentIndex];
            // The step landing is replaced only while the one already in the model has its flag
            // on; the step-landing list then needs an entry at the same index as the step.
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairStepPalier.IsDefaultStepPalierOn)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairStepPalier = stairPalierStepList[currentIndex];
            }
        }
        public void Update3DStairModel()
        {
            // Only the steps are rebuilt, after the model has been written.
            SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelStep");
        }

        /// <summary>
        /// Clears only the step list; the step-landing list and the model's step landing are left
        /// unchanged.
        /// </summary>
        public void ResetStepDefaultsData()
        {
            currentIndex= 0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasSteps = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairStep = stairStepList[0];
            stairStepList.Clear();
        }

        private void OnDisable()
        {
            // Only the index is reset; lists and model keep their entries until the next show or
            // reset.
            currentIndex= 0;
        }
    }
}
