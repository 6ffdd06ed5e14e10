/*
 * Checks the app's start-up state: which view opens first, which language its texts use, and how
 * the location lookup and the language buttons change them. Expected texts come from
 * App.LanguageText for a language code, view and key instead of literal strings.
 */
using Dalnolor;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Every view other than the welcome view, each expected to be inactive right after an offline
    /// start.
    /// </summary>
    static readonly string[] Views =
    {
        "InsideOutside_ViewController", "FamilyModelsViewController", "SpecificationExteriorStair_ViewController",
        "SpecificationsViewController", "StairsModels_ViewController", "StairsDetails_ViewController",
        "PriceView_Controller", "ERViewController",
    };

    [Fact]
    public void OfflineStartOpensTheWelcomeViewInTheDefaultLanguage()
    {
        // App.Start returns printed output, kept here to check for the offline location message.
        string printed = App.Start();

        Assert.True(App.Active("WelcomeViewController"));
        Assert.All(Views, view => Assert.False(App.Active(view)));
        Assert.Equal(App.LanguageText("EN", "WelcomeView", "description"), App.Text("WelcomeViewController/description"));
        Assert.Equal(App.LanguageText("EN", "WelcomeView", "titlePanelRoomView"), App.Text("TitleSceneViewController/erTitlePanel"));
        Assert.False(LocationScript.Instance.InternetConnectionMoblieDevice);
        Assert.Contains("Location not found", printed);
    }

    [Fact]
    public void TheLocationLookupSetsTheCountryAndItsLanguage()
    {
        // With online set, the lookup is expected to report FR, and the welcome texts switch to
        // French.
        App.Start(online: true);

        Assert.True(LocationScript.Instance.InternetConnectionMoblieDevice);
        Assert.Equal("FR", LocationScript.Instance.CurrentCountryCode);
        Assert.Equal(App.LanguageText("FR", "WelcomeView", "startButton"), App.Text("WelcomeViewController/startButtonText"));
        Assert.Equal(App.LanguageText("FR", "WelcomeView", "titleWelcomeView"), App.Text("TitleSceneViewController/welcomeTitleRef"));
    }

    [Theory]
    [InlineData("RO")]
    [InlineData("EN")]
    [InlineData("FR")]
    [InlineData("DE")]
    [InlineData("ES")]
    [InlineData("NL")]
    public void EachLanguageButtonChangesTheWelcomeTexts(string language)
    {
        App.Start();

        // Button names are the language code followed by Button, so each data row clicks its own
        // button. The code is then compared with the string form of CurrentLanguageName.
        App.Do("click WelcomeViewController/" + language + "Button");

        Assert.Equal(language, LanguageManager.Instance.CurrentLanguageName.ToString());
        Assert.Equal(App.LanguageText(language, "WelcomeView", "description"), App.Text("WelcomeViewController/description"));
        Assert.Equal(App.LanguageText(language, "WelcomeView", "titlePanelPriceView"), App.Text("TitleSceneViewController/priceTitlePanel"));
    }
}
