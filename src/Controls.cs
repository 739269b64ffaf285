/*
 * Custom Xamarin.Forms controls and a converter for the app's XAML. Each control declares bindable
 * properties with CLR wrappers over GetValue/SetValue. Badge and Rating draw through a single
 * inner Label: Badge binds that label to its own properties, and Rating rewrites the label's text
 * whenever Max or Value changes. The carousel listens to its own PropertyChanged and works out the
 * current and following item whenever the selection or the item source changes.
 */
using System;
using System.Globalization;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// A small rounded label that shows a count, used on the tab strips.
    /// </summary>
    public class Badge : ContentView
    {
        /// <summary>
        /// Default is null, so a new Badge shows an empty label until Text is set.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Badge), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Badge), Color.Default);

        public Badge()
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment.Center };
            // The binding source is the Badge itself, so the label follows Text and TextColor
            // whatever BindingContext the badge inherits.
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            Content = label;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
    }

    /// <summary>
    /// Shows a value out of a maximum as stars.
    /// </summary>
    public class Rating : ContentView
    {
        /// <summary>
        /// Both properties call OnChanged, so the stars are redrawn after either one changes; the
        /// defaults give five empty stars.
        /// </summary>
        public static readonly BindableProperty MaxProperty = BindableProperty.Create(nameof(Max), typeof(int), typeof(Rating), 5, propertyChanged: OnChanged);
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Rating), 0d, propertyChanged: OnChanged);

        public Rating()
        {
            // Content must already be the Label before Update runs, because Update casts Content
            // to Label.
            Content = new Label();
            Update();
        }

        public int Max
        {
            get { return (int)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        static void OnChanged(BindableObject bindable, object oldValue, object newValue) => ((Rating)bindable).Update();

        void Update()
        {
            // Fractions are dropped and the filled count is capped at Max. With Max 5, Value 3.7
            // gives 3 filled and 2 empty stars, ★★★☆☆, and Value 7 gives five filled and none
            // empty.
            var full = (int)Math.Min(Math.Floor(Value), Max);
            ((Label)Content).Text = new string('★', full) + new string('☆', Math.Max(0, Max - full));
        }
    }

    /// <summary>
    /// A cached image shown in a circle with an optional border.
    /// </summary>
    public class CircleCachedImage : CachedImage
    {
        /// <summary>
        /// Border thickness, default 0; this class only stores the border values.
        /// </summary>
        public static readonly BindableProperty BorderSizeProperty = BindableProperty.Create(nameof(BorderSize), typeof(double), typeof(CircleCachedImage), 0d);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleCachedImage), Color.Default);

        public double BorderSize
        {
            get { return (double)GetValue(BorderSizeProperty); }
            set { SetValue(BorderSizeProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
    }

    /// <summary>
    /// A carousel that also tells the item shown, the next one and how far the scroll between
    /// them has come, so a background can blend their colors.
    /// </summary>
    public class ExtendedCarouselView : CarouselView
    {
        public static readonly BindableProperty CurrentAnimatedItemProperty = BindableProperty.Create(nameof(CurrentAnimatedItem), typeof(object), typeof(ExtendedCarouselView), null);
        public static readonly BindableProperty NextAnimatedItemProperty = BindableProperty.Create(nameof(NextAnimatedItem), typeof(object), typeof(ExtendedCarouselView), null);
        public static readonly BindableProperty ScrollProgressProperty = BindableProperty.Create(nameof(ScrollProgress), typeof(double), typeof(ExtendedCarouselView), 0d);

        public ExtendedCarouselView()
        {
            // The handler runs on every property change of the carousel but recomputes only when
            // CurrentItem or ItemsSource changes.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(CurrentItem) || e.PropertyName == nameof(ItemsSource))
                {
                    var items = new System.Collections.Generic.List<object>();
                    // ItemsSource is copied to a list so items can be found by index; a null
                    // source counts as empty.
                    foreach (var item in ItemsSource ?? new object[0])
                        items.Add(item);
                    // IndexOf gives -1 when CurrentItem isn't in the source, and Max turns that
                    // into 0, the first item. With items A, B, C and C current, the index is 2,
                    // and since nothing follows, the next item is C again. An empty source sets
                    // both to null.
                    var index = Math.Max(0, items.IndexOf(CurrentItem));
                    CurrentAnimatedItem = items.Count > 0 ? items[index] : null;
                    NextAnimatedItem = items.Count > index + 1 ? items[index + 1] : CurrentAnimatedItem;
                    // Progress restarts at 0 each time the current/next pair is recomputed.
                    ScrollProgress = 0;
                }
            };
        }

        public object CurrentAnimatedItem
        {
            get { return GetValue(CurrentAnimatedItemProperty); }
            set { SetValue(CurrentAnimatedItemProperty, value); }
        }

        public object NextAnimatedItem
        {
            get { return GetValue(NextAnimatedItemProperty); }
            set { SetValue(NextAnimatedItemProperty, value); }
        }

        public double ScrollProgress
        {
            get { return (double)GetValue(ScrollProgressProperty); }
            set { SetValue(ScrollProgressProperty, value); }
        }
    }

    public class InverseBoolConverter : IValueConverter
    {
        /// <summary>
        /// Anything that isn't boolean true, null included, converts to true; ConvertBack applies
        /// the same rule.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// Base of the pages that name the controller they start.
    /// </summary>
    public class HousingContentPage : ContentPage
    {
        /// <summary>
        /// Defaults to the runtime type's short name; subclasses override it to name another
        /// controller.
        /// </summary>
        public virtual string ControllerName => GetType().Name;
    }

    /// <summary>
    /// The controller HomePage starts by default.
    /// </summary>
    public class AccommodationDetailsController
    {
    }
}
