// Stand-in for the Grial UI kit's enumerations.
namespace UXDivers.Grial
{
    public enum LayoutDirection
    {
        LeftToRight,
        RightToLeft
    }

    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    public enum BorderStyle
    {
        Default,
        RoundRect,
        Lozenge,
        FramelessRounded,
        FullBackgroundBorder
    }

    /// <summary>Which iOS safe-area edges an effect applies to.</summary>
    public enum IOSSafeAreaEdges
    {
        None,
        Bottom,
        All
    }

    public enum RadiusType
    {
        Absolute,
        Relative
    }
}
