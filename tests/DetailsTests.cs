/*
 * Checks the stair details view by driving the app with App commands and then reading the final
 * stair held by FilterHandler.Instance. The checks cover its selected material's default
 * components, its 3D object and children, the free-look camera, and the texts Shown reads from the
 * scene. Several tests swap in a Stair built from edited or hand-written JSON after the details
 * view is open, so the next Edit builds its panels from that entry. Each test starts over through
 * App.Start, either directly or through ModernDetails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Dalnolor;
using UnityEngine;
using Xunit;

/// <summary>The details view: the stair in 3D, its customisation and its description.</summary>
public class DetailsTests
{
    /// <summary>
    /// Ends with a slash so panel names can be appended; TrimEnd gives the path of the customise
    /// container itself.
    /// </summary>
    const string Panels = "StairsDetails_ViewController/customizeStairPanel/";

    /// <summary>
    /// Read afresh on every call, because switching material changes the selected material and its
    /// components, and a cached value would go stale.
    /// </summary>
    static DefaultComponents Parts()
    {
        return FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents;
    }

    static List<string> PartsIn3D()
    {
        // Only the direct children of the 3D object are listed. Instantiated prefabs carry the
        // "(Clone)" suffix, so tests look for a prefab's name plus that suffix.
        return FilterHandler.Instance.finalStair.object3d.transform.Cast<Transform>().Select(part => part.name).ToList();
    }

    static List<string> OfferedPanels()
    {
        // Uses activeSelf rather than activeInHierarchy, so panels count as offered even while the
        // container is hidden. The list keeps child order, and the ordered comparisons below
        // depend on it.
        return App.Object(Panels.TrimEnd('/')).transform.Cast<Transform>().Where(panel => panel.gameObject.activeSelf && panel.name.EndsWith("Customize"))
            .Select(panel => panel.name).ToList();
    }

    [Fact]
    public void TheChosenStairIsBuiltUnderThePreviewWithTheCameraOnItAndBackRemovesIt()
    {
        string printed = App.ModernDetails(0);

        // Opening tile 0 of the straight stair prints an analytics line naming NEVADA DROIT.
        Assert.Contains("Analytics Stair Kits | Stair Kits Viewed | NEVADA DROIT | 1", printed);
        GameObject stair = FilterHandler.Instance.finalStair.object3d;
        // The 3D stair hangs under the preview parent, is a clone of the beech stair prefab, and
        // has exactly two children: its steps and its railing.
        Assert.Same(App.Object("StairsDetails_ViewController/parentForFinalStair").transform, stair.transform.parent);
        Assert.Equal("00_stair_beech(Clone)", stair.name);
        Assert.Contains(Parts().StairStep.StepsPrefab.name + "(Clone)", PartsIn3D());
        Assert.Contains(Parts().StairRailing.RailingPrefab.name + "(Clone)", PartsIn3D());
        Assert.Equal(2, PartsIn3D().Count);
        Transform camera = FreeLookCam.Instance.transform;
        // The camera sits m_Distance away from the stair, compared to three decimal places. The
        // customise panel stays closed until Edit.
        Assert.Equal(FreeLookCam.Instance.m_Distance, (camera.position - stair.transform.position).magnitude, 3);
        Assert.False(App.Active(Panels.TrimEnd('/')));

        App.Do("click StairsDetails_ViewController/backButtonSD");

        // Unity's == reports a destroyed object as null, so this checks that Back destroyed the 3D
        // stair. The description list is emptied as well.
        Assert.True(stair == null);
        Assert.True(App.Active("StairsModels_ViewController"));
        Assert.Empty(Shown.Under("StairsDetails_ViewController/DescriptionPanelCustomize/DescriptionContainerStairController/contentPanels"));
    }

    [Fact]
    public void BackFromThePriceViewPutsTheStairUnderThePreviewWhichNextHides()
    {
        App.ModernDetails(0);
        App.Do("click StairsDetails_ViewController/nextButtonSD", "click PriceView_Controller/backButtonPV", "click StairsDetails_ViewController/nextButtonSD");

        GameObject stair = FilterHandler.Instance.finalStair.object3d;
        // After Next, Back and Next again, the stair is parented back under the preview but left
        // inactive.
        Assert.Same(App.Object("StairsDetails_ViewController/parentForFinalStair").transform, stair.transform.parent);
        Assert.False(stair.activeInHierarchy);
    }

    [Theory]
    [InlineData(0, -1f)]
    [InlineData(1, 1f)]
    public void ATurningStairHasItsStepsRailingAndLandingGuardAndALeftTurnIsMirrored(int turn, float scaleX)
    {
        App.ModernDetails(0, turn);

        Assert.Equal("NEVADA TOURNANT", FilterHandler.Instance.finalStair.Model);
        // A left turn (0) mirrors the object with an x scale of -1, while a right turn (1) keeps
        // 1. Either way there are three children, the landing guard joining the steps and the
        // railing.
        Assert.Equal(scaleX, FilterHandler.Instance.finalStair.object3d.transform.localScale.x);
        Assert.Equal(3, PartsIn3D().Count);
    }

    [Fact]
    public void TheCameraTurnsAndZoomsOnlyWhileTheDetailsViewIsOpen()
    {
        App.ModernDetails(0);
        // A pointer move of 100 pixels leaves the look angle at 20 degrees, and UpArrow leaves the
        // distance at 5.5. After Back, the same input changes neither value.
        App.Do("pointer 100 100", "pointer 200 100", "key UpArrow");

        Assert.Equal(20f, FreeLookCam.Instance.m_LookAngle, 3);
        Assert.Equal(5.5f, FreeLookCam.Instance.m_Distance, 3);

        App.Do("click StairsDetails_ViewController/backButtonSD", "pointer 300 100", "key UpArrow");

        Assert.Equal(20f, FreeLookCam.Instance.m_LookAngle, 3);
        Assert.Equal(5.5f, FreeLookCam.Instance.m_Distance, 3);
    }

    [Fact]
    public void TheCameraHoldsStillUnderTheDescriptionAndTheExitDialogAndTurnsAfterThem()
    {
        App.ModernDetails(0);
        // Pointer positions carry over between commands, so each move here is 100 pixels from the
        // last one. Under the description the move does nothing.
        App.Do("click StairsDetails_ViewController/infoPanel", "pointer 100 100", "pointer 200 100");
        Assert.Equal(0f, FreeLookCam.Instance.m_LookAngle, 3);

        App.Do("click StairsDetails_ViewController/editPanel", "pointer 300 100");
        // With Edit open, the move from 200 to 300 turns the view to 20 degrees.
        Assert.Equal(20f, FreeLookCam.Instance.m_LookAngle, 3);

        // Escape opens the exit dialog, and the move from 300 to 400 is ignored while it is open.
        // Once it is dismissed, the move from 400 to 500 adds another 20 degrees, reaching 40.
        App.Do("key Escape", "pointer 400 100");
        Assert.Equal(20f, FreeLookCam.Instance.m_LookAngle, 3);

        App.Do("click NotificationCenter/notifyExitPrefab(Clone)/dismissPanelButton", "pointer 500 100");
        Assert.Equal(40f, FreeLookCam.Instance.m_LookAngle, 3);
    }

    [Fact]
    public void EditOffersThePanelsOfTheStairsPartsAndEachStepChangesThePart()
    {
        App.ModernDetails(0);
        // Edit is reached from the description, which it hides. The eleven panels are expected in
        // this child order.
        App.Do("click StairsDetails_ViewController/infoPanel", "click StairsDetails_ViewController/editPanel");

        Assert.True(App.Active(Panels.TrimEnd('/')));
        Assert.False(App.Active("StairsDetails_ViewController/DescriptionPanelCustomize"));
        Assert.Equal(new List<string> { "materialsCustomize", "stepsCustomize", "railingCustomize", "lightCustomize", "guardCustomize",
            "guard100Customize", "guard120Customize", "guard200Customize", "guard320Customize", "receptorCustomize", "smartphoneCustomize" }, OfferedPanels());

        StairStep defaultStep = Parts().StairStep;
        // One Next swaps the step for another option. Its English description, with surrounding
        // double quotes removed, becomes the label, and its prefab appears in 3D.
        App.Do("click " + Panels + "stepsCustomize/nextButton");
        Assert.NotSame(defaultStep, Parts().StairStep);
        Assert.Equal(Parts().StairStep.SearchStoreInfo.StairLanguages.ReturnComponentDescription(Enums.LanguageName.EN).Trim('"'), App.Text(Panels + "stepsCustomize/nameOfCustomize"));
        Assert.Contains(Parts().StairStep.StepsPrefab.name + "(Clone)", PartsIn3D());

        // The smartphone module turns on with Next and off with Back, after which the label shows
        // the language file's none text.
        App.Do("click " + Panels + "smartphoneCustomize/nextButton");
        Assert.True(Parts().HasSmartPhoneModule);
        App.Do("click " + Panels + "smartphoneCustomize/backButton");
        Assert.False(Parts().HasSmartPhoneModule);
        Assert.Equal(App.LanguageText("EN", "StairsDetailsView", "none"), App.Text(Panels + "smartphoneCustomize/nameOfCustomize"));

        // Next on materials selects the second material and rebuilds the 3D object from the oak
        // prefab.
        App.Do("click " + Panels + "materialsCustomize/nextButton");
        Assert.Same(FilterHandler.Instance.finalStair.StairMaterials[1], FilterHandler.Instance.finalStair.SelectedStairMaterials);
        Assert.Equal("01_stair_oak(Clone)", FilterHandler.Instance.finalStair.object3d.name);
    }

    [Theory]
    [InlineData(1, -1, new[] { "materialsCustomize", "stepsCustomize", "railingCustomize" })]           // ALASKA DROIT
    [InlineData(1, 1, new[] { "materialsCustomize", "stepsCustomize", "railingCustomize", "palierCustomize" })]  // EUREKA TOURNANT
    public void OnlyThePartsOfTheMaterialGetAPanel(int tile, int turn, string[] expected)
    {
        // Panels are offered only for the parts the chosen material has; the turning EUREKA adds a
        // landing panel.
        App.ModernDetails(tile, turn);

        Assert.Equal(expected.ToList(), OfferedPanels());
    }

    [Fact]
    public void ALandingOfTheEurekaIsAnotherStairPrefab()
    {
        App.ModernDetails(1, 1);
        // Choosing a landing replaces the whole 3D object with the landing prefab instead of
        // adding a child; Back returns to the stair prefab.
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "palierCustomize/nextButton");

        Assert.True(Parts().HasPalier);
        Assert.Equal(Parts().StairPalier.PlatfromPrefab.name + "(Clone)", FilterHandler.Instance.finalStair.object3d.name);

        App.Do("click " + Panels + "palierCustomize/backButton");
        Assert.False(Parts().HasPalier);
        GameObject stairPrefab = Parts().StairPrefab;
        Assert.Equal(stairPrefab.name + "(Clone)", FilterHandler.Instance.finalStair.object3d.name);

        // A landing left chosen under the description gives way to the stair when Edit opens again.
        App.Do("click " + Panels + "palierCustomize/nextButton", "click StairsDetails_ViewController/infoPanel", "click StairsDetails_ViewController/editPanel");
        // Compared by reference with the prefab saved before the landing was chosen again, not
        // only by name.
        Assert.Same(stairPrefab, Parts().StairPrefab);
        Assert.Equal(stairPrefab.name + "(Clone)", FilterHandler.Instance.finalStair.object3d.name);
    }

    [Fact]
    public void ALeftTurningStairWhoseFirstMaterialHasNoLandingsStartsItsLandingPanelOnTheDefault()
    {
        App.ModernDetails(0, 0);
        // Stairs.json is read from the build output, the NEVADA TOURNANT entry is found, and its
        // first material loses its landing options; the other materials keep theirs.
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "JSON", "Stairs.json");
        JsonNode model = JsonNode.Parse(File.ReadAllText(file)).AsArray()
            .First(entry => (string)entry["model"] == "NEVADA TOURNANT");
        model["materials"][0]["options"].AsObject().Remove("paliers");
        // Replacing the final stair after the details view is open makes the following Edit build
        // its panels from this edited entry.
        FilterHandler.Instance.finalStair = new Stair(model.ToJsonString());
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "materialsCustomize/nextButton",
            "click StairsDetails_ViewController/infoPanel", "click StairsDetails_ViewController/editPanel");

        // The landing panel is still shown, but with no landing chosen and no Next to pick one.
        Assert.True(App.Active(Panels + "palierCustomize"));
        Assert.False(Parts().HasPalier);
        Assert.False(App.Active(Panels + "palierCustomize/nextButton"));
    }

    [Fact]
    public void ARailingOnASupportBringsTheSupportPanelAndTheDefaultRailingTakesItAway()
    {
        App.ModernDetails(0);
        // The first railing option brings no support panel. The second does, turns the support on,
        // and its Next adds a support prefab to the 3D stair.
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "railingCustomize/nextButton");
        Assert.False(App.Active(Panels + "supportCustomize"));

        App.Do("click " + Panels + "railingCustomize/nextButton");
        Assert.True(App.Active(Panels + "supportCustomize"));
        Assert.True(Parts().HasSupport);
        App.Do("click " + Panels + "supportCustomize/nextButton");
        Assert.Contains(Parts().StairSupport.SupportPrefab.name + "(Clone)", PartsIn3D());

        // Two Backs return to the default railing, which removes the support panel, the support
        // flag and the support part.
        App.Do("click " + Panels + "railingCustomize/backButton", "click " + Panels + "railingCustomize/backButton");
        Assert.False(App.Active(Panels + "supportCustomize"));
        Assert.False(Parts().HasSupport);
        Assert.DoesNotContain(Parts().StairSupport.SupportPrefab.name + "(Clone)", PartsIn3D());
    }

    [Theory]
    [InlineData(1, 3, true)]   // ALASKA DROIT: the transparent steps are lit
    [InlineData(0, 3, false)]  // NEVADA DROIT: only the second option is
    [InlineData(0, 2, true)]
    public void LitStepsCountAsLights(int tile, int steps, bool lights)
    {
        App.ModernDetails(tile);
        App.Do("click StairsDetails_ViewController/editPanel");
        // Each click moves to the next step option, so the count decides which option ends up
        // selected. HasLights follows that option, as the NEVADA rows show: two and three clicks
        // give opposite results.
        for (int i = 0; i < steps; i++) App.Do("click " + Panels + "stepsCustomize/nextButton");

        Assert.Equal(lights, Parts().HasLights);
    }

    [Fact]
    public void BackPutsTheCustomisedStairBackToItsDefaults()
    {
        App.ModernDetails(0);
        StairStep defaultStep = Parts().StairStep;
        StairRailing defaultRailing = Parts().StairRailing;
        // After the steps and railing are changed, Back restores the very same default objects,
        // and reopening the same tile still offers the steps panel.
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "stepsCustomize/nextButton",
            "click " + Panels + "railingCustomize/nextButton", "click StairsDetails_ViewController/backButtonSD");

        Assert.Same(defaultStep, Parts().StairStep);
        Assert.Same(defaultRailing, Parts().StairRailing);

        App.Do("click StairsModels_ViewController/contentView/Image_imageContainerPrefab(Clone)[0]", "click StairsModels_ViewController/nextButtonStair");
        Assert.Contains("stepsCustomize", OfferedPanels());
    }

    [Fact]
    public void EditOpenedAgainStartsEachPartAtItsDefault()
    {
        App.ModernDetails(0);
        StairRailing defaultRailing = Parts().StairRailing;
        // A railing change is made and the smartphone module is added, then Edit is reopened from
        // the description.
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "railingCustomize/nextButton", "click " + Panels + "smartphoneCustomize/nextButton",
            "click StairsDetails_ViewController/infoPanel", "click StairsDetails_ViewController/editPanel");

        // Reopening resets both. The railing is the default object with its description as the
        // label, compared exactly as returned, and the module is off with the none text.
        Assert.Same(defaultRailing, Parts().StairRailing);
        Assert.Equal(defaultRailing.SearchStoreInfo.StairLanguages.ReturnComponentDescription(Enums.LanguageName.EN), App.Text(Panels + "railingCustomize/nameOfCustomize"));
        Assert.False(Parts().HasSmartPhoneModule);
        Assert.Equal(App.LanguageText("EN", "StairsDetailsView", "none"), App.Text(Panels + "smartphoneCustomize/nameOfCustomize"));
    }

    [Fact]
    public void AnotherMaterialKeepsItsOwnDefaultParts()
    {
        App.ModernDetails(0);
        // Oak's default parts are captured before anything changes. The two railing Nexts change
        // the first material, then the materials Next switches to oak.
        DefaultComponents oak = FilterHandler.Instance.finalStair.StairMaterials[1].DefaultComponents;
        StairStep step = oak.StairStep;
        StairGuard100 guard100 = oak.StairGuard100;
        StairSupport support = oak.StairSupport;
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "railingCustomize/nextButton", "click " + Panels + "railingCustomize/nextButton",
            "click " + Panels + "materialsCustomize/nextButton");

        // Oak is now selected, and its step, guard and support are the objects captured earlier,
        // so changes on one material don't reach another material's defaults.
        Assert.Same(oak, Parts());
        Assert.Same(step, oak.StairStep);
        Assert.Same(guard100, oak.StairGuard100);
        Assert.Same(support, oak.StairSupport);
    }

    [Fact]
    public void AnotherStairKeepsItsOwnDefaultReceptor()
    {
        App.ModernDetails(0);
        // After a receptor change on NEVADA DROIT, the test backs out to the measures and picks
        // the turning model with a right turn. It then enters the measures and selects the first
        // tile.
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "receptorCustomize/nextButton", "click StairsDetails_ViewController/backButtonSD",
            "click StairsModels_ViewController/backButtonStair", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel 1",
            "call SpecificationsViewController SpecificationsViewController.ChangeTypeOfTurn 1", "type SpecificationsViewController/modernPanel/turnanta/width 80",
            "type SpecificationsViewController/modernPanel/turnanta/lenght 330", "type SpecificationsViewController/modernPanel/turnanta/heigthFloorCeiling 270",
            "type SpecificationsViewController/modernPanel/turnanta/lenghtCavity 240", "type SpecificationsViewController/modernPanel/turnanta/widthCavity 80",
            "call SpecificationsViewController SpecificationsViewController.GoToNextScene",
            "click StairsModels_ViewController/contentView/Image_imageContainerPrefab(Clone)[0]");
        // The receptor is read from the filtered stair before Next, so it is that stair's own
        // default.
        StairReceptor receptor = FilterHandler.Instance.filteredStairs[0].SelectedStairMaterials.DefaultComponents.StairReceptor;

        App.Do("click StairsModels_ViewController/nextButtonStair", "click StairsDetails_ViewController/editPanel");
        Assert.Equal("NEVADA TOURNANT", FilterHandler.Instance.finalStair.Model);
        // After Next and Edit, the turning stair keeps that receptor object rather than the one
        // chosen on the straight stair.
        Assert.Same(receptor, Parts().StairReceptor);
    }

    [Fact]
    public void AMaterialWithOnlyStepOptionsAndOneSmartphoneModuleShowsNoneAndNoNext()
    {
        App.ModernDetails(0);
        // The hand-written material has a simple stair type and a smartphone module inside its
        // default object, plus one step option outside it.
        FilterHandler.Instance.finalStair = new Stair(Nevada("{\"stairType\":{\"simple\":{\"searchStoreInfo\":{\"articoleCode\":61000001}}}," +
            "\"modulesmartphone\":{\"searchStoreInfo\":{\"articoleCode\":61000027}}},\"options\":{\"steps\":[{\"searchStoreInfo\":{\"articoleCode\":61000008}}]}"));
        App.Do("click StairsDetails_ViewController/editPanel");

        // Edit then labels the steps none with no steps set. With a single module, the smartphone
        // panel has no Next.
        Assert.Equal(App.LanguageText("EN", "StairsDetailsView", "none"), App.Text(Panels + "stepsCustomize/nameOfCustomize"));
        Assert.False(Parts().HasSteps);
        Assert.True(Parts().HasSmartPhoneModule);
        Assert.False(App.Active(Panels + "smartphoneCustomize/nextButton"));
    }

    /// <summary>A NEVADA DROIT entry with a material for each text: its default object, then its other keys.</summary>
    static string Nevada(params string[] materials)
    {
        // Each material text is the inside of its default object followed by its other keys, and
        // is wrapped as {"default":...}. For the material in the next test, the wrap yields
        // {"default":{stairType, soclu},"options":{}}. Passing no texts gives an empty materials
        // array.
        return "{\"family\":\"MODERN\",\"model\":\"NEVADA DROIT\",\"stairturn\":\"simple\",\"materials\":[" +
            string.Join(",", materials.Select(material => "{\"default\":" + material + "}")) + "]}";
    }

    [Fact]
    public void AModelIsReadWithNoMaterialsWithMoreMaterialsThanPrefabsAndWithFewerSoclesThanMaterials()
    {
        App.Start();
        const string material = "{\"stairType\":{\"simple\":{\"searchStoreInfo\":{\"articoleCode\":61000001}}},\"soclu\":{\"searchStoreInfo\":{\"articoleCode\":61000005,\"value\":20}}},\"options\":{}";

        // An entry with no materials, or with three copies of one material, yields no default
        // material.
        Assert.False(new Stair(Nevada()).HasDefaultMaterial);
        Assert.False(new Stair(Nevada(material, material, material)).HasDefaultMaterial);

        string resources = Path.Combine(Path.GetTempPath(), "stairs-resources-" + System.Guid.NewGuid());
        // Writes two stair prefab files and one socle prefab file for the TWO WOODS model into a
        // fresh temporary folder, creating the folders along each path.
        foreach (string file in new[] { "Prefabs/00_stair", "Prefabs/01_stair", "PrefabsStairSocle/00_socle" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(resources, "Stairs/MODERN/TWO WOODS", file)));
            File.WriteAllText(Path.Combine(resources, "Stairs/MODERN/TWO WOODS", file + ".prefab"), "placeholder prefab");
        }
        // STAIRS_RESOURCES is process-wide, so it is cleared and the folder deleted in finally,
        // even when an assertion fails.
        System.Environment.SetEnvironmentVariable("STAIRS_RESOURCES", resources);
        try
        {
            // The entry is renamed to TWO WOODS to match the written folder. With one socle for
            // two materials, only the first material gets a socle.
            Stair stair = new Stair(Nevada(material, material).Replace("NEVADA DROIT", "TWO WOODS"));
            Assert.True(stair.StairMaterials[0].DefaultComponents.HasSocle);
            Assert.False(stair.StairMaterials[1].DefaultComponents.HasSocle);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("STAIRS_RESOURCES", null);
            Directory.Delete(resources, true);
        }
    }

    [Fact]
    public void ArticlesGiveTheirPlainDescriptionTheirNestedArticlesAndAReceptorWithoutArticleIsOff()
    {
        App.Start();

        // Articles are looked up by their code in searchStoreDict.
        Assert.Equal("Beech step", FilterHandler.Instance.searchStoreDict[61000002].StairLanguages.ReturnComponentDescription(Enums.LanguageName.EN));
        // Nested articles in a searchStoreInfo array become entries of ListSearchStore. A receptor
        // built from an empty object is not the default, and one built from an empty string has no
        // article.
        SearchStoreInfo railing = new SearchStoreInfo("{\"articoleCode\":60150233,\"searchStoreInfo\":[{\"articoleCode\":61000041},{\"articoleCode\":61000042}]}");
        Assert.True(railing.HasSearchStoreInfo);
        Assert.Equal(2, railing.ListSearchStore.Count);
        Assert.False(new StairReceptor("{}").IsDefaultStairReceptor);
        Assert.Null(new StairReceptor("").SearchStoreInfo);
    }

    [Fact]
    public void ARailingPopupShowsOnlyAfterItsDelay()
    {
        App.ModernDetails(0);
        App.Do("click StairsDetails_ViewController/editPanel", "click " + Panels + "railingCustomize/nextButton");
        Assert.Null(App.Object(Panels + "railingCustomize/parentForPopIn/popInRailing(Clone)"));

        // The first railing Next showed no popup. After the wait command, a further Next adds the
        // popup, whose text is the popup entry of the language file.
        App.Do("wait 6", "click " + Panels + "railingCustomize/nextButton");
        Assert.Equal(App.LanguageText("EN", "StairsDetailsView", "popup"), App.Text(Panels + "railingCustomize/parentForPopIn/popInRailing(Clone)"));
    }

    [Fact]
    public void InfoShowsTheAttributesOfTheStairInTheLanguage()
    {
        // Tile 1 of the straight stair, ALASKA DROIT, shown in French; the description starts
        // hidden.
        App.ModernDetails(1, -1, false, "FR");
        Assert.False(App.Active("StairsDetails_ViewController/DescriptionPanelCustomize"));

        // Opening Info after Edit closes the customise panel.
        App.Do("click StairsDetails_ViewController/editPanel", "click StairsDetails_ViewController/infoPanel");

        Assert.False(App.Active(Panels.TrimEnd('/')));
        // Of the 25 keys, the first is not listed. The shown lines start at key 1 in the form
        // "key: value", and only keys with non-empty values appear, which the count checks.
        DescriptionContainerStairController description = DescriptionContainerStairController.Instance;
        Assert.Equal(25, description.keysForDetails.Count);
        Assert.Equal("ALASKA DROIT", description.keysForDetailsAtributes["Nume Scara"]);
        List<string> shown = Shown.Under("StairsDetails_ViewController/DescriptionPanelCustomize/DescriptionContainerStairController/contentPanels");
        string first = description.keysForDetails[1];
        Assert.Equal(first + ": " + description.keysForDetailsAtributes[first], shown[0]);
        Assert.Equal(description.keysForDetails.Skip(1).Count(key => description.keysForDetailsAtributes[key] != string.Empty), shown.Count);
        // The first listed key is in French, as is the panel title.
        Assert.Equal("Escalier", first);
        Assert.Equal(App.LanguageText("FR", "StairsDetailsView", "titleinfo"),
            App.Text("StairsDetails_ViewController/DescriptionPanelCustomize/DescriptionContainerStairController/titleInfoText"));
    }
}
