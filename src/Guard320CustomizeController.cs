/*
 * Steps the user through the guard-320 choices of the stair's selected material with back and next
 * buttons, and writes each choice into that material's default components.
 * ShowGuard320CustomizeController builds the list and the buttons move currentIndex. Every move
 * refreshes the label, the HasGuard320 flag and the model. Because the material is edited in
 * place, list entry 0 keeps its original default so it can be restored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor
{
	public class Guard320CustomizeController : MonoBehaviour
	{
		public Text nameOfCustomize;

		public Button backButton;

		public Button nextButton;

		private static Guard320CustomizeController guard320CustomizeController;

		private List<StairGuard320> stairGuard320List = new List<StairGuard320>();
		// The material the list was built from: its default goes back on it before a rebuild.
		private StairMaterial stairMaterialOfList;

		private StairGuard320 currentStairGuard320;

		private int currentIndex;

		private Enums.LanguageName currentLanguage;

		private Stair finalStair;

		/// <summary>
		/// Looks the controller up in the scene on first use and caches it; while none exists it
		/// returns null.
		/// </summary>
		public static Guard320CustomizeController InstanceGuard320
		{
			get
			{
				if (guard320CustomizeController == null)
				{
					guard320CustomizeController = UnityEngine.Object.FindObjectOfType<Guard320CustomizeController>();
				}
				return guard320CustomizeController;
			}
		}

		public void ShowGuard320CustomizeController()
		{
			currentLanguage = LanguageManager.Instance.CurrentLanguageName;
			finalStair = FilterHandler.Instance.finalStair;
			StairMaterial selectedStairMaterials = FilterHandler.Instance.finalStair.SelectedStairMaterials;
			// UpdateDataToModel overwrote the old material's default, so the saved entry 0 is
			// written back before the list is replaced.
			if (stairGuard320List != null && stairGuard320List.Count > 0)
			{
				stairMaterialOfList.DefaultComponents.StairGuard320 = stairGuard320List[0];
			}
			// Entry 0 is the default and the options follow, e.g. [default, A, B]. currentIndex is
			// kept here and returns to 0 only on OnDisable or a reset.
			stairGuard320List = new List<StairGuard320>();
			stairGuard320List.Add(selectedStairMaterials.DefaultComponents.StairGuard320);
			stairMaterialOfList = selectedStairMaterials;
			if (selectedStairMaterials.OptionsComponents.StairGuard320.Count > 0)
			{
				for (int i = 0; i < selectedStairMaterials.OptionsComponents.StairGuard320.Count; i++)
				{
					stairGuard320List.Add(selectedStairMaterials.OptionsComponents.StairGuard320[i]);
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
			// Hiding back at index 0 is what keeps this from going below 0.
			currentIndex--;
			if (currentIndex <= 0)
			{
				backButton.gameObject.SetActive(false);
			}
			if (currentIndex < stairGuard320List.Count)
			{
				nextButton.gameObject.SetActive(true);
			}
			ChangeGuiData();
			UpdateDataToModel();
		}

		private void ChangeImagesToRight()
		{
			currentIndex++;
			// With 3 entries, going from 1 to 2 shows back, stores entry 2 and hides next, since 2
			// >= 3 - 1.
			if (currentIndex >= 1 && currentIndex < stairGuard320List.Count)
			{
				backButton.gameObject.SetActive(true);
				ChangeGuiData();
				UpdateDataToModel();
				if (currentIndex >= stairGuard320List.Count - 1)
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
			if (currentIndex >= stairGuard320List.Count - 1)
			{
				nextButton.gameObject.SetActive(false);
			}
			ChangeGuiData();
			UpdateDataToModel();
		}

		private void ChangeGuiData()
		{
			// Only a non-null entry marked IsDefaultStairGuard320 sets HasGuard320 and shows its
			// localized description with double quotes stripped; any other entry clears the flag
			// and shows the none text.
			if (stairGuard320List[currentIndex] != null && stairGuard320List[currentIndex].IsDefaultStairGuard320)
			{
				FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard320 = true;
				nameOfCustomize.text = stairGuard320List[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
				return;
			}
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard320 = false;
			nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
		}

		public void UpdateDataToModel()
		{
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard320 = stairGuard320List[currentIndex];
		}

		public void ResetGuard320DefaultsData()
		{
			// Needs the list built by Show: it restores the original default with the flag off,
			// and keeps the list.
			currentIndex = 0;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard320 = false;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard320 = stairGuard320List[0];
		}

		private void OnDisable()
		{
			// So the next opening starts on the default.
			currentIndex = 0;
		}
	}
}
