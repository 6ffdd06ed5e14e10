/*
 * Browses the light choices of the selected stair material and switches the stair's emissive glow
 * to match. ShowLightCustomizeController lists the default light followed by the options. Each
 * move sets HasLights and the label from the entry and stores it as the material's default
 * StairLight. It then recolors every renderer under the final stair's 3D object. Reset restores
 * entry 0 and clears the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Dalnolor
{
	public class LightCustomizeController : MonoBehaviour
	{
		private static LightCustomizeController lightCustomizeController;

		public Text nameOfCustomize;

		public Button backButton;

		public Button nextButton;

		[SerializeField]
		private int currentIndex;

		private Enums.LanguageName currentLanguage;

		private List<StairLight> stairLightList = new List<StairLight>();
		// The material the list was built from: its default goes back on it before a rebuild.
		private StairMaterial stairMaterialOfList;

		private Stair finalStair;

		public static LightCustomizeController InstanceLight
		{
			get
			{
				if (lightCustomizeController == null)
				{
					lightCustomizeController = UnityEngine.Object.FindObjectOfType<LightCustomizeController>();
				}
				return lightCustomizeController;
			}
		}

		public void ShowLightCustomizeController()
		{
			currentLanguage = LanguageManager.Instance.CurrentLanguageName;
			finalStair = FilterHandler.Instance.finalStair;
			StairMaterial selectedStairMaterials = FilterHandler.Instance.finalStair.SelectedStairMaterials;
			// Writes the saved original light back onto the material this list was built from.
			if (stairLightList != null && stairLightList.Count > 0)
			{
				stairMaterialOfList.DefaultComponents.StairLight = stairLightList[0];
			}
			stairLightList = new List<StairLight>();
			stairLightList.Add(selectedStairMaterials.DefaultComponents.StairLight);
			stairMaterialOfList = selectedStairMaterials;
			if (selectedStairMaterials.OptionsComponents.StairLight.Count > 0)
			{
				for (int i = 0; i < selectedStairMaterials.OptionsComponents.StairLight.Count; i++)
				{
					stairLightList.Add(selectedStairMaterials.OptionsComponents.StairLight[i]);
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
			// Back disappears at index 0; next reappears whenever the index is inside the list.
			if (currentIndex <= 0)
			{
				backButton.gameObject.SetActive(false);
			}
			if (currentIndex < stairLightList.Count)
			{
				nextButton.gameObject.SetActive(true);
			}
			ChangeGuiData();
			UpdateDataToModel();
			Update3DStairModel();
		}

		private void ChangeImagesToRight()
		{
			currentIndex++;
			// Display, model and lights refresh after every right move; only the button states
			// depend on the range checks.
			if (currentIndex >= 1 && currentIndex < stairLightList.Count)
			{
				backButton.gameObject.SetActive(true);
			}
			if (currentIndex >= stairLightList.Count - 1)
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
			nextButton.gameObject.SetActive(false);
			if (currentIndex > 0)
			{
				backButton.gameObject.SetActive(true);
			}
			// With a single entry next stays hidden; with more entries it shows until the last
			// one.
			if (currentIndex < stairLightList.Count - 1)
			{
				nextButton.gameObject.SetActive(true);
			}
			ChangeGuiData();
			UpdateDataToModel();
			Update3DStairModel();
		}

		private void ChangeGuiData()
		{
			// The entry's LightOn decides the outcome: either its localized description with
			// HasLights true, or the none text with HasLights false.
			if (stairLightList[currentIndex].LightOn)
			{
				FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasLights = true;
				nameOfCustomize.text = stairLightList[currentIndex].SearchStoreInfo.StairLanguages.ReturnComponentDescription(currentLanguage).Replace("\"", string.Empty);
				return;
			}
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasLights = false;
			nameOfCustomize.text = CustomizeStairController.Instance.SetUpNoneText();
		}

		public void Update3DStairModel()
		{
			ChangeLight();
		}

		public void UpdateDataToModel()
		{
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairLight = stairLightList[currentIndex];
		}

		private void ChangeLight()
		{
			// Renderers on active objects below the stair's 3D object are collected; a null result
			// returns early.
			Renderer[] stairRenderers = FilterHandler.Instance.finalStair.object3d.GetComponentsInChildren<Renderer>();
			if (stairRenderers == null)
			{
				return;
			}
			for (int i = 0; i < stairRenderers.Length; i++)
			{
				// The glow follows the index, not LightOn: any option after the default (index 1
				// or higher) sets the emission to white, and index 0 sets it to black. Reading
				// Renderer.material gives each renderer its own material instance.
				if (currentIndex > 0)
				{
					stairRenderers[i].material.SetColor("_EmissionColor", Color.white);
					// Logs the material's shader to the console.
					print(stairRenderers[i].material.shader);
				}
				else
				{
					stairRenderers[i].material.SetColor("_EmissionColor", Color.black);
				}
			}
		}

		public void ResetLightDefaultsData()
		{
			currentIndex = 0;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.HasLights = false;
			FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairLight = stairLightList[0];
			// Emptied so the next Show does not restore onto the old material.
			stairLightList.Clear();
		}

		private void OnDisable()
		{
			currentIndex = 0;
		}
	}
}
