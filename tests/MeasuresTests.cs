/*
 * Drives the app through its screens with text commands, types measures into the specification
 * forms and checks which models the next screen lists or which notice appears instead.
 * OpenModernSimple and Measure build the command sequences. OpenModernSimple picks option 1 on the
 * inside/outside screen, family image 0 and model 0. Measure types four measures under a form path
 * and then runs the given submit command. App.Do returns the printed output of the commands it
 * ran, and some tests search that output. Each test begins with App.Start, so it runs from the
 * welcome screen.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnolor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MeasuresTests
{
    /// <summary>
    /// Path prefixes of the two forms; field names are appended to them exactly as they are spelled
    /// in the scene.
    /// </summary>
    const string Modern = "SpecificationsViewController/modernPanel/simple/";
    const string Outside = "SpecificationExteriorStair_ViewController/simple/";

    static void OpenModernSimple()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg0_0",
            "click FamilyModelsViewController/nextButton", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel 0");
    }

    /// <summary>
    /// Fills the four fields in a fixed order, each as "type &lt;path&gt; &lt;value&gt;", then runs
    /// next; the returned string is the printed output of all five commands.
    /// </summary>
    static string Measure(string form, string length, string height, string openingLength, string openingWidth, string next)
    {
        return App.Do("type " + form + "lenght " + length, "type " + form + "heigthFloorCeiling " + height,
            "type " + form + "lenghtCavity " + openingLength, "type " + form + "widthCavity " + openingWidth, next);
    }

    [Fact]
    public void IndoorMeasuresListTheModelsThatFit()
    {
        OpenModernSimple();

        // Valid measures reach the models screen, which lists the two fitting models in the
        // filter's order.
        Measure(Modern, "330", "270", "240", "80", "call SpecificationsViewController SpecificationsViewController.GoToNextScene");

        Assert.True(App.Active("StairsModels_ViewController"));
        Assert.Equal(new List<string> { "NEVADA", "ALASKA" }, Shown.Models());
    }

    /// <summary>
    /// The rows cover an empty field, a zero, a value too large and a length no model fits; each
    /// has its own message key in the SpecificationView section, and in every case the models
    /// screen stays inactive.
    /// </summary>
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

    /// <summary>
    /// Submit commands for the indoor and outdoor forms, passed as next to the theory below.
    /// </summary>
    const string Indoor = "call SpecificationsViewController SpecificationsViewController.GoToNextScene";
    const string Outdoor = "click SpecificationExteriorStair_ViewController/nextButton";

    /// <summary>
    /// open[0] chooses the start: "outside" selects option 0 on the inside/outside screen, while
    /// any other value selects option 1 and also opens the family image with that number; the
    /// remaining entries of open are commands run as given to reach the form.
    /// </summary>
    [Theory]
    [InlineData(new[] { "1", "call SpecificationsViewController/classicPanel ClasicController.SelectTypeOfStair 1", Indoor,
        "call SpecificationsViewController/classicPanel ClasicController.OnClickEventsStairsModel 0" }, "SpecificationsViewController/classicPanel/", Indoor)]
    [InlineData(new[] { "2", "call SpecificationsViewController/spaceSaverPanel SpaceSaverController.OnClickEventsStairsModelSP 0" }, "SpecificationsViewController/spaceSaverPanel/", Indoor)]
    [InlineData(new[] { "2", "call SpecificationsViewController/spaceSaverPanel SpaceSaverController.OnClickEventsStairsModelSP 1" }, "SpecificationsViewController/spaceSaverPanel/", Indoor)]
    [InlineData(new[] { "3" }, "SpecificationsViewController/spiralPanel/", Indoor)]
    [InlineData(new[] { "outside", "call SpecificationExteriorStair_ViewController SpecificationExteriorStair_ViewController.OnClickEventsExteriorStairs 2" },
        "SpecificationExteriorStair_ViewController/spiral/", Outdoor)]
    public void AMeasureThatIsNotANumberGivesTheNumberNotice(string[] open, string form, string next)
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[" + (open[0] == "outside" ? 0 : 1) + "]",
            "click InsideOutside_ViewController/nextButton");
        if (open[0] != "outside") App.Do("click FamilyModelsViewController/contentView/Image_tempImg" + open[0] + "_" + open[0], "click FamilyModelsViewController/nextButton");
        App.Do(open.Skip(1).ToArray());

        // Each field of the form whose listed value is [] gets "-", so fields that already hold a
        // value are left alone and every blank one now holds text that is not a number.
        foreach (string line in Scene.Show().Where(line => line.StartsWith(form) && line.EndsWith(": []")))
            App.Do("type " + line.Substring(0, line.IndexOf(": ")) + " -");
        string printed = App.Do(next);

        // No line of the output may contain "! ", and the number notice must show in place of the
        // models screen.
        Assert.DoesNotContain("! ", printed);
        Assert.Equal(App.LanguageText("EN", "SpecificationView", "warnMessageNumber"), Shown.Notice());
        Assert.False(App.Active("StairsModels_ViewController"));
    }

    [Fact]
    public void AUShapedStairAsksForBothFlightsAndBothOpeningSides()
    {
        // The U-shaped flow's output gets the same "! " check, and exactly one model must be
        // listed.
        string printed = App.UShapeModels();

        Assert.DoesNotContain("! ", printed);
        Assert.Equal(new List<string> { "ALASKA" }, Shown.Models());
    }

    [Fact]
    public void OutdoorMeasuresListTheModelsThatFit()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[0]",
            "click InsideOutside_ViewController/nextButton",
            "call SpecificationExteriorStair_ViewController SpecificationExteriorStair_ViewController.OnClickEventsExteriorStairs 0");

        // Outdoors the same four fields are used, here with an opening width of 100, and one model
        // is listed.
        Measure(Outside, "330", "270", "240", "100", "click SpecificationExteriorStair_ViewController/nextButton");

        Assert.Equal(new List<string> { "EASYSTEEL" }, Shown.Models());
    }

    [Theory]
    [InlineData("0", "modernPanel ModernController")]
    [InlineData("1", "classicPanel ClasicController")]
    public void TheChosenTurnHighlightsItsArrowAndPicture(string family, string panel)
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg" + family + "_" + family,
            "click FamilyModelsViewController/nextButton");
        // The classic panel needs its stair type chosen and the form submitted before a model can
        // be picked, whereas the modern panel goes straight to the model call.
        if (family == "1") App.Do("call SpecificationsViewController/classicPanel ClasicController.SelectTypeOfStair 1", "call SpecificationsViewController SpecificationsViewController.GoToNextScene");
        // The turn is set to 1 and then back to 0, so the assertions check the state after a
        // change back rather than the starting state.
        App.Do("call SpecificationsViewController/" + panel + ".OnClickEventsStairsModel 1",
            "call SpecificationsViewController SpecificationsViewController.ChangeTypeOfTurn 1", "call SpecificationsViewController SpecificationsViewController.ChangeTypeOfTurn 0");

        Sprite[] arrows, pictures;
        Button left;
        Image picture;
        // Tuple assignment fills the same four locals from either controller; for the classic
        // controller, the picture is its own Image component.
        if (family == "0")
        {
            ModernTurnanta_Controller modern = ModernTurnanta_Controller.Instance;
            (arrows, pictures, left, picture) = (modern.higlightedImageLeftRight, modern.left_rightStairs, modern.turnantaLeft, modern.stairTurnantaModelImage);
        }
        else
        {
            ClasicTurnanta_Controller classic = ClasicTurnanta_Controller.Instance;
            (arrows, pictures, left, picture) = (classic.higlightedImageLeftRight, classic.left_rightStairs, classic.turnantaLeft, classic.GetComponent<Image>());
        }
        // After the switch back, the left button carries the second highlight sprite and the
        // picture shows the first stair sprite.
        Assert.Same(arrows[1], left.image.sprite);
        Assert.Same(pictures[0], picture.sprite);
    }
}
