// Stand-in for the Grial UI kit's visual effects: attached values kept on the element; nothing renders them here.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// Setting any of these attached values changes nothing on screen in this stub, which only
    /// stores them; in Grial they change how the element is drawn.
    /// </summary>
    public static class Effects
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(double), typeof(Effects), 0d);

        public static readonly BindableProperty ShadowProperty =
            BindableProperty.CreateAttached("Shadow", typeof(bool), typeof(Effects), false);

        public static readonly BindableProperty BackgroundGradientProperty =
            BindableProperty.CreateAttached("BackgroundGradient", typeof(Gradient), typeof(Effects), null);

        public static readonly BindableProperty IgnoreIOSSafeAreaOnScrollViewProperty =
            BindableProperty.CreateAttached("IgnoreIOSSafeAreaOnScrollView", typeof(IOSSafeAreaEdges), typeof(Effects), IOSSafeAreaEdges.None);

        public static readonly BindableProperty ApplyIOSSafeAreaAsPaddingProperty =
            BindableProperty.CreateAttached("ApplyIOSSafeAreaAsPadding", typeof(IOSSafeAreaEdges), typeof(Effects), IOSSafeAreaEdges.None);

        public static readonly BindableProperty IOSSafeAreaBottomSizeProperty =
            BindableProperty.CreateAttached("IOSSafeAreaBottomSize", typeof(double), typeof(Effects), 0d);

        public static double GetCornerRadius(BindableObject view) => (double)view.GetValue(CornerRadiusProperty);
        public static void SetCornerRadius(BindableObject view, double value) => view.SetValue(CornerRadiusProperty, value);

        public static bool GetShadow(BindableObject view) => (bool)view.GetValue(ShadowProperty);
        public static void SetShadow(BindableObject view, bool value) => view.SetValue(ShadowProperty, value);

        public static Gradient GetBackgroundGradient(BindableObject view) => (Gradient)view.GetValue(BackgroundGradientProperty);
        public static void SetBackgroundGradient(BindableObject view, Gradient value) => view.SetValue(BackgroundGradientProperty, value);

        public static IOSSafeAreaEdges GetIgnoreIOSSafeAreaOnScrollView(BindableObject view) => (IOSSafeAreaEdges)view.GetValue(IgnoreIOSSafeAreaOnScrollViewProperty);
        public static void SetIgnoreIOSSafeAreaOnScrollView(BindableObject view, IOSSafeAreaEdges value) => view.SetValue(IgnoreIOSSafeAreaOnScrollViewProperty, value);

        public static IOSSafeAreaEdges GetApplyIOSSafeAreaAsPadding(BindableObject view) => (IOSSafeAreaEdges)view.GetValue(ApplyIOSSafeAreaAsPaddingProperty);
        public static void SetApplyIOSSafeAreaAsPadding(BindableObject view, IOSSafeAreaEdges value) => view.SetValue(ApplyIOSSafeAreaAsPaddingProperty, value);

        public static double GetIOSSafeAreaBottomSize(BindableObject view) => (double)view.GetValue(IOSSafeAreaBottomSizeProperty);
        public static void SetIOSSafeAreaBottomSize(BindableObject view, double value) => view.SetValue(IOSSafeAreaBottomSizeProperty, value);
    }

    /// <summary>Marks an element whose drawing is mirrored for right-to-left layouts.</summary>
    public static class Rtl
    {
        /// <summary>
        /// Nothing reads this value in this stub, so no element is mirrored; in Grial it flips the
        /// element's drawing in right-to-left layouts.
        /// </summary>
        public static readonly BindableProperty MirrorProperty =
            BindableProperty.CreateAttached("Mirror", typeof(bool), typeof(Rtl), false);

        public static bool GetMirror(BindableObject view) => (bool)view.GetValue(MirrorProperty);
        public static void SetMirror(BindableObject view, bool value) => view.SetValue(MirrorProperty, value);
    }

    /// <summary>Navigation bar look of a NavigationPage; kept as values only.</summary>
    public static class GrialNavigationPage
    {
        /// <summary>
        /// These bar values are only stored in this stub, so the navigation bar keeps its default
        /// look; in Grial they restyle the bar.
        /// </summary>
        public static readonly BindableProperty BarBackgroundProperty =
            BindableProperty.CreateAttached("BarBackground", typeof(Gradient), typeof(GrialNavigationPage), null);

        public static readonly BindableProperty BarBackgroundHeightProperty =
            BindableProperty.CreateAttached("BarBackgroundHeight", typeof(double), typeof(GrialNavigationPage), -1d);

        public static readonly BindableProperty TitleFontFamilyProperty =
            BindableProperty.CreateAttached("TitleFontFamily", typeof(string), typeof(GrialNavigationPage), null);

        public static readonly BindableProperty TitleFontSizeProperty =
            BindableProperty.CreateAttached("TitleFontSize", typeof(double), typeof(GrialNavigationPage), -1d);

        public static readonly BindableProperty AndroidTitleBaselineCorrectionProperty =
            BindableProperty.CreateAttached("AndroidTitleBaselineCorrection", typeof(double), typeof(GrialNavigationPage), 0d);

        public static Gradient GetBarBackground(BindableObject page) => (Gradient)page.GetValue(BarBackgroundProperty);
        public static void SetBarBackground(BindableObject page, Gradient value) => page.SetValue(BarBackgroundProperty, value);

        public static double GetBarBackgroundHeight(BindableObject page) => (double)page.GetValue(BarBackgroundHeightProperty);
        public static void SetBarBackgroundHeight(BindableObject page, double value) => page.SetValue(BarBackgroundHeightProperty, value);

        public static string GetTitleFontFamily(BindableObject page) => (string)page.GetValue(TitleFontFamilyProperty);
        public static void SetTitleFontFamily(BindableObject page, string value) => page.SetValue(TitleFontFamilyProperty, value);

        public static double GetTitleFontSize(BindableObject page) => (double)page.GetValue(TitleFontSizeProperty);
        public static void SetTitleFontSize(BindableObject page, double value) => page.SetValue(TitleFontSizeProperty, value);

        public static double GetAndroidTitleBaselineCorrection(BindableObject page) => (double)page.GetValue(AndroidTitleBaselineCorrectionProperty);
        public static void SetAndroidTitleBaselineCorrection(BindableObject page, double value) => page.SetValue(AndroidTitleBaselineCorrectionProperty, value);
    }
}
