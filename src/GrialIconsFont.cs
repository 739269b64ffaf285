// Stand-in for the Grial UI kit's icon font glyph table: the glyph names the app's XAML uses,
// each a private-use character of the icon font.
namespace Housing
{
    public static class GrialIconsFont
    {
        public const string ChevronLeft = "\ue8b0";
        public const string ChevronRight = "\ue8b3";
        public const string ShapeArrowLeft = "\ue9c0";
        public const string ShapeArrowRight = "\ue9c1";
        public const string Menu = "\ue8f8";
        public const string Close = "\ue85c";
    }
}
