using System.Collections.Generic;
using Dalnolor;
using Xunit;

public class MeasuresTests
{
    const string Modern = "SpecificationsViewController/modernPanel/simple/";
    const string Outside = "SpecificationExteriorStair_ViewController/simple/";

    static void OpenModernSimple()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg0_0",
            "click FamilyModelsViewController/nextButton", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel 0");
    }

    static string Measure(string form, string length, string height, string openingLength, string openingWidth, string next)
    {
        return App.Do("type " + form + "lenght " + length, "type " + form + "heigthFloorCeiling " + height,
            "type " + form + "lenghtCavity " + openingLength, "type " + form + "widthCavity " + openingWidth, next);
    }

    [Fact]
    public void IndoorMeasuresListTheModelsThatFit()
    {
        OpenModernSimple();

        Measure(Modern, "330", "270", "240", "80", "call SpecificationsViewController SpecificationsViewController.GoToNextScene");

        Assert.True(App.Active("StairsModels_ViewController"));
        Assert.Equal(new List<string> { "NEVADA", "ALASKA" }, Shown.Models());
    }

    [Theory]
    [InlineData("", "warnMessageEnterSpecifications")]
    [InlineData("0", "warnMessageNumber")]
    [InlineData("10000", "warnMessageNumber")]
    [InlineData("200", "warnMessageNotStairs")]
    public void IndoorMeasuresThatCantBeUsedGiveTheirNotice(string length, string message)
    {
        OpenModernSimple();

        Measure(Modern, length, "270", "240", "80", "call SpecificationsViewController SpecificationsViewController.GoToNextScene");

        Assert.Equal(App.LanguageText("EN", "SpecificationView", message), Shown.Notice());
        Assert.False(App.Active("StairsModels_ViewController"));
    }

    [Fact]
    public void OutdoorMeasuresListTheModelsThatFit()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[0]",
            "click InsideOutside_ViewController/nextButton",
            "call SpecificationExteriorStair_ViewController SpecificationExteriorStair_ViewController.OnClickEventsExteriorStairs 0");

        Measure(Outside, "330", "270", "240", "100", "click SpecificationExteriorStair_ViewController/nextButton");

        Assert.Equal(new List<string> { "EASYSTEEL" }, Shown.Models());
    }
}
