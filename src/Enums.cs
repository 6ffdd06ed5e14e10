namespace Enums
{
    /// <summary>
    /// The nine views, in the order of GUIManagerViewController.InitGUI, the title strip and the
    /// language file.
    /// </summary>
    public enum ViewsNames
    {
        WelcomeView,
        InsideOutsideView,
        FamilyModelsView,
        SpecificationsExteriorStairs,
        SpecificationView,
        StairsModelView,
        StairsDetailsView,
        PriceView,
        ErView
    }

    /// <summary>
    /// The value is the panel index: panel 0 is outside, panel 1 inside; None is no panel.
    /// </summary>
    public enum InsideOutside
    {
        Outside = 0,
        Inside = 1,
        None = 2
    }

    /// <summary>
    /// The inside families in the order of the family tiles, then the outside stairs.
    /// </summary>
    public enum FamilyType
    {
        MODERN = 0,
        CLASSIC,
        SPACESAVER,
        SPIRAL,
        LOFTLADDERS,
        OUTSIDE,
        NONE
    }

    /// <summary>
    /// The stair type ids of the specification controllers; -1 is no choice.
    /// </summary>
    public enum StairType
    {
        NONE = -1,
        SIMPLE = 0,
        TURNANTA = 1,
        U_SHAPE = 2
    }

    public enum ExteriorStairs
    {
        simple,
        turnanta,
        spiral
    }

    public enum StairTurned
    {
        UNDEFINED,
        LEFT,
        RIGHT
    }

    /// <summary>
    /// The names are language file keys and resource path parts.
    /// </summary>
    public enum LanguageName
    {
        RO,
        EN,
        FR,
        DE,
        ES,
        NL
    }

    /// <summary>
    /// The parts of a stair in the price list; each name is a price row's name and a key of the
    /// quote template.
    /// </summary>
    public enum ComponentsStair
    {
        stairSimple,
        stairSimpleSecoundComponent,
        stairLeft,
        stairRight,
        soclu,
        extraStep,
        extraExtraStep,
        steps,
        stepsPalier,
        contraSteps,
        contraStepsPalier,
        railings,
        guardPalier,
        lights,
        guard,
        guard100,
        guard120,
        guard200,
        guard320,
        modulesmartphone,
        receptors,
        palier,
        support
    }

    public enum Customize
    {
        NONE
    }
}
