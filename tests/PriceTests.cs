/*
 * Checks the price screen reached from a stair's details: its rows, the total, the quote PDF, the
 * vendor links and the quote sheet. OpenPrices sets up a modern stair through App.ModernDetails
 * and presses next; its online flag decides whether prices show. QuotePage takes the one OpenURL
 * line from the output, fetches that path from Server.Url and extracts the content of page one of
 * the PDF, so download tests read what the server built. RowNames lists the price rows in the
 * order the controller keeps them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Dalnolor;
using Xunit;

/// <summary>The price view: the priced parts, the quote PDF, the vendor links and the quote sheet.</summary>
public class PriceTests
{
    const string Rows = "PriceView_Controller/contentContainer/";

    static string OpenPrices(bool online)
    {
        App.ModernDetails(0, -1, online);
        return App.Do("click StairsDetails_ViewController/nextButtonSD");
    }

    /// <summary>The first page of the quote PDF whose link the download opened.</summary>
    static string QuotePage(string printed)
    {
        // Single requires exactly one OpenURL line in the output; the link after the prefix is
        // trimmed of surrounding whitespace.
        string link = printed.Split('\n').Single(line => line.StartsWith("OpenURL ")).Substring("OpenURL ".Length).Trim();
        Assert.StartsWith("http://configurator.stairs-vendor.example/apipdf/public/pdf/", link);
        // Only the link's path is kept and joined to Server.Url, so the request goes to that
        // server whatever host the link names.
        byte[] pdf = new HttpClient().GetByteArrayAsync(Server.Url + new System.Uri(link).AbsolutePath).GetAwaiter().GetResult();
        return Encoding.Latin1.GetString(new iTextSharp.text.pdf.PdfReader(pdf).GetPageContent(1));
    }

    static List<string> RowNames()
    {
        return GUIManagerViewController.PriceViewController.pricePrefab.Select(row => row.name).ToList();
    }

    [Fact]
    public void EachPartIsARowWithItsCodeDescriptionEanAndTheCountrysPrice()
    {
        OpenPrices(true);

        // The default total of 1194 is 890 + 39 + 19 + 246, with each of the four rows counted
        // once.
        Assert.Equal(new List<string> { "stairSimple", "steps", "contraSteps", "railings" }, RowNames());
        Assert.Equal(new List<string> { "61000001", "Escalier droit NEVADA hêtre", "2001000000036", "[]", "890 €" }, Shown.Under(Rows + "stairSimple/"));
        Assert.Equal("1194 €", App.Text("PriceView_Controller/totalValueText"));
    }

    [Fact]
    public void TheTotalTakesEachQuantityAndAnEmptyQuantityAsOne()
    {
        OpenPrices(true);

        App.Do("type " + Rows + "stairSimple/quantity 2", "type " + Rows + "railings/quantity 3");
        // 2 × 890 + 39 + 19 + 3 × 246 = 2576: a typed quantity multiplies its row's price, and
        // untouched rows count once.
        Assert.Equal((2 * 890 + 39 + 19 + 3 * 246) + " €", App.Text("PriceView_Controller/totalValueText"));

        // Clearing the railing quantity counts that row as one again: 1780 + 39 + 19 + 246 = 2084.
        App.Do("type " + Rows + "railings/quantity ");
        Assert.Equal((2 * 890 + 39 + 19 + 246) + " €", App.Text("PriceView_Controller/totalValueText"));
    }

    [Fact]
    public void APartChosenInTheCustomisationGetsARowAndAPartTakenAwayLosesIt()
    {
        App.ModernDetails(0, -1, true);
        // Passing through the receptor customisation panel before next adds a receptors row to the
        // prices.
        App.Do("click StairsDetails_ViewController/editPanel", "click StairsDetails_ViewController/customizeStairPanel/receptorCustomize/nextButton",
            "click StairsDetails_ViewController/nextButtonSD");
        Assert.Contains("receptors", RowNames());

        // Edit starts the panels again at their defaults, which have no receptor.
        App.Do("click PriceView_Controller/backButtonPV", "click StairsDetails_ViewController/editPanel", "click StairsDetails_ViewController/nextButtonSD");
        Assert.DoesNotContain("receptors", RowNames());
        Assert.Contains("railings", RowNames());
    }

    [Fact]
    public void OfflineThePartsShowWithoutPrices()
    {
        OpenPrices(false);

        // Offline, isShowPrices is false, and both the row price and the total are empty strings
        // rather than zero.
        Assert.False(GUIManagerViewController.isShowPrices);
        Assert.Equal("", App.Text(Rows + "stairSimple/price"));
        Assert.Equal("", App.Text("PriceView_Controller/totalValueText"));
    }

    [Fact]
    public void DownloadPostsTheQuoteAndOpensThePdfThatTheServerMade()
    {
        OpenPrices(true);

        // Steps get quantity 12 before the download, and the one-second wait lets the download run
        // before the output is read.
        string printed = App.Do("type " + Rows + "steps/quantity 12", "click PriceView_Controller/downloadButton", "wait 1");

        Assert.Contains("Analytics Personalize Configuration Form | Personalize Configuration Form Downloads |  | 1", printed);
        string page = QuotePage(printed);
        // Each cell must appear as a PDF string literal: the steps row's code, description, EAN,
        // quantity 12 and unit price, and the selection title.
        foreach (string cell in new[] { "61000001", "Marche h\u00eatre", "2001000000043", "12", "39 \u0080", "VOTRE SELECTION:  Nevada droit" })
        {
            Assert.Contains("(" + cell + ")", page);
        }
    }

    [Fact]
    public void AUShapedStairsQuoteHoldsItsStairRow()
    {
        App.UShapeModels(true);
        App.Do("click StairsModels_ViewController/contentView/Image_imageContainerPrefab(Clone)[0]", "click StairsModels_ViewController/nextButtonStair",
            "click StairsDetails_ViewController/nextButtonSD");
        // For a U-shaped stair the first row is stairRight rather than stairSimple.
        Assert.Equal("stairRight", RowNames()[0]);

        string page = QuotePage(App.Do("click PriceView_Controller/downloadButton", "wait 1"));

        Assert.Contains("(61000060)", page);
        Assert.Contains("(2079 \u0080)", page);
    }

    [Fact]
    public void ARowWhoseArticleHasNoEanShowsNoneAndNotThePreviousRows()
    {
        OpenPrices(true);

        // A row is built directly from a store record that has a code and a French description but
        // no EAN field.
        GUIManagerViewController.PriceViewController.CreatePrefabForPriceContaint(
            new SearchStoreInfo("{\"articoleCode\": 61000005, \"languages\": {\"FR\": {\"description\": \"Socle\"}}}", true));

        var texts = GUIManagerViewController.PriceViewController.pricePrefab.Last().GetComponentsInChildren<UnityEngine.UI.Text>();
        // The first three texts of the new last row must be the code, the description and an empty
        // EAN, so no EAN carries over from an earlier row.
        Assert.Equal(new[] { "61000005", "Socle", "" }, texts.Take(3).Select(text => text.text));
    }

    [Fact]
    public void TheQuoteSheetsTotalKeepsTheCentsAndTheQuantities()
    {
        // This setup gives a stair priced at 1089.90, so the sheet is tested with cents.
        App.ModernDetails(1, -1, true);
        App.Do("click StairsDetails_ViewController/nextButtonSD", "type " + Rows + "stairSimple/quantity 2",
            "call PriceView_Controller/pdfViewer GameObject.SetActive True", "call PriceView_Controller/pdfViewer PdfViewer_Controller.FillPdf");

        Assert.Equal("1089.90 \u20ac", App.Text("PriceView_Controller/pdfViewer/contentContainerR/stairSimple/price"));
        // The expected total is computed in float, 2 × 1089.9f + 49 + 302, so the text matches
        // only if the sheet sums the same way; the main total must show the same string.
        Assert.Equal((2 * 1089.9f + 49 + 302) + " \u20ac", App.Text("PriceView_Controller/pdfViewer/contentContainerR/totalPDF(Clone)/value"));
        Assert.Equal(App.Text("PriceView_Controller/totalValueText"), App.Text("PriceView_Controller/pdfViewer/contentContainerR/totalPDF(Clone)/value"));
    }

    [Fact]
    public void TheVendorLinksOpenInTheLanguageAndOfflineGiveTheNotice()
    {
        App.ModernDetails(1, -1, true);
        // Three buttons pressed in one run must give three OpenURL lines, each carrying lang=fr.
        string printed = App.Do("click StairsDetails_ViewController/nextButtonSD", "click PriceView_Controller/searchStoreButton",
            "click PriceView_Controller/videoButton", "click PriceView_Controller/montajeInstructions");

        Assert.Contains("OpenURL http://stairs-vendor.example/revendeurs//?lang=fr", printed);
        Assert.Contains("OpenURL https://www.stairs-vendor.example/montage/vid%C3%A9os-de-montage/volcano/?lang=fr", printed);
        Assert.Contains("OpenURL https://www.stairs-vendor.example/montage/notices-de-montage/alaska/?lang=fr", printed);

        // Going back offline, each of the two network buttons must open nothing and raise the
        // no-internet notice, which is dismissed before the next button is tried.
        OpenPrices(false);
        foreach (string button in new[] { "downloadButton", "searchStoreButton" })
        {
            Assert.DoesNotContain("OpenURL", App.Do("click PriceView_Controller/" + button));
            Assert.Equal(App.LanguageText("EN", "PriceView", "warnMessageTextNoInternet"), Shown.Notice());
            App.Do("click NotificationCenter/notifyPrefab(Clone)/_buttonDismiss");
        }
    }

    [Fact]
    public void TheQuoteSheetTakesThePriceRowsAndGivesThemBackWhenClosed()
    {
        OpenPrices(true);
        // The sheet is shown and filled by direct calls rather than through a button.
        App.Do("call PriceView_Controller/pdfViewer GameObject.SetActive True", "call PriceView_Controller/pdfViewer PdfViewer_Controller.FillPdf");

        Assert.Equal("NEVADA DROIT", App.Text("PriceView_Controller/pdfViewer/titleStairs"));
        Assert.Equal("890 €", App.Text("PriceView_Controller/pdfViewer/contentContainerR/stairSimple/price"));
        Assert.Equal("1194 €", App.Text("PriceView_Controller/pdfViewer/contentContainerR/totalPDF(Clone)/value"));

        App.Do("click PriceView_Controller/pdfViewer/closeButton");

        Assert.False(App.Active("PriceView_Controller/pdfViewer"));
        // After closing, the price container's children must again be the price rows in the same
        // order, so the sheet returned every row it took.
        Assert.Equal(RowNames(), App.Object(Rows.TrimEnd('/')).transform.Cast<UnityEngine.Transform>().Select(row => row.name).ToList());
    }
}
