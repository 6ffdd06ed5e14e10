/*
 * Drives the app through the welcome, measures and models views with App commands, then checks
 * which view is active, which notice or URL was printed, and which model became the final stair.
 * Swipe builds the pointer and drag commands that the swipe test replays.
 */
using System.Linq;
using Dalnolor;
using UnityEngine;
using Xunit;

public class BrowseTests
{
    [Fact]
    public void AModelIsChosenFromTheTilesAndNextLeadsToItsDetails()
    {
        App.ModernModels();
        // Next with no tile chosen keeps the list open and raises the models view's warning, which
        // is read from the language file for comparison.
        App.Do("click StairsModels_ViewController/nextButtonStair");
        Assert.Equal(App.LanguageText("EN", "StairsModelView", "warnMessage"), Shown.Notice());

        // The tile is picked by its position among the content's children (index 1) and clicked
        // through its scene path. This tile is ALASKA DROIT.
        Transform tile = App.Object("StairsModels_ViewController/contentView").transform.GetChild(1);
        App.Do("click " + Scene.PathOf(tile.gameObject), "click StairsModels_ViewController/nextButtonStair");

        Assert.Equal("ALASKA DROIT", FilterHandler.Instance.finalStair.Model);
        Assert.True(App.Active("StairsDetails_ViewController"));
    }

    [Fact]
    public void BackFromTheModelsReturnsToTheMeasuresOfTheFamily()
    {
        App.ModernModels();

        App.Do("click StairsModels_ViewController/backButtonStair");

        Assert.True(App.Active("SpecificationsViewController/modernPanel"));
        Assert.False(App.Active("StairsModels_ViewController"));
    }

    [Fact]
    public void TheMeasuringGuideAndTheTutorialOpenFromTheMeasures()
    {
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg0_0",
            "click FamilyModelsViewController/nextButton", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel 0");

        string printed = App.Do("click SpecificationsViewController/infoMeasureButton", "click SpecificationsViewController/modernPanel/simple/infoButton");

        Assert.Contains("OpenURL http://media.stairdesigner.example/files/stair-dimensions.pdf", printed);
        Assert.True(App.Active("SpecificationsViewController/infoTutorialPanel"));
    }

    static string[] Swipe(float from, float to)
    {
        // A swipe places the pointer at x=from, starts a drag, moves the pointer to x=to at the
        // same height, then stops the drag. Swipe(1500, 500) moves 1000 pixels left and goes
        // forward; Swipe(500, 1500) goes back.
        return new[]
        {
            "pointer " + from + " 500", "call TitleSceneViewController TitleSceneViewController.StartDragA",
            "pointer " + to + " 500", "call TitleSceneViewController TitleSceneViewController.StopDragA",
        };
    }

    [Fact]
    public void SwipesMoveBetweenViewsWithTheChecksOfNextAndBack()
    {
        App.Start();

        App.Do(Swipe(1500, 500));
        Assert.True(App.Active("InsideOutside_ViewController"));

        // No panel is chosen on this view, so the second forward swipe meets the same check as
        // Next: the view stays and its warning shows.
        App.Do(Swipe(1500, 500));
        Assert.Equal(App.LanguageText("EN", "InsideOutsideView", "warnMessage"), Shown.Notice());
        Assert.True(App.Active("InsideOutside_ViewController"));

        App.Do(Swipe(500, 1500));
        Assert.True(App.Active("WelcomeViewController"));
    }
}
