// Stand-in for the Grial UI kit's TabItem: one tab's header values (drawn by the tab control's item template) and its content.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    [ContentProperty(nameof(Content))]
    public class TabItem : TemplatedView
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(TabItem), null);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty IconTextProperty =
            BindableProperty.Create(nameof(IconText), typeof(string), typeof(TabItem), null, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TabItem), 14d);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TabItem), Color.Default, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty TextColorSelectedProperty =
            BindableProperty.Create(nameof(TextColorSelected), typeof(Color), typeof(TabItem), Color.Default, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty IconTextFontFamilyProperty =
            BindableProperty.Create(nameof(IconTextFontFamily), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty IconTextFontSizeProperty =
            BindableProperty.Create(nameof(IconTextFontSize), typeof(double), typeof(TabItem), 14d);

        public static readonly BindableProperty IconTextColorProperty =
            BindableProperty.Create(nameof(IconTextColor), typeof(Color), typeof(TabItem), Color.Default, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty IconTextColorSelectedProperty =
            BindableProperty.Create(nameof(IconTextColorSelected), typeof(Color), typeof(TabItem), Color.Default, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty BadgeTextColorProperty =
            BindableProperty.Create(nameof(BadgeTextColor), typeof(Color), typeof(TabItem), Color.Default);

        public static readonly BindableProperty BadgeBackgroundColorProperty =
            BindableProperty.Create(nameof(BadgeBackgroundColor), typeof(Color), typeof(TabItem), Color.Default);

        static readonly BindablePropertyKey IsSelectedPropertyKey =
            BindableProperty.CreateReadOnly(nameof(IsSelected), typeof(bool), typeof(TabItem), false, propertyChanged: UpdateCurrent);

        public static readonly BindableProperty IsSelectedProperty = IsSelectedPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentTextColorPropertyKey =
            BindableProperty.CreateReadOnly(nameof(CurrentTextColor), typeof(Color), typeof(TabItem), Color.Default);

        public static readonly BindableProperty CurrentTextColorProperty = CurrentTextColorPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentIconTextPropertyKey =
            BindableProperty.CreateReadOnly(nameof(CurrentIconText), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty CurrentIconTextProperty = CurrentIconTextPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentIconTextColorPropertyKey =
            BindableProperty.CreateReadOnly(nameof(CurrentIconTextColor), typeof(Color), typeof(TabItem), Color.Default);

        public static readonly BindableProperty CurrentIconTextColorProperty = CurrentIconTextColorPropertyKey.BindableProperty;

        /// <summary>The templates show an image icon when there is one; no tab here sets one, so it stays null.</summary>
        public static readonly BindableProperty CurrentIconImageProperty =
            BindableProperty.CreateReadOnly(nameof(CurrentIconImage), typeof(ImageSource), typeof(TabItem), null).BindableProperty;

        /// <summary>The tab's page; the tab control shows it while this tab is selected.</summary>
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set => SetValue(IconTextProperty, value);
        }

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color TextColorSelected
        {
            get => (Color)GetValue(TextColorSelectedProperty);
            set => SetValue(TextColorSelectedProperty, value);
        }

        public string IconTextFontFamily
        {
            get => (string)GetValue(IconTextFontFamilyProperty);
            set => SetValue(IconTextFontFamilyProperty, value);
        }

        public double IconTextFontSize
        {
            get => (double)GetValue(IconTextFontSizeProperty);
            set => SetValue(IconTextFontSizeProperty, value);
        }

        public Color IconTextColor
        {
            get => (Color)GetValue(IconTextColorProperty);
            set => SetValue(IconTextColorProperty, value);
        }

        public Color IconTextColorSelected
        {
            get => (Color)GetValue(IconTextColorSelectedProperty);
            set => SetValue(IconTextColorSelectedProperty, value);
        }

        public Color BadgeTextColor
        {
            get => (Color)GetValue(BadgeTextColorProperty);
            set => SetValue(BadgeTextColorProperty, value);
        }

        public Color BadgeBackgroundColor
        {
            get => (Color)GetValue(BadgeBackgroundColorProperty);
            set => SetValue(BadgeBackgroundColorProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            internal set => SetValue(IsSelectedPropertyKey, value);
        }

        public Color CurrentTextColor => (Color)GetValue(CurrentTextColorProperty);

        public string CurrentIconText => (string)GetValue(CurrentIconTextProperty);

        public Color CurrentIconTextColor => (Color)GetValue(CurrentIconTextColorProperty);

        public ImageSource CurrentIconImage => (ImageSource)GetValue(CurrentIconImageProperty);

        static void UpdateCurrent(BindableObject bindable, object oldValue, object newValue)
        {
            var tab = (TabItem)bindable;
            var selected = tab.IsSelected;
            tab.SetValue(CurrentTextColorPropertyKey, selected && !tab.TextColorSelected.IsDefault ? tab.TextColorSelected : tab.TextColor);
            tab.SetValue(CurrentIconTextColorPropertyKey, selected && !tab.IconTextColorSelected.IsDefault ? tab.IconTextColorSelected : tab.IconTextColor);
            tab.SetValue(CurrentIconTextPropertyKey, tab.IconText);
        }
    }
}
