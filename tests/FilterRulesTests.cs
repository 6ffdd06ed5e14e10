/*
 * Checks which catalogue stairs the FilterHandler filters keep for a given set of measures,
 * testing one range or option at a time. Each test first calls Family, which runs App.Start,
 * selects a family and writes the wanted turn onto every unfiltered stair. The test then calls one
 * Filter method on the shared FilterHandler.Instance. It reads the result from filteredStairs
 * through Models. Because every test goes through that one instance, Family runs before anything
 * touches it.
 */
using System.Linq;
using Dalnolor;
using Xunit;

/// <summary>The filters of FilterHandler over the catalogue, one check at a time.</summary>
public class FilterRulesTests
{
    /// <summary>
    /// Projects filteredStairs to their Model names in list order, so an array comparison also
    /// checks the order in which the filter keeps stairs.
    /// </summary>
    static string[] Models()
    {
        return FilterHandler.Instance.filteredStairs.Select(stair => stair.Model).ToArray();
    }

    /// <summary>
    /// Prepares the shared handler for one test: App.Start runs first, then the family is selected
    /// and the turn is written onto each stair in unfilteredStairs, so turning filters compare
    /// against that turn; the turn defaults to RIGHT.
    /// </summary>
    static FilterHandler Family(Enums.FamilyType family, Enums.StairTurned turn = Enums.StairTurned.RIGHT)
    {
        App.Start();
        FilterHandler.Instance.CurrentSelectedFamily = family;
        foreach (Stair stair in FilterHandler.Instance.unfilteredStairs) stair.TurnType = turn;
        return FilterHandler.Instance;
    }

    /// <summary>
    /// The first row is the only set of measures that fits two models; each other row moves a
    /// single value past one edge of a range and expects nothing to fit, so each row tests one
    /// bound.
    /// </summary>
    [Theory]
    [InlineData(330, 270, 240, 80, 2)]
    [InlineData(280, 270, 240, 80, 0)]   // shorter than the height needs
    [InlineData(400, 230, 240, 80, 0)]   // below the lowest height
    [InlineData(400, 360, 240, 80, 0)]   // above the highest height, socle included
    [InlineData(330, 270, 190, 80, 0)]   // opening too short
    [InlineData(330, 270, 290, 80, 0)]   // opening too long
    [InlineData(330, 270, 240, 60, 0)]   // opening too narrow
    [InlineData(330, 270, 240, 110, 0)]  // opening too wide
    public void AStraightStairFitsOnlyWithinEveryRange(double length, double height, double openingLength, double openingWidth, int fits)
    {
        // A straight stair is filtered with zero in the width slot; the turning test below passes
        // a real width there.
        Family(Enums.FamilyType.MODERN).FilterStairs(Enums.StairType.SIMPLE, length, 0, height, openingLength, openingWidth);

        Assert.Equal(fits, Models().Length);
    }

    [Fact]
    public void AHeightAboveTheModelIsMadeUpBySocleAndExtraSteps()
    {
        FilterHandler filter = Family(Enums.FamilyType.MODERN);

        // Height 310 lies above the plain model but can be reached by adding a socle, so exactly
        // one stair remains, flagged with a socle and without an extra step.
        filter.FilterStairs(Enums.StairType.SIMPLE, 330, 0, 310, 240, 80);
        Stair stair = Assert.Single(filter.filteredStairs);
        Assert.Equal("NEVADA DROIT", stair.Model);
        Assert.True(stair.IsFinalStairWithSocle);
        Assert.False(stair.IsFinalStairWithExtraStep);

        // The same instance is filtered again without a new Family call; raising the height to 345
        // switches the single result to the extra-extra-step flag.
        filter.FilterStairs(Enums.StairType.SIMPLE, 330, 0, 345, 240, 80);
        Assert.True(Assert.Single(filter.filteredStairs).IsFinalStairWithExtraExtraStep);
    }

    /// <summary>
    /// Widths 60 and 100 fall outside the widths the models take, while 80 keeps each model that
    /// allows the chosen turn; the expected arrays also fix the order of the results.
    /// </summary>
    [Theory]
    [InlineData(80, Enums.StairTurned.RIGHT, new[] { "NEVADA TOURNANT", "EUREKA TOURNANT" })]
    [InlineData(80, Enums.StairTurned.LEFT, new[] { "NEVADA TOURNANT" })]  // EUREKA turns right only
    [InlineData(60, Enums.StairTurned.RIGHT, new string[0])]               // narrower than the widths
    [InlineData(100, Enums.StairTurned.RIGHT, new string[0])]              // wider than the widths
    public void ATurningStairNeedsItsTurnAndWidth(double width, Enums.StairTurned turn, string[] expected)
    {
        Family(Enums.FamilyType.MODERN, turn).FilterStairs(Enums.StairType.TURNANTA, 330, width, 270, 240, 80);

        Assert.Equal(expected, Models());
    }

