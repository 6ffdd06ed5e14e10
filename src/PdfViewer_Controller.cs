/*
 * Builds a printable price sheet by borrowing the price view's row objects. FillPdf moves each row
 * into this viewer's container, hides two of its children and turns its texts black. It then adds
 * a freshly instantiated total row and copies the header labels. ClosePdfViewer reverses this: it
 * moves the rows back, restores their colors and visibility and destroys the total row. Both
 * methods share tempTotal, totalPrice and a 90-degree turn of refPdfPanels, so each FillPdf call
 * needs one ClosePdfViewer before the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Dalnolor
{
    public class PdfViewer_Controller : MonoBehaviour
    {
        public Sprite[] backgroundImages;

        public Text titleStairs;
        public Text codeTextPDF;
        public Text descriptionTextPDF;
        public Text eanTextPDF;
        public Text priceTextPDF;

        public RectTransform contentContainerR;

        public Button closeButton;

        public GameObject titlePrefabPDF;
        public GameObject HeadTablePDF;

        public GameObject totalPDF;

        /// <summary>
        /// Cache for InstancePriceViewerController, filled on first access.
        /// </summary>
        private static PdfViewer_Controller pdfViewerController;

        public GameObject refPdfPanels;

        private GameObject tempTotal;

        private float totalPrice;


        private void Start()
        {
            closeButton.onClick.AddListener(() => { ClosePdfViewer(); });

        }

        public static PdfViewer_Controller InstancePriceViewerController
        {
            get
            {
                if (pdfViewerController == null)
                {
                    // FindObjectOfType skips inactive objects. If the first access happens while
                    // this viewer is hidden, the result is null and the lookup is tried again on
                    // the next access.
                    pdfViewerController = GameObject.FindObjectOfType<PdfViewer_Controller>();
                }

                return pdfViewerController;
            }
        }

        public void FillPdf()
        {
            totalPrice = 0;

            int familySelected = GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;

            // Outside uses the OUTSIDE entry of FamilyType as the sprite index, and Inside uses
            // the selected family index directly. Any other value keeps the current sprite.
            if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.Outside)
            {
                this.GetComponent<Image>().sprite = backgroundImages[(int)Enums.FamilyType.OUTSIDE];

            }
            else if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.Inside)
            {
                this.GetComponent<Image>().sprite = backgroundImages[familySelected];
            }

            GUIManagerViewController.PriceViewController.LoadPriceResources();
            //lista de prices

            titleStairs.text = FilterHandler.Instance.finalStair.Model;
            List<GameObject> prices = GUIManagerViewController.PriceViewController.pricePrefab;

            for (int i = 0; i < prices.Count; i++)
            {
                GameObject item = prices[i];

                // SetParent keeps the row's world position here, unlike the return move in
                // ClosePdfViewer, which passes false.
                item.GetComponent<RectTransform>().SetParent(contentContainerR);

                // Children 1 and 6 are hidden and the texts under children 2 to 5 are turned
                // black. ClosePdfViewer undoes exactly these indices, so the row prefab must keep
                // this child order.
                item.transform.GetChild(1).gameObject.SetActive(false);

                item.transform.GetChild(2).GetComponentInChildren<Text>().color = Color.black;
                item.transform.GetChild(3).GetComponentInChildren<Text>().color = Color.black;
                item.transform.GetChild(4).GetComponentInChildren<Text>().color = Color.black;
                item.transform.GetChild(5).GetComponentInChildren<Text>().color = Color.black;

                item.transform.GetChild(6).gameObject.SetActive(false);

            }


            tempTotal = Instantiate(totalPDF);
            tempTotal.GetComponent<RectTransform>().SetParent(contentContainerR, false);

            //adicionar preco total
            for (int i = 0; i < GUIManagerViewController.PriceViewController.customizePriceList.Count; i++)
            {
                // Each price counts its row's quantity times, an empty quantity as 1, as in the
                // price view's total; prices keep their cents, so 10.6 and 5.7 give 16.3.
                string quantity = prices[i].GetComponentInChildren<InputField>().text;
                // Rows are paired with customizePriceList by index, so pricePrefab needs at least
                // as many entries. A quantity that is not a whole number makes int.Parse throw.
                totalPrice += (string.IsNullOrEmpty(quantity) ? 1 : int.Parse(quantity)) * GUIManagerViewController.PriceViewController.customizePriceList[i];
            }

            tempTotal.transform.GetChild(0).GetComponentInChildren<Text>().text = GUIManagerViewController.PriceViewController.totalText.text;
            // The float is concatenated with its default string form, so a total of 16.3 shows as
            // 16.3, a space, then typeBan.
            tempTotal.transform.GetChild(3).GetComponentInChildren<Text>().text = totalPrice + " " + GUIManagerViewController.PriceViewController.typeBan;

            //garantir que o header da tabela foi preenchido correctament

            GUIManagerViewController.PriceViewController.ChangeLanguagePriceView();


            //adicionar os textos do header

            codeTextPDF.text = GUIManagerViewController.PriceViewController.codeArtText.text;
            descriptionTextPDF.text = GUIManagerViewController.PriceViewController.descriptionTableText.text;
            eanTextPDF.text = GUIManagerViewController.PriceViewController.codeEANText.text;
            priceTextPDF.text = GUIManagerViewController.PriceViewController.priceWithTVAText.text;

            // Turns the panels 90 degrees about z for the sheet, and ClosePdfViewer turns them
            // back by -90.
            refPdfPanels.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 90));
        }


        private void ClosePdfViewer()
        {
            this.gameObject.SetActive(false);
            //eliminar informações do panel

            totalPrice = 0;

            //colocar tudo no sitio sem a parte do pdf

            List<GameObject> prices = GUIManagerViewController.PriceViewController.pricePrefab;

            for (int i = 0; i < prices.Count; i++)
            {
                GameObject item = prices[i];

                // Passing false keeps the row's local layout values as it goes back into the price
                // view's contentContainer.
                item.GetComponent<RectTransform>().SetParent(GUIManagerViewController.PriceViewController.contentContainer.transform, false);

                item.transform.GetChild(1).gameObject.SetActive(true);

                item.transform.GetChild(2).GetComponentInChildren<Text>().color = Color.white;
                item.transform.GetChild(3).GetComponentInChildren<Text>().color = Color.white;
                item.transform.GetChild(4).GetComponentInChildren<Text>().color = Color.white;
                item.transform.GetChild(5).GetComponentInChildren<Text>().color = Color.white;

                item.transform.GetChild(6).gameObject.SetActive(true);
                // Disables the first Image found on the row itself or its children, which FillPdf
                // never touched.
                item.GetComponentInChildren<Image>().enabled = false;
            }

            // Destroys only the total row created by the latest FillPdf call.
            Destroy(tempTotal);

           GUIManagerViewController.PriceViewController.loadingPanel.SetActive(false);
            
            refPdfPanels.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -90));

        }
    }

}
