/*
 * Drives the stair configurator through its first selection screens with scripted clicks, then
 * checks which view is active, which notice is shown and which family FilterHandler records. Each
 * test calls App.Start first and passes App.Do a series of click steps addressed by scene paths,
 * run in order. Clicking a next button before any choice is expected to keep the current view and
 * show that view's English warning text.
 */
using Dalnolor;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// Path of the tiles on the inside/outside view. Tests append an index in brackets: [0] leads
    /// to the OUTSIDE family and the exterior stair specification, and [1] leads to the family
    /// models view.
    /// </summary>
    const string Tile = "InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)";

    [Fact]
    public void InsideOrOutsideNeedsAChoiceAndBackReturnsToTheWelcomeView()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/nextButton");
        Assert.Equal(App.LanguageText("EN", "InsideOutsideView", "warnMessage"), Shown.Notice());
        Assert.True(App.Active("InsideOutside_ViewController"));

        // The notice is dismissed before going back, so the null check confirms nothing stays on
        // screen once the welcome view returns.
        App.Do("click NotificationCenter/notifyPrefab(Clone)/_buttonDismiss", "click InsideOutside_ViewController/backButton");
        Assert.Null(Shown.Notice());
        Assert.True(App.Active("WelcomeViewController"));

        App.Do("click WelcomeViewController/nextButtonWE", "click " + Tile + "[0]", "click InsideOutside_ViewController/nextButton");
        Assert.Equal(Enums.FamilyType.OUTSIDE, FilterHandler.Instance.CurrentSelectedFamily);
        Assert.True(App.Active("SpecificationExteriorStair_ViewController"));
    }

    [Fact]
    public void AnIndoorFamilyShowsItsDescriptionAndLeadsToItsMeasures()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click " + Tile + "[1]", "click InsideOutside_ViewController/nextButton",
            "click FamilyModelsViewController/nextButton");
        Assert.Equal(App.LanguageText("EN", "FamilyModelsView", "warnMessage"), Shown.Notice());

        // Image_tempImg1_1 shows the classic description and Image_tempImg0_0 the modern one. The
        // later click wins, so MODERN is the family expected after next.
        App.Do("click FamilyModelsViewController/contentView/Image_tempImg1_1");
        Assert.Equal(App.LanguageText("EN", "FamilyModelsView", "descriptionCLASIC"), App.Text("FamilyModelsViewController/descriptionText"));

        App.Do("click FamilyModelsViewController/contentView/Image_tempImg0_0");
        Assert.Equal(App.LanguageText("EN", "FamilyModelsView", "descriptionMODERNE"), App.Text("FamilyModelsViewController/descriptionText"));

        App.Do("click FamilyModelsViewController/nextButton");
        Assert.Equal(Enums.FamilyType.MODERN, FilterHandler.Instance.CurrentSelectedFamily);
        Assert.True(App.Active("SpecificationsViewController/modernPanel"));
        Assert.False(App.Active("SpecificationsViewController/classicPanel"));
    }

    [Fact]
    public void BackFromTheClassicRailingChoiceLeavesNoClassicPanelUnderTheNextFamily()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click " + Tile + "[1]", "click InsideOutside_ViewController/nextButton");
        // Two round trips of classic choice, next and back, each checked to land again on the
        // family models view.
        for (int visit = 0; visit < 2; visit++)
        {
            App.Do("click FamilyModelsViewController/contentView/Image_tempImg1_1", "click FamilyModelsViewController/nextButton",
                "click SpecificationsViewController/backButton");
            Assert.True(App.Active("FamilyModelsViewController"));
        }

        // After the classic visits, picking modern must show only the modern panel, proving no
        // classic panel carries over.
        App.Do("click FamilyModelsViewController/contentView/Image_tempImg0_0", "click FamilyModelsViewController/nextButton");

        Assert.True(App.Active("SpecificationsViewController/modernPanel"));
        Assert.False(App.Active("SpecificationsViewController/classicPanel"));
    }
}