    [Theory]
    [InlineData(true, "TRADI ECO DROIT")]
    [InlineData(false, "PROVENCE DROIT")]
    public void AClassicStairIsChosenWithOrWithoutItsRailing(bool withRailing, string model)
    {
        // FilterClassic takes the railing choice first; with the same measures it keeps exactly
        // one model, a different one for each choice.
        Family(Enums.FamilyType.CLASSIC).FilterClassic(withRailing, Enums.StairType.SIMPLE, 330, 0, 270, 240, 80);

        Assert.Equal(new[] { model }, Models());
    }

    /// <summary>
    /// Each failing row pushes one flight length, one opening side or the height out of its range,
    /// so each U-shaped check is tied to a single value.
    /// </summary>
    [Theory]
    [InlineData(150, 150, 270, 120, 120, 1)]
    [InlineData(110, 150, 270, 120, 120, 0)]  // left flight too short
    [InlineData(150, 190, 270, 120, 120, 0)]  // right flight too long
    [InlineData(150, 150, 310, 120, 120, 0)]  // above the floor-to-ceiling range
    [InlineData(150, 150, 270, 90, 120, 0)]   // left opening too short
    [InlineData(150, 150, 270, 120, 170, 0)]  // right opening too long
    public void AUShapedStairChecksBothFlightsAndBothOpenings(double left, double right, double height, double leftOpening, double rightOpening, int fits)
    {
        // The two 80s, in the width slot and the last opening slot, stay fixed in every row.
        Family(Enums.FamilyType.MODERN).FilterStairsUShape(Enums.StairType.U_SHAPE, left, right, 80, height, leftOpening, rightOpening, 80);

        Assert.Equal(fits, Models().Length);
    }

    [Theory]
    [InlineData(270, 140, 140, 1)]
    [InlineData(210, 140, 140, 0)]
    [InlineData(270, 110, 140, 0)]
    [InlineData(270, 140, 180, 0)]
    public void ASpiralStairChecksHeightAndOpening(double height, double openingLength, double openingWidth, int fits)
    {
        // The spiral filter takes no stair type, length or turn, only the height and the two
        // opening sides.
        Family(Enums.FamilyType.SPIRAL).FilterStairsSpiral(height, openingLength, openingWidth);

        Assert.Equal(fits, Models().Length);
    }

    /// <summary>
    /// Rows 100 and 200 both fit while 70 does not, so outdoors the opening width has only a lower
    /// bound here.
    /// </summary>
    [Theory]
    [InlineData(100, 1)]
    [InlineData(200, 1)]  // outside, a wider opening always fits
    [InlineData(70, 0)]
    public void AnOutdoorStairNeedsOnlyAWideEnoughOpening(double openingWidth, int fits)
    {
        Family(Enums.FamilyType.OUTSIDE).FilterStairsExteriorSimple(Enums.StairType.SIMPLE, 330, 0, 270, 240, openingWidth);

        Assert.Equal(fits, Models().Length);
    }

    [Theory]
    [InlineData(200, 1)]
    [InlineData(140, 0)]
    [InlineData(260, 0)]
    public void AnOutdoorTurningStairTakesTheLengthForBothFlights(double length, int fits)
    {
        // The same length is passed for both flights, so 200 lies within each flight's range while
        // 140 falls short and 260 runs over.
        Family(Enums.FamilyType.OUTSIDE).FilterStairsExteriorTurnanta(Enums.StairType.TURNANTA, length, length, 270, 240, 100);

        Assert.Equal(fits, Models().Length);
    }

    [Fact]
    public void TheChosenStairIsTheFilteredStairAtTheTileIndex()
    {
        FilterHandler filter = Family(Enums.FamilyType.MODERN);
        filter.FilterStairs(Enums.StairType.SIMPLE, 330, 0, 270, 240, 80);

        // Index 1 picks the second of the two stairs these measures keep, so finalStair is taken
        // from filteredStairs in its order.
        filter.SetFinalStair(1, Enums.FamilyType.MODERN);

        Assert.Equal("ALASKA DROIT", filter.finalStair.Model);
        // LoadStairFromFamily returns 5, more than the two that were filtered, so it reads the
        // whole family rather than the filtered list.
        Assert.Equal(5, filter.LoadStairFromFamily(Enums.FamilyType.MODERN).Count);
    }
}
