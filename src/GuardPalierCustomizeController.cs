/*
 * Lets the user browse the landing-guard options for the selected stair material and rebuilds the
 * 3D stair after every change. ShowGuardPalierCustomizeController lists the default followed by
 * the options. Each button press moves currentIndex, updates the label and the HasGuarPalier flag,
 * stores the entry as the material's default StairGuardPalier, and asks the scene manager to
 * redraw the guard. Reset puts entry 0 back and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor
{
	public class GuardPalierCustomizeController : MonoBehaviour
	{
		private static GuardPalierCustomizeController guardPalierCustomizeController;

		public Text nameOfCustomize;

		public Button backButton;

		public Button nextButton;

		/// <summary>
		/// Serialized, so it shows in the Inspector.
		/// </summary>
		[SerializeField]
		private int currentIndex;

		private StairGuardPalier currentstairGuardPalier;

		private Enums.LanguageName currentLanguage;

		private List<StairGuardPalier> stairGuardPalierList = new List<StairGuardPalier>();
		// The material the list was built from: its default goes back on it before a rebuild.
		private StairMaterial stairMaterialOfList;

		private Stair finalStair;

		public static GuardPalierCustomizeController InstanceGuardPalierController
		{
			get
			{
				if (guardPalierCustomizeController == null)
				{
					guardPalierCustomizeController = UnityEngine.Object.FindObjectOfType<GuardPalierCustomizeController>();
				}
				return guardPalierCustomizeController;
			}
		}

		public void ShowGuardPalierCustomizeController()
		{
			currentLanguage = LanguageManager.Instance.CurrentLanguageName;
			finalStair = FilterHandler.Instance.finalStair;
			StairMaterial selectedStairMaterials = FilterHandler.Instance.finalStair.SelectedStairMaterials;
			// Restores the previous material's original default; this is skipped after a reset,
			// since the reset empties the list.
			if (stairGuardPalierList != null && stairGuardPalierList.Count > 0)
			{
				stairMaterialOfList.DefaultComponents.StairGuardPalier = stairGuardPalierList[0];
			}
			stairGuardPalierList = new List<StairGuardPalier>();
			stairGuardPalierList.Add(selectedStairMaterials.DefaultComponents.StairGuardPalier);
			stairMaterialOfList = selectedStairMaterials;
			if (selectedStairMaterials.OptionsComponents.StairGuardsPalier.Count > 0)
			{
				for (int i = 0; i < selectedStairMaterials.OptionsComponents.StairGuardsPalier.Count; i++)
				{
					stairGuardPalierList.Add(selectedStairMaterials.OptionsComponents.StairGuardsPalier[i]);
				}
			}
			ShowCustomizeButtonLeftRight();
		}

		private void Start()
		{
			backButton.onClick.AddListener(delegate
			{
				ChangeImagesToLeft();
			});
			nextButton.onClick.AddListener(delegate
			{
				ChangeImagesToRight();
			});
		}

		private void ChangeImagesToLeft()
		{
			currentIndex--;
			if (currentIndex < stairGuardPalierList.Count)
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

		private void ChangeImagesToRight()
		{
			currentIndex++;
			// Unlike the shown guard controllers, this always refreshes: with 3 entries, going
			// from 1 to 2 shows back, hides next (2 >= 2), stores entry 2 and redraws.
			if (currentIndex >= 1 && currentIndex < stairGuardPalierList.Count)
			{
				backButton.gameObject.SetActive(true);
			}
			if (currentIndex >= stairGuardPalierList.Count - 1)
			{
				nextButton.gameObject.SetActive(false);
			}
			ChangeGuiData();
			UpdateDataToModel();
			Update3DStairModel();
		}

		private void ShowCustomizeButtonLeftRight()
		{
			// Both buttons start hidden and are turned on from currentIndex; with entries
			// [default, A] at index 0, only next shows.
			backButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
			if (currentIndex > 0)
			{
				backButton.gameObject.SetActive(true);
			}
			if (currentIndex < stairGuardPalierList.Count - 1)
			{
				nextButton.gameObject.SetActive(true);
			}
			ChangeGuiData();
			UpdateDataToModel();
			Update3DStairModel();
		}

		private void ChangeGuiData()
		{
			// Non-null entries marked IsDefaultGuardPalierOn count as a guard; any other entry
			// clears HasGuarPalier and shows the none text.
			if (stairGuardPalierList[currentIndex] != null && stairGuardPalierList[currentIndex].IsDefaultGuardPalierOn)
			{
				FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuarPalier = true;
				nameOfCustomize.text = stairGuardPalierList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
				return;
			}
			nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuarPalier = false;
		}

		public void UpdateDataToModel()
		{
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuardPalier = stairGuardPalierList[currentIndex];
		}

		public void Update3DStairModel()
		{
			// Unity's SendMessage calls the method with this name on the components of the scene
			// manager's GameObject; the model must already hold the new entry by then.
			SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelGuardPalier");
		}

		public void ResetGuardPalierDefaultsData()
		{
			currentIndex = 0;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuarPalier = false;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuardPalier = stairGuardPalierList[0];
			// Clearing after the restore means the next Show starts fresh and does not write this
			// default onto stairMaterialOfList again.
			stairGuardPalierList.Clear();
		}

		private void OnDisable()
		{
			currentIndex = 0;
		}
	}
}
