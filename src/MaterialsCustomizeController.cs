/*
 * Lets the user step through the stair's available materials and makes each one the selected
 * material of the final stair. ShowMaterialCustomizeController copies finalStair.StairMaterials
 * and starts at index 0. Each move relabels the panel from the material's default stair type.
 * Update3DStairModel then swaps the selected material, asks the scene manager to rebuild the
 * components, and reopens each active component panel so its list is rebuilt from the new
 * material. CurrentIndexMaterial exposes the position to other code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor
{
	public class MaterialsCustomizeController : MonoBehaviour
	{
		/// <summary>
		/// Cache for the scene lookup done by InstanceMaterials.
		/// </summary>
		private static MaterialsCustomizeController materialsCustomizeView;
		public Text nameOfCustomize;

		public Button backButton;

		public Button nextButton;

		[SerializeField]
		private int currentIndex;

		private Stair finalStair;

		private Enums.LanguageName currentLanguage;

		public List<StairMaterial> stairMaterialList = new List<StairMaterial>();

		public static MaterialsCustomizeController InstanceMaterials
		{
			get
			{
				if (materialsCustomizeView == null)
				{
					materialsCustomizeView = UnityEngine.Object.FindObjectOfType<MaterialsCustomizeController>();
				}
				return materialsCustomizeView;
			}
		}

		public int CurrentIndexMaterial
		{
			get
			{
				return currentIndex;
			}
		}

		public void ShowMaterialCustomizeController()
		{
			// Unlike the component controllers, this restarts at the first material on every
			// opening.
			currentIndex = 0;
			currentLanguage = LanguageManager.Instance.CurrentLanguageName;
			finalStair = FilterHandler.Instance.finalStair;
			stairMaterialList = new List<StairMaterial>();
			// A null or empty material list leaves stairMaterialList empty.
			if (finalStair.StairMaterials != null && finalStair.StairMaterials.Count > 0)
			{
				for (int i = 0; i < finalStair.StairMaterials.Count; i++)
				{
					stairMaterialList.Add(finalStair.StairMaterials[i]);
				}
			}
			ShowCustomizeButtonLeftRight();
		}

		private void Start()
		{
			nextButton.onClick.AddListener(delegate
			{
				ChangeImagesToRight();
			});
			backButton.onClick.AddListener(delegate
			{
				ChangeImagesToLeft();
			});
		}

		private void ChangeImagesToLeft()
		{
			currentIndex--;
			if (currentIndex <= 0)
			{
				backButton.gameObject.SetActive(false);
			}
			if (currentIndex < stairMaterialList.Count)
			{
				nextButton.gameObject.SetActive(true);
			}
			ChangeGuiData();
			Update3DStairModel();
		}

		private void ChangeImagesToRight()
		{
			currentIndex++;
			// With 3 materials, moving from 1 to 2 shows back, selects material 2 and hides next,
			// because 2 >= 3 - 1.
			if (currentIndex >= 1 && currentIndex < stairMaterialList.Count)
			{
				backButton.gameObject.SetActive(true);
				ChangeGuiData();
				Update3DStairModel();
				if (currentIndex >= stairMaterialList.Count - 1)
				{
					nextButton.gameObject.SetActive(false);
				}
			}
		}

		private void ShowCustomizeButtonLeftRight()
		{
			backButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(true);
			// No back check is needed because Show always enters at index 0; next hides when only
			// one material exists.
			if (currentIndex >= stairMaterialList.Count - 1)
			{
				nextButton.gameObject.SetActive(false);
			}
			ChangeGuiData();
			Update3DStairModel();
		}

		private void ChangeGuiData()
		{
			// A material without default components leaves the label as it was.
			if (stairMaterialList[currentIndex].HasDefaultComponents)
			{
				// A simple stair type with languages wins; otherwise the label becomes "none" and
				// the turning and U-shaped types are tried in that order.
				if (stairMaterialList[currentIndex].DefaultComponents.StairType.HasDefaultTypeSimple && stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeSimple.SearchStoreInfo.HasStairLanguages)
				{
					nameOfCustomize.text = stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeSimple.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
					return;
				}
				nameOfCustomize.text = "none";
				if (stairMaterialList[currentIndex].DefaultComponents.StairType.HasDefaultTypeTurnanta)
				{
					// For turning and U-shaped types, the stair turn in the specs view picks the
					// left or right variant's description; anything other than LEFT takes the
					// right variant.
					if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
					{
						nameOfCustomize.text = stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeTurnanta.StairTypeTurnantaLeft.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
					}
					else
					{
						nameOfCustomize.text = stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeTurnanta.StairTypeTurnantaRight.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
					}
				}
				else
				{
					nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
					if (stairMaterialList[currentIndex].DefaultComponents.StairType.HasDefaultTypeUShape)
					{
						if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
						{
							nameOfCustomize.text = stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeUShape.StairTypeUShapeLeft.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
						}
						else
						{
							nameOfCustomize.text = stairMaterialList[currentIndex].DefaultComponents.StairType.StairTypeUShape.StairTypeUShapeRight.SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
						}
					}
					else
					{
						nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
					}
				}
			}
		}

		private void Update3DStairModel()
		{
			// The selected material must change first, because the rebuild message and each
			// reopened panel read SelectedStairMaterials, and the shown panels restore their
			// previous material's default before rebuilding.
			FilterHandler.Instance.finalStair.SelectedStairMaterials = stairMaterialList[currentIndex];
			SceneManager.Instance.SendMessage("InstantiateFinalStair3dModelComponets");
			// Only panels active in the hierarchy are rebuilt here.
			if (CustomizeStairController.Instance.stepsCustomize.gameObject.activeInHierarchy)
			{
				StepsCustomizeController.InstanceStepsController.ShowStepsCustomizeController();
			}
			if (CustomizeStairController.Instance.railingCustomize.gameObject.activeInHierarchy)
			{
				RailingCustomizeController.InstanceRailing.ShowRailingCustomizeController();
			}
			if (CustomizeStairController.Instance.guardPalierCustomize.gameObject.activeInHierarchy)
			{
				GuardPalierCustomizeController.InstanceGuardPalierController.ShowGuardPalierCustomizeController();
			}
			if (CustomizeStairController.Instance.lightCustomize.gameObject.activeInHierarchy)
			{
				LightCustomizeController.InstanceLight.ShowLightCustomizeController();
			}
			if (CustomizeStairController.Instance.guard100Customize.gameObject.activeInHierarchy)
			{
				Guard100CustomizeController.InstanceGuard100.ShowGuard100CustomizeController();
			}
			if (CustomizeStairController.Instance.guard120Customize.gameObject.activeInHierarchy)
			{
				Guard120CustomizeController.InstanceGuard120.ShowGuard120CustomizeController();
			}
			if (CustomizeStairController.Instance.guard200Customize.gameObject.activeInHierarchy)
			{
				Guard200CustomizeController.InstanceGuard200.ShowGuard200CustomizeController();
			}
			if (CustomizeStairController.Instance.guard320Customize.gameObject.activeInHierarchy)
			{
				Guard320CustomizeController.InstanceGuard320.ShowGuard320CustomizeController();
			}
		}

		private void CloseMaterialsCustomize()
		{
			// Deactivating the object runs OnDisable, which resets currentIndex to 0.
			base.gameObject.SetActive(false);
		}

		public void ResetMaterialDefaultsData()
		{
			// Puts the first material back as the selected one, without redrawing the model.
			FilterHandler.Instance.finalStair.SelectedStairMaterials = stairMaterialList[0];
		}

		private void OnDisable()
		{
			currentIndex = 0;
		}
	}
}
