// Stand-in for the Grial UI kit's entry, editor and picker border properties: attached values only.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// Like EditorProperties and PickerProperties below, these values are only stored in this stub,
    /// so the controls keep their platform borders; in Grial they change the border the control
    /// draws.
    /// </summary>
    public static class EntryProperties
    {
        public static readonly BindableProperty BorderStyleProperty =
            BindableProperty.CreateAttached("BorderStyle", typeof(BorderStyle), typeof(EntryProperties), BorderStyle.Default);

        public static readonly BindableProperty BorderCornerRadiusProperty =
            BindableProperty.CreateAttached("BorderCornerRadius", typeof(double), typeof(EntryProperties), 0d);

        public static readonly BindableProperty HorizontalPaddingProperty =
            BindableProperty.CreateAttached("HorizontalPadding", typeof(double), typeof(EntryProperties), 0d);

        public static BorderStyle GetBorderStyle(BindableObject view) => (BorderStyle)view.GetValue(BorderStyleProperty);
        public static void SetBorderStyle(BindableObject view, BorderStyle value) => view.SetValue(BorderStyleProperty, value);

        public static double GetBorderCornerRadius(BindableObject view) => (double)view.GetValue(BorderCornerRadiusProperty);
        public static void SetBorderCornerRadius(BindableObject view, double value) => view.SetValue(BorderCornerRadiusProperty, value);

        public static double GetHorizontalPadding(BindableObject view) => (double)view.GetValue(HorizontalPaddingProperty);
        public static void SetHorizontalPadding(BindableObject view, double value) => view.SetValue(HorizontalPaddingProperty, value);
    }

    public static class EditorProperties
    {
        public static readonly BindableProperty BorderStyleProperty =
            BindableProperty.CreateAttached("BorderStyle", typeof(BorderStyle), typeof(EditorProperties), BorderStyle.Default);

        public static readonly BindableProperty BorderCornerRadiusProperty =
            BindableProperty.CreateAttached("BorderCornerRadius", typeof(double), typeof(EditorProperties), 0d);

        public static readonly BindableProperty HorizontalPaddingProperty =
            BindableProperty.CreateAttached("HorizontalPadding", typeof(double), typeof(EditorProperties), 0d);

        public static BorderStyle GetBorderStyle(BindableObject view) => (BorderStyle)view.GetValue(BorderStyleProperty);
        public static void SetBorderStyle(BindableObject view, BorderStyle value) => view.SetValue(BorderStyleProperty, value);

        public static double GetBorderCornerRadius(BindableObject view) => (double)view.GetValue(BorderCornerRadiusProperty);
        public static void SetBorderCornerRadius(BindableObject view, double value) => view.SetValue(BorderCornerRadiusProperty, value);

        public static double GetHorizontalPadding(BindableObject view) => (double)view.GetValue(HorizontalPaddingProperty);
        public static void SetHorizontalPadding(BindableObject view, double value) => view.SetValue(HorizontalPaddingProperty, value);
    }

    public static class PickerProperties
    {
        public static readonly BindableProperty BorderStyleProperty =
            BindableProperty.CreateAttached("BorderStyle", typeof(BorderStyle), typeof(PickerProperties), BorderStyle.Default);

        public static readonly BindableProperty BorderCornerRadiusProperty =
            BindableProperty.CreateAttached("BorderCornerRadius", typeof(double), typeof(PickerProperties), 0d);

        public static readonly BindableProperty HorizontalPaddingProperty =
            BindableProperty.CreateAttached("HorizontalPadding", typeof(double), typeof(PickerProperties), 0d);

        public static readonly BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.CreateAttached("HorizontalTextAlignment", typeof(TextAlignment), typeof(PickerProperties), TextAlignment.Start);

        public static BorderStyle GetBorderStyle(BindableObject view) => (BorderStyle)view.GetValue(BorderStyleProperty);
        public static void SetBorderStyle(BindableObject view, BorderStyle value) => view.SetValue(BorderStyleProperty, value);

        public static double GetBorderCornerRadius(BindableObject view) => (double)view.GetValue(BorderCornerRadiusProperty);
        public static void SetBorderCornerRadius(BindableObject view, double value) => view.SetValue(BorderCornerRadiusProperty, value);

        public static double GetHorizontalPadding(BindableObject view) => (double)view.GetValue(HorizontalPaddingProperty);
        public static void SetHorizontalPadding(BindableObject view, double value) => view.SetValue(HorizontalPaddingProperty, value);

        public static TextAlignment GetHorizontalTextAlignment(BindableObject view) => (TextAlignment)view.GetValue(HorizontalTextAlignmentProperty);
        public static void SetHorizontalTextAlignment(BindableObject view, TextAlignment value) => view.SetValue(HorizontalTextAlignmentProperty, value);
    }
}
