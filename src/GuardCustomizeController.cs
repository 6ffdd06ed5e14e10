/*
 * Drives the back/next browser for the stair guard of the selected material.
 * ShowGuardCustomizeController lists the default followed by the options, and the buttons move
 * currentIndex. Each move updates the label, the HasGuard flag and the material's default
 * StairGuard. The original default stays at list entry 0 so it can be put back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor
{
	public class GuardCustomizeController : MonoBehaviour
	{
		public Text nameOfCustomize;

		public Button backButton;

		public Button nextButton;

		private static GuardCustomizeController guardCustomizeController;

		private StairGuard currentStairGuard;

		private int currentIndex;

		private Enums.LanguageName currentLanguage;

		/// <summary>
		/// Null until the first Show, which is why Show checks for null before restoring.
		/// </summary>
		private List<StairGuard> stairGuarList;
		// The material the list was built from: its default goes back on it before a rebuild.
		private StairMaterial stairMaterialOfList;

		private Stair finalStair;

		public static GuardCustomizeController InstanceGuard
		{
			get
			{
				if (guardCustomizeController == null)
				{
					guardCustomizeController = UnityEngine.Object.FindObjectOfType<GuardCustomizeController>();
				}
				return guardCustomizeController;
			}
		}

		public void ShowGuardCustomizeController()
		{
			currentLanguage = LanguageManager.Instance.CurrentLanguageName;
			finalStair = FilterHandler.Instance.finalStair;
			StairMaterial selectedStairMaterials = FilterHandler.Instance.finalStair.SelectedStairMaterials;
			// Puts the original guard back on the material the previous list came from, undoing
			// the in-place writes of UpdateDataToModel.
			if (stairGuarList != null && stairGuarList.Count > 0)
			{
				stairMaterialOfList.DefaultComponents.StairGuard = stairGuarList[0];
			}
			stairGuarList = new List<StairGuard>();
			// With two options the list is [default, option 1, option 2], so index 2 picks option
			// 2.
			stairGuarList.Add(selectedStairMaterials.DefaultComponents.StairGuard);
			stairMaterialOfList = selectedStairMaterials;
			if (selectedStairMaterials.OptionsComponents.StairGuards.Count > 0)
			{
				for (int i = 0; i < selectedStairMaterials.OptionsComponents.StairGuards.Count; i++)
				{
					stairGuarList.Add(selectedStairMaterials.OptionsComponents.StairGuards[i]);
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
			// Going left from index 1 to 0 shows next and hides back, then shows and stores the
			// default entry.
			if (currentIndex < stairGuarList.Count)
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

		private void ChangeImagesToRight()
		{
			currentIndex++;
			// An index that reaches Count changes nothing on screen or in the model; the last
			// valid move has already hidden next.
			if (currentIndex >= 1 && currentIndex < stairGuarList.Count)
			{
				backButton.gameObject.SetActive(true);
				ChangeGuiData();
				UpdateDataToModel();
				if (currentIndex >= stairGuarList.Count - 1)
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
			// With only the default in the list, next is hidden at index 0.
			if (currentIndex >= stairGuarList.Count - 1)
			{
				nextButton.gameObject.SetActive(false);
			}
			ChangeGuiData();
			UpdateDataToModel();
		}

		private void ChangeGuiData()
		{
			// A null entry, or one not marked IsDefaultStairGuard, counts as no guard: HasGuard
			// goes false and the label gets the none text.
			if (stairGuarList[currentIndex] != null && stairGuarList[currentIndex].IsDefaultStairGuard)
			{
				FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard = true;
				nameOfCustomize.text = stairGuarList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
				return;
			}
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard = false;
			nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
		}

		public void UpdateDataToModel()
		{
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard = stairGuarList[currentIndex];
		}

		public void ResetGuardDefaultsData()
		{
			// Only valid after Show has built the list; index, flag and default guard return to
			// their starting state.
			currentIndex = 0;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasGuard = false;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuard = stairGuarList[0];
		}

		private void OnDisable()
		{
			currentIndex = 0;
		}
	}
}
