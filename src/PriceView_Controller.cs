/*
 * Builds the price list for the configured stair, one row per component it contains, then totals
 * the prices by quantity and offers two ways to export the selection. ShowPriceView must run
 * before anything else. It loads the price table, clones one row from a template for each
 * component, and appends to two parallel lists: pricePrefab for the rows and customizePriceList
 * for their unit prices. The local export writes a PDF with iTextSharp. The other export posts a
 * JSON summary and a camera screenshot to a server and opens the link it returns. Both exports
 * read back the texts of those same rows, so they only give a useful result while the view is
 * showing. HidePriceView destroys the rows and clears both lists so the next ShowPriceView starts
 * empty, and the remaining buttons open reseller, video or assembly-instruction pages for the
 * current language.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using DalnolorEvent;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;



namespace Dalnolor
{
    /// <summary>
    /// Most public Text, Button, Camera and GameObject fields are references assigned in the Unity
    /// inspector. The methods use them without null checks, so each one must be set before the view
    /// is shown or a button is pressed.
    /// </summary>
    public class PriceView_Controller : MonoBehaviour
    {
        /// <summary>
        /// Set just before each CreatePrefabForPriceContaint call. Its enum name becomes the name
        /// of the cloned row, and the exports match that name against the keys of
        /// GetHashtableComponents, so each enum name used here must equal one of those keys.
        /// </summary>
        Enums.ComponentsStair componentFinalStair;


        /// <summary>
        /// Refreshed from LanguageManager at the start of each export. It picks the per-language
        /// JSON template "JSON/PdfJSON" + language name.
        /// </summary>
        Enums.LanguageName currentLanguageName;

        public Text descriptionText;
        public Text codeArtText;
        public Text descriptionTableText;
        public Text codeEANText;
        public Text priceWithTVAText;
        public Text quantityText;
        public Text bluePrintText;
        public Text searchStoreText;
        public Text downloadText;
        public Text nextButtonText;
        public Text backButtonText;

        public Text totalText;
        public Text totalValueText;

        /// <summary>
        /// Template row. CreatePrefabForPriceContaint writes into its Text children and then clones
        /// it, so every clone copies whatever texts the template holds at that moment. The exports
        /// read children 0, 1, 2, 4 and 5 as code, description, EAN, quantity and price.
        /// </summary>
        public GameObject contentPrefab;

        /// <summary>
        /// Parent of the cloned rows. UpdateTotalPrice reads its InputFields in child order and
        /// pairs the i-th field with the i-th price.
        /// </summary>
        public GameObject contentContainer;

        public GameObject detailCustomizePanel;
        public GameObject messageCustomizePanel;
        public GameObject loadingPanel;
        public GameObject pdfViewer;

        private List<string> textQuantityInitValue = new List<string>();
        private int defaultValueQuantity = 1;
        /// <summary>
        /// Cloned rows in creation order. Each index matches the same index in customizePriceList
        /// because both are appended in the same call and skipped together on an invalid code.
        /// </summary>
        public List<GameObject> pricePrefab;
        /// <summary>
        /// Recomputed from zero on every UpdateTotalPrice call.
        /// </summary>
        private float totalPrice;
        /// <summary>
        /// Unit price of each row, or 0 when prices are hidden or the device is offline outside
        /// debug mode. Recreated by ShowPriceView and cleared by HidePriceView.
        /// </summary>
        public List<float> customizePriceList;

        /// <summary>
        /// Filled from DescriptionContainerStairController only when the local PDF is built. It
        /// gives the label printed beside each attribute value.
        /// </summary>
        public List<string> onlyKeysForDetailsStairAtributes;
        /// <summary>
        /// Ordered list of attribute keys. Entries 1 to 24 are read by the exports, so it must hold
        /// at least 25 entries. Entry 1 also supplies the stair name in titles.
        /// </summary>
        public List<string> keysForDetailsCurrentLanguage = new List<string>();
        /// <summary>
        /// Attribute values keyed by the entries of keysForDetailsCurrentLanguage. Every key read
        /// in the 1..24 loop must be present, or the dictionary lookup throws.
        /// </summary>
        public Dictionary<string, string> keysForDetailsPriceView = new Dictionary<string, string>();

        private Enums.LanguageName currentLanguage;


        /// <summary>
        /// The "price" node of the price JSON, keyed first by country code and then by article
        /// code. It also has a "coin" entry per country.
        /// </summary>
        private JSONNode jSONResources;
        /// <summary>
        /// Currency label of the current country, read once per LoadPriceResources call. It is
        /// appended to every shown price and to the total.
        /// </summary>
        private string typeOfCoin;


        /// <summary>
        /// Last URL built by a redirect method. It is overwritten on every button press.
        /// </summary>
        private string link;

        /// <summary>
        /// These three texts are set only by SetSectionFooterTitle. They stay unset until it runs
        /// once, and they keep the previous language's values for any language it does not handle.
        /// </summary>
        private string textNotaBottomStairTablePdf;
        private string textUserSelection;
        public string titlePdfDocumentStairName;

        public Button backButtonPV;
        public Button nextButtonPV;
        public Button searchStoreButton;
        public Button downloadButton;
        public Button videoButton;
        public Button montajeInstructions;
        /// <summary>
        /// Mirrors the currency shown with the total, or is empty when the total is hidden.
        /// </summary>
        public string typeBan;
        public string copyV;

        /// <summary>
        /// Pixel size of the offscreen render texture and screenshot used in both exports. The
        /// Range attribute limits the values only in the inspector.
        /// </summary>
        [Header("Print Screen Camera Settings")]
        [Range(32, 2048)]
        public int resolutionWidth = 1024;
        [Range(32, 2048)]
        public int resoulutionHeight = 1024;
        public Camera printScreenCamera;
        public Transform targetToLookAt;
        /// <summary>
        /// PNG bytes of the most recent screenshot. Each export overwrites them before use.
        /// </summary>
        byte[] bytes;

        [Space(10)]
        private string urlPDF = "http://configurator.stairs-vendor.example/apipdf/public/generate-pdf";

        /// <summary>
        /// Base pages for the reseller, video and instruction buttons. The redirect methods append
        /// a path segment and a language query to them.
        /// </summary>
        private string urlResellers = "http://stairs-vendor.example/revendeurs/";
        private string urlInstallationVideos = "https://www.stairs-vendor.example/montage/vid%C3%A9os-de-montage/";
        private string urlInstallationInstructions = "https://www.stairs-vendor.example/montage/notices-de-montage/";

        /// <summary>
        /// Maps lists of model first words to a path segment of the instruction pages. Several
        /// models can share one segment, and matching is by substring against each listed word, not
        /// by dictionary key lookup.
        /// </summary>
        private Dictionary< List<string>, string> urlDictionaryAssemblyInstructionStairRedirection = new Dictionary<List<string>, string>()
                {
                       { new List<string>{ "ALASKA"}, "alaska"},
                       { new List<string>{ "TRIAX"}, "triax"},
                       { new List<string>{ "GOMERA"}, "gomera"},
                       { new List<string>{ "KALEA"}, "kalea"},
                       { new List<string>{ "TAMBORA"}, "tambora"},
                       { new List<string>{ "ETNA"}, "etna"},
                       { new List<string>{ "EUREKA"}, "eureka"},
                       { new List<string>{ "BIAX" }, "biax"},
                       { new List<string>{ "BRETAGNE" }, "bretagne"},
                       { new List<string>{ "AUVERGNE"}, "auvergne"},
                       { new List<string>{ "ATLANTIS"}, "atlantis"},
                       { new List<string>{ "PROVENCE" }, "provence"},
                       { new List<string>{ "SAVOIE"}, "savoie"},
                       { new List<string>{ "JURA"}, "jura"},
                       { new List<string>{ "NEVADA"}, "nevada"},
                       { new List<string>{ "TRADI" }, "tradi-eco"},
                       { new List<string>{ "ARDENNES"}, "ardennes"},
                       { new List<string>{ "ALSACE"}, "alsace"},
                       { new List<string>{ "COTTAGE"}, "cottage"},
                       { new List<string>{ "PHOENIX"}, "phoenix"},
                       { new List<string>{ "ARIZONA"}, "arizona"},
                       { new List<string>{ "HOUSTON"}, "houston"},
                       { new List<string>{ "TOKYO", "OSAKA", "SATURNE", "KRONOS" }, "saturne-kronos-tokyo-osaka"},
                       { new List<string>{ "COLUMBIA" }, "columbia"},
                       { new List<string>{ "VEGA" }, "vega"},
                       { new List<string>{ "SIGMA" }, "sigma"},
                       { new List<string>{ "KAPPA" }, "kappa"},
                       { new List<string>{ "OMEGA" }, "omega"},
                       { new List<string>{ "ALPHA" }, "alpha"},
                       { new List<string>{ "SQUARE LUXE", "SQUARE WOOD" }, "square-luxe-square-wood"},
                       { new List<string>{ "DELTA"}, "delta"},
                       { new List<string>{ "OTHELLO" }, "othello"},
                       { new List<string>{ "THERMOWOOD" }, "thermowood"},
                       { new List<string>{ "EASYSTEEL", "ECOSTEEL", "EASYALU" }, "easysteel-ecosteel-easyalu"},
                       { new List<string>{ "CONFORTWOOD", "ECOTOP", "ISOWOOD", "ISOKIT" }, "confortwood-ecotop-isowood-isokit"}
                };

        /// <summary>
        /// Only these model families have a video page. For any other model,
        /// RedirectToDalnolorSiteVideosCurrentLanguage opens nothing.
        /// </summary>
        private Dictionary<List<string>, string> urlDictionaryVideosFamilyRedirection = new Dictionary<List<string>, string>()
                {
                       { new List<string>{ "ALASKA", "TRIAX", "GOMERA", "KALEA", "TAMBORA", "ETNA"}, "volcano"},
                       { new List<string>{ "EUREKA", "AUVERGNE"}, "modern"},
                       { new List<string>{ "PHOENIX"}, "gain-de-place"},
                       { new List<string>{ "OTHELLO"}, "spirales"}
                };

        public PriceView_Controller() { }

        /// <summary>
        /// Shows the view and creates one price row per component present on FilterHandler's final
        /// stair, always in this fixed order. It then totals the rows, slides the title to this
        /// view and translates the labels. It does not clear pricePrefab, so HidePriceView must
        /// have run since the last call or old rows remain ahead of the new ones.
        /// </summary>
        public void ShowPriceView()
        {
            FreeLookCam.Instance.RecheckForCorectPosition();
            this.gameObject.SetActive(true);
            detailCustomizePanel.gameObject.SetActive(true);
            contentPrefab.gameObject.SetActive(true);
            contentContainer.gameObject.SetActive(true);
            messageCustomizePanel.SetActive(true);

            // Must run before any row is created, since CreatePrefabForPriceContaint reads
            // jSONResources and typeOfCoin.
            LoadPriceResources();

            // Fresh list for this showing. The rows in pricePrefab are not reset here.
            customizePriceList = new List<float>();

            Stair finalStair = FilterHandler.Instance.finalStair;

            detailCustomizePanel.SetActive(true);
            messageCustomizePanel.SetActive(false);

            // A flag that is true adds exactly one row, and the row order here fixes the order in
            // the table and both exports. Each block sets componentFinalStair first because the
            // new clone takes its name from it.
            if (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeSimple)
            {
                componentFinalStair = Enums.ComponentsStair.stairSimple;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeSimple.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeSimpleSecoundComponent)
            {
                // Writes the second component's article code to the log before its row is created.
                Debug.Log(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeSimpleSecoundComponent.SearchStoreInfo.ArticoleCode);
                componentFinalStair = Enums.ComponentsStair.stairSimpleSecoundComponent;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeSimpleSecoundComponent.SearchStoreInfo);
            }
            // Turning and U-shaped stairs use the left or right variant from the specs view. If
            // StairTurn is neither LEFT nor RIGHT, no row is added for the stair body.
            if (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeTurnanta)
            {
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
                {
                    componentFinalStair = Enums.ComponentsStair.stairLeft;
                    CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeTurnanta.StairTypeTurnantaLeft.SearchStoreInfo);
                }
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
                {
                    componentFinalStair = Enums.ComponentsStair.stairRight;
                    CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeTurnanta.StairTypeTurnantaRight.SearchStoreInfo);
                }
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeUShape)
            {
                Debug.Log("Reading U Shape stair type");
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
                {
                    componentFinalStair = Enums.ComponentsStair.stairLeft;
                    CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeUShape.StairTypeUShapeLeft.SearchStoreInfo);
                }
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
                {
                    componentFinalStair = Enums.ComponentsStair.stairRight;
                    CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairType.StairTypeUShape.StairTypeUShapeRight.SearchStoreInfo);
                }
            }

            // Socle, extra step and extra-extra step are read from the stair's own flags, not from
            // DefaultComponents.
            if (finalStair.IsFinalStairWithSocle)
            {
                componentFinalStair = Enums.ComponentsStair.soclu;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairSocle.SearchStoreInfo);
            }
            if (finalStair.IsFinalStairWithExtraStep)
            {
                componentFinalStair = Enums.ComponentsStair.extraStep;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.ExtraStep.SearchStoreInfo);
            }
            if (finalStair.IsFinalStairWithExtraExtraStep)
            {
                componentFinalStair = Enums.ComponentsStair.extraExtraStep;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.ExtraExtraStep.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasSteps)
            {
                componentFinalStair = Enums.ComponentsStair.steps;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairStep.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasStepPalier)
            {
                componentFinalStair = Enums.ComponentsStair.stepsPalier;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairStepPalier.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasContraSteps)
            {
                componentFinalStair = Enums.ComponentsStair.contraSteps;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairContraStep.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasContraStepsPalier)
            {
                componentFinalStair = Enums.ComponentsStair.contraStepsPalier;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairContraStepPalier.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasRailing)
            {
                componentFinalStair = Enums.ComponentsStair.railings;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo);


                // For these six railing article codes, a second railing row is added from
                // ListSearchStore. It is only added when that list has more than one entry. Both
                // rows are named "railings", so the exports store the second one under
                // "railingsSuplimentar".
                if (finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 60160238 ||
                   finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 60150233 ||
                   finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 60150234 ||
                   finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 60170228 ||
                   finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 60170229 ||
                   finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ArticoleCode == 62232920)
                {
                    if(finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ListSearchStore.Count > 1)
                    {
                        // A RIGHT turn takes entry 1 and any other turn takes entry 0. For
                        // example, a left-turning stair with two entries adds ListSearchStore[0]
                        // as its extra row.
                        if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT){

                            componentFinalStair = Enums.ComponentsStair.railings;
                            CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ListSearchStore[1]);
                        }
                        else 
                        {
                            componentFinalStair = Enums.ComponentsStair.railings;
                            CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairRailing.SearchStoreInfo.ListSearchStore[0]);
                        }
                    }
                }
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuarPalier)
            {
                componentFinalStair = Enums.ComponentsStair.guardPalier;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuardPalier.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasLights)
            {
                componentFinalStair = Enums.ComponentsStair.lights;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairLight.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuard)
            {
                componentFinalStair = Enums.ComponentsStair.guard;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuard.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuard100)
            {
                componentFinalStair = Enums.ComponentsStair.guard100;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuard100.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuard120)
            {
                componentFinalStair = Enums.ComponentsStair.guard120;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuard120.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuard200)
            {
                componentFinalStair = Enums.ComponentsStair.guard200;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuard200.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasGuard320)
            {
                componentFinalStair = Enums.ComponentsStair.guard320;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairGuard320.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasSmartPhoneModule)
            {
                componentFinalStair = Enums.ComponentsStair.modulesmartphone;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairModuleSmartPhone.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasReceptor)
            {
                componentFinalStair = Enums.ComponentsStair.receptors;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairReceptor.SearchStoreInfo);
            }
            if (finalStair.SelectedStairMaterials.DefaultComponents.HasPalier)
            {
                componentFinalStair = Enums.ComponentsStair.palier;
                CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairPalier.SearchStoreInfo);
            }
            // Support needs both IsDefaultSupport and HasSupport. GetHashtableComponents uses the
            // same pair, so the row and the export flag agree.
            if (finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.IsDefaultSupport)
            {
                if (finalStair.SelectedStairMaterials.DefaultComponents.HasSupport)
                {
                    componentFinalStair = Enums.ComponentsStair.support;
                    CreatePrefabForPriceContaint(finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.SearchStoreInfo);
                }
            }

            // Called once here after all rows exist, so the shown total starts with every quantity
            // at its default.
            UpdateTotalPrice();
            // The title panel is moved and CurentView is set only after the rows are built.
            // Translation runs last and overwrites the static labels.
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.PriceView);
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.PriceView;
            ChangeLanguagePriceView();
        }

        /// <summary>
        /// Sums quantity times unit price over the rows. The sum is shown with the currency only
        /// when the device is online and prices are enabled. Otherwise the total text and typeBan
        /// are emptied, though totalPrice is still computed.
        /// </summary>
        public void UpdateTotalPrice()
        {
            totalPrice = 0;
            // The InputFields found under contentContainer are assumed to be one per row and in
            // the same order as customizePriceList. Index i of each is multiplied together.
            InputField[] arrayOfQuantityInputs = contentContainer.GetComponentsInChildren<InputField>();
            for (int i = 0; i < customizePriceList.Count; i++)
            {
                // An empty quantity field counts as 1. A non-empty field must hold an integer,
                // since Int32.Parse throws on anything else.
                int valFromText = 1;
                if (!String.IsNullOrEmpty(arrayOfQuantityInputs[i].text))
                {
                    valFromText = Int32.Parse(arrayOfQuantityInputs[i].text);
                }
                // Example: unit prices 100 and 25.5 with quantity fields "2" and "" give 2*100 +
                // 1*25.5 = 225.5.
                totalPrice += valFromText * customizePriceList[i];
            }
            if (LocationScript.Instance.InternetConnectionMoblieDevice && GUIManagerViewController.isShowPrices)
            {
                print("PRICE UPDATE _____________________");
                totalValueText.text = totalPrice + " " + typeOfCoin;
                typeBan = typeOfCoin;
            }
            else 
            {
                totalValueText.text = string.Empty;
                typeBan = string.Empty;
            }
        }

        /// <summary>
        /// Listeners are added once in Start. Showing and hiding the view does not add them again,
        /// so each click runs its action once.
        /// </summary>
        void Start()
        {
            ListenerButtonPriveView();
        }

        void ListenerButtonPriveView()
        {

            // Back and next both destroy the current rows through HidePriceView before the other
            // view is shown.
            backButtonPV.onClick.AddListener(() =>
            {
                HidePriceView();
                GUIManagerViewController.StairsDetailsViewController.ShowStairDetailViewFromPriceView();
            });

            nextButtonPV.onClick.AddListener(() =>
            {
                HidePriceView();
                GUIManagerViewController.ERViewController.ShowERView();
            }

            );
            searchStoreButton.onClick.AddListener(() =>
            {
                RedirectToDalnolorSite();
            }
            );

            // The download path posts to the server and needs a connection. Offline it only shows
            // the price-view connection alert.
            downloadButton.onClick.AddListener(() =>
            {
                if (LocationScript.Instance.InternetConnectionMoblieDevice)
                {
                    LoadDataSentToScriptWebGL();
                }
                else
                {
                    NotificationCenter.Instance.AlertUserInternetConnectionPriceView();
                }
            }
           );

            videoButton.onClick.AddListener(() =>
            {
                RedirectToDalnolorSiteVideosCurrentLanguage();
            }
           );

            montajeInstructions.onClick.AddListener(() =>
            {
                RedirectToDalnolorSiteInstructionDuMmontaje();
            }
               );

        }

        /// <summary>
        /// Builds the PDF locally in the user's Documents folder and opens it. It uses the same
        /// header texts, rows and attribute table as the server export, plus a fresh screenshot.
        /// The JSON it fills from the language template is only written to the log.
        /// </summary>
        void SavePdfToWindowsPcPlatform()
        {
            // The model name lowercased with spaces removed. It is used for the image name in the
            // JSON and is also logged.
            string stairName = FilterHandler.Instance.finalStair.Model.ToLower().Replace(" ", string.Empty);
            string stairImageExtension = ".png";
            // Printed in the header cell with the day first and no leading zero on the month.
            string date = DateTime.Now.ToString("dd/M/yyyy");

            // These assignments share the controller's own list and dictionary objects rather than
            // copying them. Both key lists point to the same keysForDetails list, so labels and
            // lookup keys are the same strings.
            keysForDetailsPriceView = DescriptionContainerStairController.Instance.keysForDetailsAtributes;
            keysForDetailsCurrentLanguage = DescriptionContainerStairController.Instance.keysForDetails;
            onlyKeysForDetailsStairAtributes = DescriptionContainerStairController.Instance.keysForDetails;

            //PDF
            iTextSharp.text.Font fontBold10Arial = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.BOLD);
            iTextSharp.text.Font fontNormal10Arial = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.NORMAL);
            iTextSharp.text.Font fontNormal10ArialNonBackground = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.NORMAL);
            iTextSharp.text.Font fontBold10ArialBlack = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.BOLD);
            iTextSharp.text.Font fontNormalSmallArial = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 6, iTextSharp.text.Font.NORMAL);
            iTextSharp.text.Font fontBold9Arial = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 9, iTextSharp.text.Font.BOLD);
            iTextSharp.text.Font fontBold12ArialDate = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 12, iTextSharp.text.Font.BOLD, new BaseColor(147, 149, 152));
            iTextSharp.text.Font fontBold10ArialBlackTitleDate = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.BOLD);
            iTextSharp.text.Document doc = new iTextSharp.text.Document();

            string documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            // The file name is the current date and time with spaces, slashes and colons turned
            // into underscores. This keeps characters that are invalid in Windows file names out
            // of the path, and two exports in the same second reuse one name.
            string currentDateFileName = DateTime.Now.ToString().Replace(" ", "_").Replace("/", "_").Replace(":", "_");
            string stairPdfUrl = documentsFolderPath + "/" + currentDateFileName + ".pdf";

            // OpenOrCreate with ReadWrite on an existing file writes over it from the start
            // without truncating it first.
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(stairPdfUrl, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
            // PDFFooter receives the writer's page events for every page.
            writer.PageEvent = new PDFFooter();

            doc.Open();

            // Header row: one borderless cell with the logo and one with the right-aligned date,
            // side by side.
            PdfPTable tableMain = new PdfPTable(2);
            PdfPTable tableLogo = new PdfPTable(1);
            PdfPTable tableDate = new PdfPTable(2);

            //Define a table header
            tableMain.DefaultCell.Border = 0;
            tableLogo.DefaultCell.Border = 0;
            tableDate.DefaultCell.Border = 0;

            tableMain.DefaultCell.FixedHeight = 44f;
            tableMain.WidthPercentage = 100;
            tableDate.WidthPercentage = 100;
            tableLogo.WidthPercentage = 100;

            // The logo texture must exist under Resources and be readable. EncodeToJPG needs
            // access to its pixels.
            Texture2D DalnolorLogo = (Texture2D)Resources.Load("StairImagesForPdf/DalnolorLogo", typeof(Texture2D));
            byte[] bytesDalnolorLogoPdf = DalnolorLogo.EncodeToJPG();

            iTextSharp.text.Image DalnolorLogoPdf = iTextSharp.text.Image.GetInstance(bytesDalnolorLogoPdf);
            tableLogo.HorizontalAlignment = Element.ALIGN_LEFT;
            tableLogo.AddCell(DalnolorLogoPdf);

            tableDate.AddCell(new Phrase(string.Empty, fontNormal10Arial));
            tableDate.DefaultCell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            tableDate.AddCell(new Phrase(date, fontBold12ArialDate));

            tableMain.AddCell(tableLogo);
            tableMain.AddCell(tableDate);
            //Add a table title
            PdfPTable tableMain2 = new PdfPTable(new float[] { 180f, 400f, 275f, 150, 200 });
            tableMain2.DefaultCell.PaddingBottom = 5f;
            tableMain2.WidthPercentage = 100;

            tableMain2.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            tableMain2.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            tableMain2.DefaultCell.FixedHeight = 20;

            tableMain2.AddCell(new Phrase(codeArtText.text, fontBold10Arial));
            tableMain2.AddCell(new Phrase(descriptionTableText.text, fontBold10Arial));
            tableMain2.AddCell(new Phrase(codeEANText.text, fontBold10Arial));
            tableMain2.AddCell(new Phrase(quantityText.text, fontBold10Arial));
            tableMain2.AddCell(new Phrase(priceWithTVAText.text, fontBold10Arial));

            PdfPTable panelTotalPrice = new PdfPTable(new float[] { 180f, 400f, 275f, 150, 200 });
            panelTotalPrice.WidthPercentage = 100;
            panelTotalPrice.DefaultCell.FixedHeight = 15;

            panelTotalPrice.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            panelTotalPrice.AddCell(new Phrase(string.Empty));
            panelTotalPrice.AddCell(new Phrase(string.Empty));
            panelTotalPrice.AddCell(new Phrase(string.Empty));
            panelTotalPrice.AddCell(new Phrase(string.Empty));
            panelTotalPrice.AddCell(new Phrase(totalValueText.text, fontBold10ArialBlackTitleDate));


            // The language template must exist in Resources. If it is missing, the cast gives null
            // and ToString throws before the empty check is reached.
            TextAsset stairsInfoJson = new TextAsset();
            this.currentLanguageName = LanguageManager.Instance.CurrentLanguageName;
            stairsInfoJson = Resources.Load("JSON/PdfJSON" + this.currentLanguageName) as TextAsset;
            if (string.IsNullOrEmpty(stairsInfoJson.ToString()))
            {
                print("Resources empty");
                return;
            }

            // Must run before the footer text and section titles below are read, or they hold
            // another language's text or nothing.
            SetSectionFooterTitle();

            JSONNode jsonNode = JSON.Parse(stairsInfoJson.text);

            // Entry 1 of the attribute keys is the stair's name value appended to the title, for
            // example "YOUR SELECTION: " plus that value.
            jsonNode["headText"]["stairName"] = titlePdfDocumentStairName + " " + keysForDetailsPriceView[keysForDetailsCurrentLanguage[1]].ToString();
            jsonNode["headText"]["totalPriceText"] = totalValueText.text;
            jsonNode["headText"]["codeArtText"] = codeArtText.text;
            jsonNode["headText"]["descriptionText"] = descriptionTableText.text;
            jsonNode["headText"]["eanCodeText"] = codeEANText.text;
            jsonNode["headText"]["textQuantity"] = quantityText.text;
            jsonNode["headText"]["textPrice"] = totalText.text;
            jsonNode["headText"]["image"] = stairName + stairImageExtension;
            jsonNode["headText"]["footerText"] = textNotaBottomStairTablePdf;

            // Two empty borderless half-width columns with 50 points of space before and after.
            // The table only adds vertical space between the header and the item table.
            PdfPTable panelMultipleColumns = new PdfPTable(2);
            PdfPTable panelLeftColumn = new PdfPTable(1);
            PdfPTable panelRightColumnImage = new PdfPTable(1);

            //Split table in two columns
            PdfPCell cell = new PdfPCell(new Phrase(string.Empty));
            panelMultipleColumns.SpacingAfter = 50f;
            panelMultipleColumns.SpacingBefore = 50f;
            panelLeftColumn.DefaultCell.Border = 0;
            panelLeftColumn.AddCell(cell);

            //Right column with image
            PdfPCell cell1 = new PdfPCell(new Phrase(string.Empty));
            panelRightColumnImage.DefaultCell.Border = 0;
            panelRightColumnImage.AddCell(cell1);

            panelMultipleColumns.DefaultCell.Border = 0;
            panelMultipleColumns.TotalWidth = doc.PageSize.Width;
            panelRightColumnImage.TotalWidth = doc.PageSize.Width / 2;
            panelLeftColumn.TotalWidth = doc.PageSize.Width / 2;

            panelMultipleColumns.AddCell(panelLeftColumn);
            panelMultipleColumns.AddCell(panelRightColumnImage);

            PdfPTable panelMultipleRows = new PdfPTable(new float[] { 180f, 400f, 275f, 150f, 200f });
            Hashtable hashPrefabComponent = GetHashtableComponents();
            bool hasComponentSupplement = false;

            panelMultipleRows.WidthPercentage = 100;
            // Rows follow pricePrefab order. The Hashtable's own key order only decides which keys
            // get removed, because at most one key equals a row's name.
            for (int i = 0; i < pricePrefab.Count; i++)
            {
                // The Text children of the row are read by position: 0 code, 1 description, 2 EAN,
                // 4 quantity, 5 price. Child 3 is not exported.
                string code = pricePrefab[i].GetComponentsInChildren<Text>()[0].text;
                string description = pricePrefab[i].GetComponentsInChildren<Text>()[1].text;
                string ean = pricePrefab[i].GetComponentsInChildren<Text>()[2].text;
                string quantity = pricePrefab[i].GetComponentsInChildren<Text>()[4].text;
                string price = pricePrefab[i].GetComponentsInChildren<Text>()[5].text;

                foreach (string currentPrefabName in hashPrefabComponent.Keys)
                {
                    // A key whose flag is false is removed from the template's "stair" object, so
                    // the output JSON keeps only the components this stair has. When there are no
                    // rows, nothing is removed.
                    if ((bool)hashPrefabComponent[currentPrefabName])
                    {
                        print(pricePrefab[i].name + " " + currentPrefabName + " " + (bool)hashPrefabComponent[currentPrefabName] + " " + price);
                        if (pricePrefab[i].name.Equals(currentPrefabName))
                        {
                            // If the template entry for this name already has a code, this row is
                            // a second row with the same name. It is written under name +
                            // "Suplimentar" so the first row is not overwritten.
                            hasComponentSupplement = !string.IsNullOrEmpty(jsonNode["stair"][currentPrefabName]["code"].ToString());
                            string currentSupplmentComponentKey = hasComponentSupplement ? currentPrefabName + "Suplimentar" : currentPrefabName;

                            if (hasComponentSupplement)
                            {
                                UnityEngine.Debug.Log("Found a duplicate" + jsonNode["stair"][currentPrefabName].ToString());
                                hasComponentSupplement = false;
                            }

                            jsonNode["stair"][currentSupplmentComponentKey]["code"] = code;
                            // Each of the five cells re-applies centred alignment and an 18-point
                            // height. Together they fill exactly one five-column row per matching
                            // row.
                            panelMultipleRows.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            panelMultipleRows.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            panelMultipleRows.DefaultCell.FixedHeight = 18;
                            panelMultipleRows.AddCell(new Phrase(code, fontNormal10Arial));

                            jsonNode["stair"][currentSupplmentComponentKey]["description"] = description;
                            panelMultipleRows.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            panelMultipleRows.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            panelMultipleRows.DefaultCell.FixedHeight = 18;
                            panelMultipleRows.AddCell(new Phrase(description, fontNormal10Arial));

                            jsonNode["stair"][currentSupplmentComponentKey]["ean"] = ean;
                            panelMultipleRows.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            panelMultipleRows.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            panelMultipleRows.DefaultCell.FixedHeight = 18;
                            panelMultipleRows.AddCell(new Phrase(ean, fontNormal10Arial));

                            jsonNode["stair"][currentSupplmentComponentKey]["quantity"] = quantity;
                            panelMultipleRows.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            panelMultipleRows.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            panelMultipleRows.DefaultCell.FixedHeight = 18;
                            panelMultipleRows.AddCell(new Phrase(quantity, fontNormal10Arial));

                            jsonNode["stair"][currentSupplmentComponentKey]["price"] = price;
                            panelMultipleRows.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            panelMultipleRows.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            panelMultipleRows.DefaultCell.FixedHeight = 18;
                            panelMultipleRows.AddCell(new Phrase(price, fontNormal10Arial));
                        }
                    }
                    //hash not true
                    else
                    {
                        jsonNode["stair"].Remove(currentPrefabName);
                    }
                }
            }

            // The price disclaimer in 6-point text under the total, full width and borderless.
            PdfPTable notePriceTablePdfPTable = new PdfPTable(1);
            notePriceTablePdfPTable.DefaultCell.Border = 0;
            notePriceTablePdfPTable.WidthPercentage = 100;
            notePriceTablePdfPTable.SpacingAfter = 10f;
            notePriceTablePdfPTable.AddCell(new Phrase(textNotaBottomStairTablePdf, fontNormalSmallArial));
            // This single-cell selection table is built but never added to the document. The
            // section title it sets in the JSON is still kept.
            PdfPTable simplePdfSelectionTable = new PdfPTable(1);
            simplePdfSelectionTable.DefaultCell.Border = 0;
            simplePdfSelectionTable.WidthPercentage = 50;
            jsonNode["stairAtributes"]["sectionTitle"] = textUserSelection + " " + keysForDetailsPriceView[keysForDetailsCurrentLanguage[1]].ToString();
            simplePdfSelectionTable.HorizontalAlignment = Element.ALIGN_LEFT;
            simplePdfSelectionTable.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            simplePdfSelectionTable.DefaultCell.BackgroundColor = new BaseColor(240, 246, 252);
            simplePdfSelectionTable.AddCell(new Phrase(textUserSelection, fontBold9Arial));
            simplePdfSelectionTable.SpacingBefore = 25f;

            PdfPTable DetailedPdfSelectionTable = new PdfPTable(2);
            PdfPTable panelRightColumn = new PdfPTable(1);
            PdfPTable panelMultipleRowsDetails = new PdfPTable(2);

            panelMultipleRowsDetails.DefaultCell.BackgroundColor = new BaseColor(240, 246, 252);
            panelMultipleRowsDetails.HorizontalAlignment = Element.ALIGN_LEFT;
            DetailedPdfSelectionTable.WidthPercentage = 100;
            panelRightColumn.WidthPercentage = 50;
            panelMultipleRowsDetails.WidthPercentage = 50;

            DetailedPdfSelectionTable.DefaultCell.Border = 0;
            panelRightColumn.DefaultCell.Border = 0;
            panelMultipleRowsDetails.DefaultCell.Border = 0;

            // The screenshot camera is aimed at the target, and the target object is shown only
            // while this one frame is rendered, then hidden again.
            if (targetToLookAt != null)
            {
                printScreenCamera.transform.LookAt(targetToLookAt);
            }

            printScreenCamera.enabled = true;
            targetToLookAt.gameObject.SetActive(true);

            // Renders into a 24-bit-depth render texture of the configured size. ReadPixels copies
            // from whichever render texture is active, which is why it is set active first.
            RenderTexture stairRenderTexture = new RenderTexture(resolutionWidth, resoulutionHeight, 24);
            printScreenCamera.targetTexture = stairRenderTexture;
            Texture2D stairScreenShot = new Texture2D(resolutionWidth, resoulutionHeight, TextureFormat.RGB24, false);
            printScreenCamera.Render();
            RenderTexture.active = stairRenderTexture;
            stairScreenShot.ReadPixels(new UnityEngine.Rect(0, 0, resolutionWidth, resoulutionHeight), 0, 0);
            // The camera target and the active texture are cleared before the texture is
            // destroyed, so nothing keeps rendering into a destroyed object.
            printScreenCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(stairRenderTexture);

            bytes = stairScreenShot.EncodeToPNG();
            Destroy(stairScreenShot);

            targetToLookAt.gameObject.SetActive(false);
            printScreenCamera.enabled = false;

            print(stairName);

            iTextSharp.text.Image StairPrintScreenImage = iTextSharp.text.Image.GetInstance(bytes);
            panelRightColumn.AddCell(StairPrintScreenImage);

            //Add a second header 
            panelMultipleRowsDetails.AddCell(new Phrase(textUserSelection, fontBold9Arial));
            panelMultipleRowsDetails.AddCell(new Phrase(string.Empty));

            // Exports attribute keys 1 to 24. A non-empty value adds a label/value row to the PDF
            // and a value to the JSON. An empty value only writes an empty string into the JSON,
            // so the key is still present.
            for (int i = 1; i <= 24; i++)
            {
                if (!string.IsNullOrEmpty(keysForDetailsPriceView[keysForDetailsCurrentLanguage[i]]))
                {
                    jsonNode["stairAtributes"][keysForDetailsCurrentLanguage[i]] = keysForDetailsPriceView[keysForDetailsCurrentLanguage[i]];
                    panelMultipleRowsDetails.AddCell(new Phrase(onlyKeysForDetailsStairAtributes[i], fontNormal10Arial));
                    panelMultipleRowsDetails.AddCell(new Phrase(jsonNode["stairAtributes"][keysForDetailsCurrentLanguage[i]], fontNormal10Arial));
                }
                else
                {
                    jsonNode["stairAtributes"][keysForDetailsCurrentLanguage[i]] = string.Empty;
                }
            }
            DetailedPdfSelectionTable.AddCell(panelMultipleRowsDetails);
            DetailedPdfSelectionTable.AddCell(panelRightColumn);


            //Add the table to the PDF document.
            doc.Add(tableMain);
            doc.Add(panelMultipleColumns);
            doc.Add(tableMain2);
            doc.Add(panelMultipleRows);
            doc.Add(panelTotalPrice);
            doc.Add(notePriceTablePdfPTable);
            doc.Add(DetailedPdfSelectionTable);

            // The document is closed before the writer so the PDF is finished before the file is
            // opened.
            doc.Close();
            writer.Close();

            UnityEngine.Debug.Log("--------" + jsonNode.ToString());
            // OpenURL with a local file path hands the file to the system's default viewer.
            Application.OpenURL(stairPdfUrl);
        }

        /// <summary>
        /// Destroys every cloned row and empties both parallel lists so the next ShowPriceView
        /// starts from zero. It then hides the view and slides the title back to the stair details
        /// view.
        /// </summary>
        public void HidePriceView()
        {
            for (int i = 0; i < pricePrefab.Count; i++)
            {
                if (pricePrefab[i] != null)
                {
                    Destroy(pricePrefab[i]);
                }
            }
            pricePrefab.Clear();
            customizePriceList.Clear();
            this.gameObject.SetActive(false);

            // isReadyToGo is set before MoveToLeft is called.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToLeft(Enums.ViewsNames.StairsDetailsView);
        }

        /// <summary>
        /// Builds the same JSON as the local PDF export from the language template, the header
        /// texts, the visible rows and the 24 attributes. It then hands it to OpenPDFLink, which
        /// adds a screenshot and posts both to the server.
        /// </summary>
        void LoadDataSentToScriptWebGL()
        {

            TextAsset stairsInfoJson = new TextAsset();
            this.currentLanguageName = LanguageManager.Instance.CurrentLanguageName;
            stairsInfoJson = Resources.Load("JSON/PdfJSON" + this.currentLanguageName) as TextAsset;
            if (string.IsNullOrEmpty(stairsInfoJson.ToString()))
            {
                print("Resources empty");
                return;
            }

            SetSectionFooterTitle();
            JSONNode jsonNode = JSON.Parse(stairsInfoJson.text);

            Stair finalStair = FilterHandler.Instance.finalStair;
            string stairName = FilterHandler.Instance.finalStair.Model.ToLower().Replace(" ", string.Empty);
            string stairImageExtension = ".png";

            // A stair with a socle gets "Soclu" appended to the image name in the JSON. For
            // example, model "ALASKA 90" becomes "alaska90Soclu.png".
            if (finalStair.IsFinalStairWithSocle)
            {
                stairName += "Soclu";
            }

            // Unlike the local export, only these two are refreshed here.
            // onlyKeysForDetailsStairAtributes is not touched, since no PDF labels are printed.
            keysForDetailsPriceView = DescriptionContainerStairController.Instance.keysForDetailsAtributes;
            keysForDetailsCurrentLanguage = DescriptionContainerStairController.Instance.keysForDetails;

            jsonNode["headText"]["stairName"] = titlePdfDocumentStairName + " " + keysForDetailsPriceView[keysForDetailsCurrentLanguage[1]].ToString();
            jsonNode["headText"]["totalPriceText"] = totalValueText.text;
            jsonNode["headText"]["codeArtText"] = codeArtText.text;
            jsonNode["headText"]["descriptionText"] = descriptionTableText.text;
            jsonNode["headText"]["eanCodeText"] = codeEANText.text;
            jsonNode["headText"]["textQuantity"] = quantityText.text;
            jsonNode["headText"]["textPrice"] = totalText.text;
            jsonNode["headText"]["image"] = stairName + stairImageExtension;
            jsonNode["headText"]["footerText"] = textNotaBottomStairTablePdf;

            Hashtable hashPrefabComponent = GetHashtableComponents();
            bool hasComponentSupplement = false;

            for (int i = 0; i < pricePrefab.Count; i++)
            {
                string code = pricePrefab[i].GetComponentsInChildren<Text>()[0].text;
                string description = pricePrefab[i].GetComponentsInChildren<Text>()[1].text;
                string ean = pricePrefab[i].GetComponentsInChildren<Text>()[2].text;
                string quantity = pricePrefab[i].GetComponentsInChildren<Text>()[4].text;
                string price = pricePrefab[i].GetComponentsInChildren<Text>()[5].text;

                foreach (string currentPrefabName in hashPrefabComponent.Keys)
                {
                    if ((bool)hashPrefabComponent[currentPrefabName])
                    {
                        print(pricePrefab[i].name + " " + currentPrefabName + " " + (bool)hashPrefabComponent[currentPrefabName] + " " + price);
                        if (pricePrefab[i].name.Equals(currentPrefabName))
                        {
                            // The duplicate-name rule is the same as in the local export: a second
                            // row named like an entry that already has a code goes under name +
                            // "Suplimentar".
                            hasComponentSupplement = !string.IsNullOrEmpty(jsonNode["stair"][currentPrefabName]["code"].ToString());
                            string currentSupplmentComponentKey = hasComponentSupplement ? currentPrefabName + "Suplimentar" : currentPrefabName;

                            if (hasComponentSupplement)
                            {
                                UnityEngine.Debug.Log("Found a duplicate" + jsonNode["stair"][currentPrefabName].ToString());
                                hasComponentSupplement = false;
                            }

                            jsonNode["stair"][currentSupplmentComponentKey]["code"] = code;
                            jsonNode["stair"][currentSupplmentComponentKey]["description"] = description;
                            jsonNode["stair"][currentSupplmentComponentKey]["ean"] = ean;
                            jsonNode["stair"][currentSupplmentComponentKey]["quantity"] = quantity;

                            jsonNode["stair"][currentSupplmentComponentKey]["price"] = price;

                        }
                    }
                    //hash not true
                    else
                    {
                        jsonNode["stair"].Remove(currentPrefabName);
                    }
                }
            }

            jsonNode["stairAtributes"]["sectionTitle"] = textUserSelection + " " + keysForDetailsPriceView[keysForDetailsCurrentLanguage[1]].ToString();

            // Every key from 1 to 24 is written, with an empty string when its value is empty. The
            // server therefore always receives all 24 attribute keys.
            for (int i = 1; i <= 24; i++)
            {
                if (!string.IsNullOrEmpty(keysForDetailsPriceView[keysForDetailsCurrentLanguage[i]]))
                {
                    jsonNode["stairAtributes"][keysForDetailsCurrentLanguage[i]] = keysForDetailsPriceView[keysForDetailsCurrentLanguage[i]];
                }
                else
                {
                    jsonNode["stairAtributes"][keysForDetailsCurrentLanguage[i]] = string.Empty;
                }
            }

            // StartCoroutine runs OpenPDFLink only up to its first yield, which waits for the end
            // of the frame. The analytics event is therefore logged before the screenshot is taken
            // and before any server reply.
            StartCoroutine(OpenPDFLink(jsonNode));

            GUIManagerViewController.GuiInstance.googleAnalytics.LogEvent(
            new EventHitBuilder()
            .SetEventCategory("Personalize Configuration Form")
            .SetEventAction("Personalize Configuration Form Downloads")
            .SetEventValue(1));
        }

        /// <summary>
        /// Sets the disclaimer, the technical-data heading and the title prefix for the current
        /// language. The six handled languages each set all three texts.
        /// </summary>
        public void SetSectionFooterTitle()
        {
            switch (LanguageManager.Instance.CurrentLanguageName)
            {
                case Enums.LanguageName.RO:
                    textNotaBottomStairTablePdf = "Atentie, acestea sunt preturi publice propuse, comunicate doar cu titlu informativ. Nu reprezinta in nici un caz un tarif oficial, si pot varia de la un distribuitor la altul.";
                    textUserSelection = "DATE TEHNICE ";
                    titlePdfDocumentStairName = "SELECTIA D-VOASTRA: ";
                    break;
                case Enums.LanguageName.FR:
                    textNotaBottomStairTablePdf = "Attention, il s'agit des prix publics conseilles, communiques uniquement a titre indicatif. Ils ne representent en aucun cas un tarif officiel et peuvent varier d'un distributeur a l'autre.";
                    textUserSelection = "FICHE TECHNIQUE ";
                    titlePdfDocumentStairName = "VOTRE SELECTION: ";
                    break;
                case Enums.LanguageName.EN:
                    textNotaBottomStairTablePdf = "Attention, these are public prices, advised and communicated for informational purpose only. They represent by no means an official price and may vary from one distributor to another.";
                    textUserSelection = "TECHNICAL DATA ";
                    titlePdfDocumentStairName = "YOUR SELECTION: ";
                    break;
                case Enums.LanguageName.ES:
                    textNotaBottomStairTablePdf = "Atencion, estas son precios publicos propuestos comunicada por solo informacion. No es ni mucho menos un precio oficial, y puede variar de un distribuidor a otro.";
                    textUserSelection = "DATOS TECNICOS ";
                    titlePdfDocumentStairName = "SU SELECCION: ";
                    break;
                case Enums.LanguageName.NL:
                    textNotaBottomStairTablePdf = "Opgepast, de vermelde verkoopprijzen zijn louter indicatief. Ze representeren in geen geval een officiele tarief en kunnen varieren van verdeler tot verdeler.";
                    textUserSelection = "TECHNISCHE GEGEVENS ";
                    titlePdfDocumentStairName = "UW SELECTIE: ";
                    break;
                case Enums.LanguageName.DE:
                    textNotaBottomStairTablePdf = "Achtung, es handelt sich um empfohlene Verkaufspreise  fur Handler. Dieses sind keine offizielle Preise und konnen daher unterschiedlich sein vom einen Handler zum anderen.";
                    textUserSelection = "TECHNISCHE DATEN ";
                    titlePdfDocumentStairName = "IHRE AUSWAHL: ";
                    break;
                // Any other language leaves all three texts as they were, which is null if this
                // method has never run.
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps each row name to whether this stair has that component. The conditions mirror the
        /// ones ShowPriceView uses to create rows, and the keys equal the enum names given to the
        /// clones. The exports use it to match rows to template entries and to remove absent ones.
        /// </summary>
        Hashtable GetHashtableComponents()
        {
            Stair finalStair = FilterHandler.Instance.finalStair;
            Hashtable componentIndex = new Hashtable
            {
                { "stairSimple", finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeSimple},
                { "stairSimpleSecoundComponent", finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeSimpleSecoundComponent},
                { "stairLeft", (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeTurnanta || finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeUShape) && GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT },
                { "stairRight", (finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeTurnanta || finalStair.SelectedStairMaterials.DefaultComponents.StairType.HasDefaultTypeUShape) && GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT },
                { "soclu" , finalStair.IsFinalStairWithSocle},
                { "steps" , finalStair.SelectedStairMaterials.DefaultComponents.HasSteps},
                { "extraStep" , finalStair.SelectedStairMaterials.DefaultComponents.HasExtraStep},
                { "extraExtraStep" , finalStair.SelectedStairMaterials.DefaultComponents.HasExtraExtraStep},
                { "palier" , finalStair.SelectedStairMaterials.DefaultComponents.HasPalier},
                { "stepsPalier" , finalStair.SelectedStairMaterials.DefaultComponents.HasStepPalier},
                { "contraSteps" , finalStair.SelectedStairMaterials.DefaultComponents.HasContraSteps},
                { "contraStepsPalier" , finalStair.SelectedStairMaterials.DefaultComponents.HasContraStepsPalier },
                { "railings" , finalStair.SelectedStairMaterials.DefaultComponents.HasRailing},
                { "lights" , finalStair.SelectedStairMaterials.DefaultComponents.HasLights},
                { "guard" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuard},
                { "guardPalier" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuarPalier},
                { "guard100" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuard100},
                { "guard120" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuard120},
                { "guard200" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuard200},
                { "guard320" , finalStair.SelectedStairMaterials.DefaultComponents.HasGuard320},
                { "modulesmartphone" , finalStair.SelectedStairMaterials.DefaultComponents.HasSmartPhoneModule},
                { "receptors" , finalStair.SelectedStairMaterials.DefaultComponents.HasReceptor},
                { "support" ,finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.IsDefaultSupport && finalStair.SelectedStairMaterials.DefaultComponents.HasSupport }
            };

            return componentIndex;
        }


        /// <summary>
        /// Adds one price row for a component. It fills the template's code, description, EAN and
        /// price texts, appends the unit price to customizePriceList, then clones the template
        /// under contentContainer with the current componentFinalStair name. The clone is appended
        /// to pricePrefab at the same index as its price.
        /// </summary>
        public void CreatePrefabForPriceContaint(SearchStoreInfo searchStoreInfo)
        {
            Text[] textOfPrefab = contentPrefab.gameObject.GetComponentsInChildren<Text>();

            var safeSearchStoreObject = searchStoreInfo ?? new SearchStoreInfo();

            // Any article code below e (about 2.718), such as 0, 1 or 2, skips the component
            // entirely. No price is appended and no row is cloned, so the two lists stay aligned.
            if (safeSearchStoreObject.ArticoleCode < Math.E)
            {
                UnityEngine.Debug.Log("code article is less than zero");
                return;
            }

            // The template prefab is edited in place before it is cloned, so its fields are
            // emptied first: a field whose flag is false stays empty.
            textOfPrefab[0].text = textOfPrefab[1].text = textOfPrefab[2].text = string.Empty;
            if (searchStoreInfo.HasStairArticleCode)
            {
                textOfPrefab[0].text = (searchStoreInfo.ArticoleCode.ToString());
            }

            if (searchStoreInfo.HasStairLanguages)
            {
                // Quote characters are removed from the translated description before it is shown.
                textOfPrefab[1].text = searchStoreInfo.StairLanguages.ReturnComponentDescription(LanguageManager.Instance.CurrentLanguageName).Replace("\"", string.Empty);
            }
            if (searchStoreInfo.HasStairEanCode)
            {
                textOfPrefab[2].text = (searchStoreInfo.BarCodeEAN.ToString());
            }

            print ("********PriceView_Controller********" + LocationScript.Instance.CurrentCountryCode.ToString() +  "\n GUI IS Show: " + GUIManagerViewController.isShowPrices);
            // Looks up the price by current country code, then by the article code as a string.
            // The same node supplies the shown text and the float added to the list.
            var priceValFromJson = jSONResources[LocationScript.Instance.CurrentCountryCode.ToString()][searchStoreInfo.ArticoleCode.ToString()];
            // The price text is filled only when the device is online and prices are enabled.
            // Otherwise it is emptied, so the template never carries an earlier component's price
            // into this clone.
            textOfPrefab[5].text = LocationScript.Instance.InternetConnectionMoblieDevice && GUIManagerViewController.isShowPrices ? (string)priceValFromJson + " " + typeOfCoin : String.Empty;

            // Debug mode always keeps the real price for the total even when it is not shown.
            // Otherwise a hidden price counts as 0, so the total becomes 0 for every row.
            if (LocationScript.Instance.debugMode) {
                customizePriceList.Add(priceValFromJson.AsFloat);
            } else if (LocationScript.Instance.InternetConnectionMoblieDevice && GUIManagerViewController.isShowPrices) {
                customizePriceList.Add(priceValFromJson.AsFloat);
            } else {
                customizePriceList.Add(0);
            }
            GameObject newPrefab = Instantiate(contentPrefab);
            // The clone's PriceOfComponent is the unit price cast to int, which truncates. For
            // example, 25.9 becomes 25.
            newPrefab.GetComponent<ContentPriceController>().PriceOfComponent = (int)customizePriceList[customizePriceList.Count - 1];
            // This name is what the exports compare with the Hashtable keys. Both rows added for a
            // railing are named "railings".
            newPrefab.name = componentFinalStair.ToString();
            // Set the parent of the prefab.
            newPrefab.gameObject.transform.SetParent(contentContainer.transform, false);
            // SetParent with false keeps the clone's local position, rotation and scale rather
            // than its world ones.
            pricePrefab.Add(newPrefab);

            // Enables the first Image found in every row, then disables it in the newest one.
            // After each call, every row except the last shows its Image.
            for (int i = 0; i <= pricePrefab.Count - 1; i++)
            {
                pricePrefab[i].GetComponentInChildren<UnityEngine.UI.Image>().enabled = true;
                pricePrefab.Last().GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
            }
        }

        /// <summary>
        /// Reads the bundled price file, keeps its "price" node and the current country's currency.
        /// The country is read once here, so a country change needs another call before new rows
        /// are made.
        /// </summary>
        public void LoadPriceResources()
        {
            TextAsset contentFormJson = Resources.Load("JSON/dalnolor-price-JSON") as TextAsset;
            JSONNode jsonNode = JSON.Parse(contentFormJson.text);
            jSONResources = jsonNode["price"];
            typeOfCoin = jSONResources[LocationScript.Instance.CurrentCountryCode.ToString()]["coin"];
        }

        /// <summary>
        /// Translates the eleven static labels of this view from the language dictionary. totalText
        /// and the row texts are not part of this list.
        /// </summary>
        public void ChangeLanguagePriceView()
        {
            string translatedText;
            List<Text> textsToTranslate;
            List<string> dictKey;

            textsToTranslate = new List<Text>()
            {
                descriptionText,
                codeArtText,
                descriptionTableText,
                codeEANText,
                priceWithTVAText,
                quantityText,
                bluePrintText,
                searchStoreText,
                downloadText,
                nextButtonText,
                backButtonText
            };

            dictKey = new List<string>() {
            "description" ,
            "codeArt" ,
            "descriptionTable" ,
            "codeEAN" ,
            "priceWithTVA" ,
            "quantity" ,
            "bluePrint" ,
            "searchStore"    ,
            "download"    ,
            "nextbutton"    ,
            "backbutton"};

            // CurentView is set to this view before LoadLanguage is called, so the load runs with
            // the price view selected.
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.PriceView;
            LanguageManager.Instance.LoadLanguage();

            // dictKey and textsToTranslate are matched by index, so both lists must keep the
            // same order and length. A key with no translation leaves its text unchanged.
            for (var i = 0; i < dictKey.Count; i++)
            {
                if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue(dictKey[i], out translatedText))
                {
                    textsToTranslate[i].text = translatedText;
                }
            }
        }

        /// <summary>
        /// Takes a screenshot from the print-screen camera at the end of the frame. It then posts
        /// the JSON as the "data" field and the PNG as "screenShotField" to the PDF endpoint, and
        /// opens the address the server sends back.
        /// </summary>
        IEnumerator OpenPDFLink(JSONNode jsonData)
        {
            // Waiting for the end of the frame lets the current frame finish rendering before the
            // camera is rendered into the offscreen texture.
            yield return new WaitForEndOfFrame();

            if (targetToLookAt != null)
            {
                printScreenCamera.transform.LookAt(targetToLookAt);
            }

            printScreenCamera.enabled = true;
            targetToLookAt.gameObject.SetActive(true);

            // Same capture steps as the local export: render into a temporary texture, read its
            // pixels while it is active, then clear the camera target and the active texture
            // before destroying it.
            RenderTexture rt = new RenderTexture(resolutionWidth, resoulutionHeight, 24);
            printScreenCamera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(resolutionWidth, resoulutionHeight, TextureFormat.RGB24, false);
            printScreenCamera.Render();
            RenderTexture.active = rt;
            screenShot.ReadPixels(new UnityEngine.Rect(0, 0, resolutionWidth, resoulutionHeight), 0, 0);
            printScreenCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);

            bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);

            targetToLookAt.gameObject.SetActive(false);
            printScreenCamera.enabled = false;

            WWWForm parameters = new WWWForm();
            parameters.AddField("data", jsonData.ToString());
            parameters.AddBinaryData("screenShotField", bytes, "screenShot.png", "image/png");

            UnityEngine.Debug.Log("\n ------> DEBUG: CEVAAA");

            // A WWW built with a form sends a POST. Yielding on it resumes the coroutine once the
            // request finishes, whether it succeeded or failed.
            WWW www = new WWW(urlPDF, parameters);
            yield return www;
            // The response body is appended to the fixed host as a relative path. An empty body,
            // as after a failed request, opens nothing.
            if (!string.IsNullOrEmpty(www.text))
            {
                string url = "http://configurator.stairs-vendor.example/" + www.text;
                Application.OpenURL(url);
            }
            // Dispose releases the request after the response has been used.
            www.Dispose();
        }

        /// <summary>
        /// The reseller button ignores the stair model and always opens the reseller page for the
        /// current language.
        /// </summary>
        private void RedirectToDalnolorSite()
        {
            OpenResellersLink();
        }

        /// <summary>
        /// Returns the model name up to its first space, or the whole name if it has none. For
        /// example, "SQUARE LUXE" gives "SQUARE" and "ETNA" stays "ETNA". A name that starts with a
        /// space gives an empty string.
        /// </summary>
        private string GetStairModelType()
        {
            string stairModelDescription = FilterHandler.Instance.finalStair.Model;
            return stairModelDescription.Contains(" ") ? stairModelDescription.Substring(0, FilterHandler.Instance.finalStair.Model.IndexOf(" ")) : stairModelDescription;
        }

        /// <summary>
        /// Returns a language query built from the enum name in lower case. For example, EN gives
        /// "/?lang=en".
        /// </summary>
        private string GetLanguageUrl()
        {
            return "/?lang=" + LanguageManager.Instance.CurrentLanguageName.ToString().ToLower();
        }

        /// <summary>
        /// Picks the first entry whose list has a word containing the model's first word, using
        /// case-sensitive substring matching. For example, "SQUARE" matches "SQUARE LUXE" and gives
        /// "square-luxe-square-wood".
        /// </summary>
        private void RedirectToDalnolorSiteInstructionDuMmontaje()
        {
            // With no match, the default pair's Value is null and concatenates as empty, so the
            // bare instructions page opens with the language query. An empty first word is
            // contained in every string, so it matches the first entry.
            string redirectUrl = urlDictionaryAssemblyInstructionStairRedirection.FirstOrDefault(x => x.Key.FirstOrDefault(listElement => listElement.Contains(GetStairModelType())) != null).Value;

            link = urlInstallationInstructions + redirectUrl + GetLanguageUrl();

            OpenUrlLink(link);
        }

        private void OpenResellersLink()
        {
            link = urlResellers + GetLanguageUrl();

            OpenUrlLink(link);
        }

        /// <summary>
        /// Uses the same substring search over the video families, but stops when no family
        /// matches. In that case the button does nothing at all and shows no connection alert.
        /// </summary>
        private void RedirectToDalnolorSiteVideosCurrentLanguage()
        {
            List<string> stairKeyDictionaryForVideoRedirection = urlDictionaryVideosFamilyRedirection.FirstOrDefault(x => x.Key.FirstOrDefault(listElement => listElement.Contains(GetStairModelType())) != null).Key;

            if (stairKeyDictionaryForVideoRedirection == null)
            {
                return;
            }

            // The matched key is the dictionary's own list object, so indexing with it finds the
            // entry by reference.
            string modelVideoUrl = urlDictionaryVideosFamilyRedirection[stairKeyDictionaryForVideoRedirection];

            link = urlInstallationVideos + modelVideoUrl + GetLanguageUrl();

            OpenUrlLink(link);
        }

        /// <summary>
        /// Every redirect goes through this check. Offline, the price-view connection alert is
        /// shown instead of opening the link.
        /// </summary>
        private void OpenUrlLink(string link)
        {
            if (LocationScript.Instance.InternetConnectionMoblieDevice)
            {
                Application.OpenURL(link);
            }
            else
            {
                NotificationCenter.Instance.AlertUserInternetConnectionPriceView();
            }
        }

        /// <summary>
        /// Returns the whole final stair object held by FilterHandler, not a name.
        /// </summary>
        public Stair FinalStairName()
        {
            return FilterHandler.Instance.finalStair;
        }
    }
}
