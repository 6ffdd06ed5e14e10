/*
 * Lets the user browse landing choices for the selected stair material with back and next buttons,
 * and keeps the final stair's data and 3D model in step with the choice.
 * ShowPalierCustomizeController builds a list from the material's default landing and some or all
 * of its options, then calls ShowCustomizeButtonLeftRight. That method captures the current stair
 * prefab and runs the same three steps each button press runs: write the entry at the index into
 * the final stair's default components, refresh the label and HasPalier, then have the scene
 * manager rebuild the 3D model. The next show and ResetPalierDefaultsData write the first entry
 * and the captured prefab back. OnDisable returns the index to 0.
 */
using Enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Dalnolor
{
    public class PalierCustomizeController : MonoBehaviour
    {
        /// <summary>
        /// Cache for InstancePalier, filled on first access.
        /// </summary>
        static PalierCustomizeController platfromCustomizeController;
        public Text nameOfCustomize;

        public Button backButton;
        public Button nextButton;

        /// <summary>
        /// Position in stairPalierList of the landing shown and written to the model; 0 is the
        /// material's default.
        /// </summary>
        [SerializeField]
        int currentIndex;
        private LanguageName currentLanguage;
        private Stair finalStair;

        /// <summary>
        /// The stair prefab captured at show time; it is put back when index 0 is shown and on
        /// reset, because a non-default "EUREKA TOURNANT" landing replaces the prefab with its own.
        /// </summary>
        private GameObject stairPrefab;

        private List<StairPalier> stairPalierList = new List<StairPalier>();

        public PalierCustomizeController() { }
        /// <summary>
        /// The first access searches the scene and later accesses return the cached object; while
        /// no such component exists the cache stays null and each access searches again.
        /// </summary>
        public static PalierCustomizeController InstancePalier
        {
            get
            {
                if (platfromCustomizeController == null)
                {
                    platfromCustomizeController = FindObjectOfType<PalierCustomizeController>();
                }

                return platfromCustomizeController;
            }
        }

        /// <summary>
        /// Reads the language and the final stair on each show, so labels use the language current
        /// at that moment.
        /// </summary>
        public void ShowPalierCustomizeController()
        {
            currentLanguage = LanguageManager.Instance.CurrentLanguageName;
            finalStair = FilterHandler.Instance.finalStair;
            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;


            // The list still holds the previous session's entries, so its first entry (the default
            // captured last time) and the base stair prefab are written back before a new list is
            // built from the current default.
            if (stairPalierList != null && stairPalierList.Count > 0)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier = stairPalierList[0];
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab = stairPrefab;
            }

            stairPalierList = new List<StairPalier>();
            stairPalierList.Add(stairMaterial.DefaultComponents.StairPalier);

            // Other models with options get every option appended. "EUREKA TOURNANT" gets a single
            // option picked by turn direction: option 0 for LEFT, option 1 for RIGHT. With any
            // other turn value, or another model without options, only the default remains.
            if (stairMaterial.OptionsComponents.StairPalier.Count > 0 && !string.Equals(FilterHandler.Instance.finalStair.Model, "EUREKA TOURNANT"))
            {
                for (int i = 0; i < stairMaterial.OptionsComponents.StairPalier.Count; i++)
                {
                    stairPalierList.Add(stairMaterial.OptionsComponents.StairPalier[i]);
                }
            }
            else if (string.Equals(FilterHandler.Instance.finalStair.Model, "EUREKA TOURNANT"))
            {
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
                {
                    // Example: with turn LEFT the list becomes [default, option 0], so next leads
                    // to index 1 and back returns to the default; RIGHT reads option 1, so that
                    // case needs at least two options.
                    stairPalierList.Add(stairMaterial.OptionsComponents.StairPalier[0]);
                }
                else if(GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
                {
                    stairPalierList.Add(stairMaterial.OptionsComponents.StairPalier[1]);
                }
            }
                
            // Buttons and model are set from currentIndex as it stands, which is 0 after OnDisable
            // or a reset.
            ShowCustomizeButtonLeftRight();
        }

        private void Start()
        {
            // Listeners are added once in Start, so each press runs a single handler.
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
        /// Back is hidden once the index reaches 0, so the default is the lowest entry reachable by
        /// button.
        /// </summary>
        void ChangeImagesToLeft()
        {

            currentIndex--;

            // After a step left there is always an entry to the right, so next is shown again.
            if (currentIndex < stairPalierList.Count)
            {
                nextButton.gameObject.SetActive(true);
            }

            if (currentIndex <= 0)
            {
                backButton.gameObject.SetActive(false);
            }

            // The model is written first because ChangeGuiData and Update3DStairModel read the
            // landing stored in the final stair, not the list.
            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
        }

        /// <summary>
        /// Example: with three entries, moving from 1 to 2 shows back and, since 2 &gt;= 3 - 1,
        /// hides next.
        /// </summary>
        void ChangeImagesToRight()
        {
            currentIndex++;

            if (currentIndex >= 1 && currentIndex < stairPalierList.Count)
            {
                backButton.gameObject.SetActive(true);
            }

            if (currentIndex >= stairPalierList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }

            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();
        }

        private void ShowCustomizeButtonLeftRight()
        {
            // Both buttons are reset before the checks; a list holding only the default leaves
            // both hidden.
            backButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);

            if (currentIndex > 0)
            {
                backButton.gameObject.SetActive(true);
            }
            if (currentIndex >= stairPalierList.Count - 1)
            {
                nextButton.gameObject.SetActive(false);
            }
            // Captured before Update3DStairModel can replace the prefab, and after the write-back
            // in ShowPalierCustomizeController has restored the earlier one.
            stairPrefab = finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab;
            UpdateDataToModel();
            ChangeGuiData();
            Update3DStairModel();

        }

        /// <summary>
        /// The landing just written to the model decides: when its flag is on, HasPalier is set and
        /// the label shows the entry's description in the current language with double quotes
        /// removed; otherwise the label shows the none text and HasPalier is cleared.
        /// </summary>
        private void ChangeGuiData()
        {
            if (FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier.IsDefaultPalierOn)
            {
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasPalier = true;
                nameOfCustomize.text = stairPalierList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);

            }
            else
            {
                nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
                FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasPalier = false;
            }
        }
        /// <summary>
        /// Three cases: a "EUREKA TOURNANT" at a non-default index uses the landing's
        /// PlatfromPrefab as the stair prefab and rebuilds all components; index 0 restores the
        /// captured prefab and rebuilds all components; any other model at a non-default index only
        /// sends the landing rebuild message.
        /// </summary>
        public void Update3DStairModel()
        {
            if (string.Equals(finalStair.Model, "EUREKA TOURNANT") && currentIndex != 0)
            {
                finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier.PlatfromPrefab;
                // SendMessage calls the named method on the scene manager's GameObject.
                SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelComponets");
            }
            else if(currentIndex == 0)
            {
                finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab = stairPrefab;
                SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelComponets");
            }
            else
            {
                SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelPalier");
            }
        }

        public void UpdateDataToModel()
        {
            // currentIndex must lie within the list here; an empty list makes this index out of
            // range.
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier = stairPalierList[currentIndex];
        }

        /// <summary>
        /// The default landing and captured prefab are written back before Clear, because
        /// afterwards the list is empty and the next show skips its write-back.
        /// </summary>
        public void ResetPalierDefaultsData()
        {
            currentIndex =  0;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasPalier = false;
            FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier = stairPalierList[0];
            finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab = stairPrefab;
            stairPalierList.Clear();
        }

        private void OnDisable()
        {
            // Only the index is reset; the list and the final stair keep their entries until the
            // next show or reset.
            currentIndex =  0;
        }
    }
}
