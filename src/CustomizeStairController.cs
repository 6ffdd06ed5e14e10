using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    /// <summary>
    /// The customise panel of the details view. It offers an option panel for each part that the
    /// final stair's material has, by default or as options, and starts and resets those panels.
    /// </summary>
    public class CustomizeStairController : MonoBehaviour
    {
        private static CustomizeStairController customizeStairController;

        public static CustomizeStairController Instance
        {
            get
            {
                if (customizeStairController == null)
                {
                    customizeStairController = FindObjectOfType<CustomizeStairController>();
                }
                return customizeStairController;
            }
        }

        public MaterialsCustomizeController materialsCustomize;
        public StepsCustomizeController stepsCustomize;
        public RailingCustomizeController railingCustomize;
        public GuardPalierCustomizeController guardPalierCustomize;
        public LightCustomizeController lightCustomize;
        public GuardCustomizeController guardCustomize;
        public Guard100CustomizeController guard100Customize;
        public Guard120CustomizeController guard120Customize;
        public Guard200CustomizeController guard200Customize;
        public Guard320CustomizeController guard320Customize;
        public ReceptorCustomizeController receptorCustomize;
        public SmartphoneCustomizeController smartphoneCustomize;
        public PalierCustomizeController palierCustomize;
        public GameObject supportCustomize;

        public Text materialTitle;
        public Text stepsTitle;
        public Text railingTitle;
        public Text ledTitle;

        /// <summary>
        /// The railings (article codes) that stand on a support.
        /// </summary>
        private static readonly string[] railingsWithSupport = { "61000014" };

        /// <summary>
        /// The models whose third step option is transparent and lit.
        /// </summary>
        private static readonly string[] stairsTransparent = { "ALASKA DROIT", "ALASKA AVEC PALIER" };

        private string noneText = "none";

        // The reset of each panel that was started, in the order they were started.
        private readonly List<System.Action> resetDefaults = new List<System.Action>();

        /// <summary>
        /// Starts the option panels for the final stair. The material panel and then the landing
        /// panel go first, because both rebuild the stair and the other panels add their parts to
        /// it; the support panel goes before the railing, which decides whether the support stays.
        /// </summary>
        public void ShowCustomize()
        {
            this.gameObject.SetActive(true);
            this.ChangeLanguageCustomize();
            this.resetDefaults.Clear();

            StairMaterial stairMaterial = FilterHandler.Instance.finalStair.SelectedStairMaterials;
            DefaultComponents parts = stairMaterial.DefaultComponents;
            OptionsComponents options = stairMaterial.OptionsComponents;
            SupportCustomizeController support = supportCustomize.GetComponent<SupportCustomizeController>();

            // Each panel, whether the material offers it, its start and its reset, in start order.
            var panels = new List<(GameObject panel, bool offered, System.Action show, System.Action reset)>
            {
                (materialsCustomize.gameObject, true, materialsCustomize.ShowMaterialCustomizeController, materialsCustomize.ResetMaterialDefaultsData),
                (palierCustomize.gameObject, options.StairPalier.Count > 0, palierCustomize.ShowPalierCustomizeController, palierCustomize.ResetPalierDefaultsData),
                (stepsCustomize.gameObject, parts.HasSteps || options.StairSteps.Count > 0, stepsCustomize.ShowStepsCustomizeController, stepsCustomize.ResetStepDefaultsData),
                (supportCustomize, parts.StairSupport.IsDefaultSupport, support.ShowSupportCustomizeController, support.ResetSupportDefaultsData),
                (railingCustomize.gameObject, parts.HasRailing || options.StairRailings.Count > 0, railingCustomize.ShowRailingCustomizeController, railingCustomize.ResetRailingDefaultsData),
                (guardPalierCustomize.gameObject, parts.HasGuarPalier || options.StairGuardsPalier.Count > 0, guardPalierCustomize.ShowGuardPalierCustomizeController, guardPalierCustomize.ResetGuardPalierDefaultsData),
                (guardCustomize.gameObject, parts.HasGuard || options.StairGuards.Count > 0, guardCustomize.ShowGuardCustomizeController, guardCustomize.ResetGuardDefaultsData),
                (guard100Customize.gameObject, parts.HasGuard100 || options.StairGuard100.Count > 0, guard100Customize.ShowGuard100CustomizeController, guard100Customize.ResetGuard100DefaultsData),
                (guard120Customize.gameObject, parts.HasGuard120 || options.StairGuard120.Count > 0, guard120Customize.ShowGuard120CustomizeController, guard120Customize.ResetGuard120DefaultsData),
                (guard200Customize.gameObject, parts.HasGuard200 || options.StairGuard200.Count > 0, guard200Customize.ShowGuard200CustomizeController, guard200Customize.ResetGuard200DefaultsData),
                (guard320Customize.gameObject, parts.HasGuard320 || options.StairGuard320.Count > 0, guard320Customize.ShowGuard320CustomizeController, guard320Customize.ResetGuard320DefaultsData),
                (lightCustomize.gameObject, parts.HasLights || options.StairLight.Count > 0, lightCustomize.ShowLightCustomizeController, lightCustomize.ResetLightDefaultsData),
                (receptorCustomize.gameObject, parts.HasReceptor || options.StairReceptors.Count > 0, receptorCustomize.ShowReceptorCustomizeController, receptorCustomize.ResetReceptorDefaultsData),
                (smartphoneCustomize.gameObject, parts.HasSmartPhoneModule || options.StairModuleSmartPhone.Count > 0, smartphoneCustomize.ShowSmartPhoneCustomizeController, smartphoneCustomize.ResetSmartPhoneDefaultsData),
            };

            // All are hidden first, so that the material panel refreshes none of them when it starts.
            foreach (var option in panels)
            {
                option.panel.SetActive(false);
            }
            foreach (var option in panels)
            {
                option.panel.SetActive(option.offered);
                if (option.offered)
                {
                    option.show();
                    resetDefaults.Add(option.reset);
                }
            }
        }

        /// <summary>
        /// The Edit button: the panel shows over the stair, in place of the description. Hiding
        /// the panel put its option panels back at their first entry, so they start again.
        /// </summary>
        public void ShowCustomizeSetActive()
        {
            GUIManagerViewController.StairsDetailsViewController.DescriptionPanelCustomize.SetActive(false);
            FreeLookCam.Instance.IsCameraMovingRotate = true;
            FreeLookCam.Instance.RotateObject = true;
            this.ShowCustomize();
        }

        public void CloseCustomizeView()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Puts the stair's parts back to their defaults, the panels in the reverse order of their
        /// start, so that the material goes back last.
        /// </summary>
        public void ResetCustomizeView()
        {
            for (int i = resetDefaults.Count - 1; i >= 0; i--)
            {
                resetDefaults[i]();
            }
            resetDefaults.Clear();
        }

        public string SetUpNoneText()
        {
            return noneText;
        }

        public bool RailingHasSupport(string articleCode)
        {
            return System.Array.IndexOf(railingsWithSupport, articleCode) >= 0;
        }

        /// <summary>
        /// A railing on a support brings the support panel, started on the material's supports;
        /// any other railing takes it away.
        /// </summary>
        public void RailingAndSupport(bool hasSupport)
        {
            supportCustomize.SetActive(hasSupport);
            if (hasSupport)
            {
                SupportCustomizeController support = supportCustomize.GetComponent<SupportCustomizeController>();
                support.ShowSupportCustomizeController();
                if (!resetDefaults.Contains(support.ResetSupportDefaultsData))
                {
                    resetDefaults.Add(support.ResetSupportDefaultsData);
                }
            }
        }

        public bool HasStairTransparent(string model)
        {
            return System.Array.IndexOf(stairsTransparent, model) >= 0;
        }

        /// <summary>
        /// Lights the transparent steps of those models, or puts them out.
        /// </summary>
        public void HackAlaska(bool isOn)
        {
            Stair finalStair = FilterHandler.Instance.finalStair;
            if (!HasStairTransparent(finalStair.Model) || finalStair.object3d == null)
            {
                return;
            }

            foreach (Renderer stairRenderer in finalStair.object3d.GetComponentsInChildren<Renderer>())
            {
                stairRenderer.material.SetColor("_EmissionColor", isOn ? Color.white : Color.black);
            }
        }

        private void ChangeLanguageCustomize()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.StairsDetailsView;
            LanguageManager.Instance.LoadLanguage();

            Dictionary<string, string> texts = LanguageManager.Instance.CurrentLanguage.languageDictionary;
            string currentValueFromDic;

            if (texts.TryGetValue("materialTitle", out currentValueFromDic))
            {
                this.materialTitle.text = currentValueFromDic;
            }
            if (texts.TryGetValue("stepsTitle", out currentValueFromDic))
            {
                this.stepsTitle.text = currentValueFromDic;
            }
            if (texts.TryGetValue("railingTitle", out currentValueFromDic))
            {
                this.railingTitle.text = currentValueFromDic;
            }
            if (texts.TryGetValue("ledTitle", out currentValueFromDic))
            {
                this.ledTitle.text = currentValueFromDic;
            }
            if (texts.TryGetValue("none", out currentValueFromDic))
            {
                this.noneText = currentValueFromDic;
            }
        }
    }
}
