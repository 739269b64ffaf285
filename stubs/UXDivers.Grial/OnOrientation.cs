// Stand-in for the Grial UI kit's orientation and layout-direction markup extensions.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Grial
{
    /// <summary>
    /// Gives a binding whose value is the one set for the current orientation and idiom: the
    /// idiom-specific value first, then Portrait/Landscape, then Default; when none is set the
    /// target keeps its own value. The orientation is landscape when the main page is wider than
    /// it is tall.
    /// </summary>
    public abstract class OnOrientationExtension : IMarkupExtension<Binding>, IValueConverter
    {
        internal object DefaultValue, PortraitValue, LandscapeValue;
        internal object PortraitPhoneValue, LandscapePhoneValue, PortraitTabletValue, LandscapeTabletValue;

        public Binding ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(".", BindingMode.OneWay, this, source: this);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var page = Application.Current?.MainPage;
            var landscape = page != null && page.Width > page.Height;
            var tablet = Device.Idiom == TargetIdiom.Tablet;
            var idiomValue = tablet
                ? (landscape ? LandscapeTabletValue : PortraitTabletValue)
                : (landscape ? LandscapePhoneValue : PortraitPhoneValue);
            return idiomValue ?? (landscape ? LandscapeValue : PortraitValue) ?? DefaultValue ?? BindableProperty.UnsetValue;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class OnOrientationDouble : OnOrientationExtension
    {
        public double Default { get => (double)(DefaultValue ?? 0d); set => DefaultValue = value; }
        public double Portrait { get => (double)(PortraitValue ?? 0d); set => PortraitValue = value; }
        public double Landscape { get => (double)(LandscapeValue ?? 0d); set => LandscapeValue = value; }
        public double PortraitPhone { get => (double)(PortraitPhoneValue ?? 0d); set => PortraitPhoneValue = value; }
        public double LandscapePhone { get => (double)(LandscapePhoneValue ?? 0d); set => LandscapePhoneValue = value; }
        public double PortraitTablet { get => (double)(PortraitTabletValue ?? 0d); set => PortraitTabletValue = value; }
        public double LandscapeTablet { get => (double)(LandscapeTabletValue ?? 0d); set => LandscapeTabletValue = value; }
    }

    public class OnOrientationThickness : OnOrientationExtension
    {
        public Thickness Portrait { get => (Thickness)(PortraitValue ?? default(Thickness)); set => PortraitValue = value; }
        public Thickness Landscape { get => (Thickness)(LandscapeValue ?? default(Thickness)); set => LandscapeValue = value; }
    }

    public class OnOrientationLayoutOptions : OnOrientationExtension
    {
        public LayoutOptions PortraitPhone { get => (LayoutOptions)(PortraitPhoneValue ?? LayoutOptions.Fill); set => PortraitPhoneValue = value; }
        public LayoutOptions LandscapePhone { get => (LayoutOptions)(LandscapePhoneValue ?? LayoutOptions.Fill); set => LandscapePhoneValue = value; }
        public LayoutOptions PortraitTablet { get => (LayoutOptions)(PortraitTabletValue ?? LayoutOptions.Fill); set => PortraitTabletValue = value; }
        public LayoutOptions LandscapeTablet { get => (LayoutOptions)(LandscapeTabletValue ?? LayoutOptions.Fill); set => LandscapeTabletValue = value; }
    }

    /// <summary>
    /// Gives a binding to the layout-direction service whose value is Ltr or Rtl, so the target
    /// follows direction changes.
    /// </summary>
    public class OnLayoutDirectionDouble : IMarkupExtension<Binding>, IValueConverter
    {
        public double Ltr { get; set; }

        public double Rtl { get; set; }

        public Binding ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(nameof(ILayoutDirectionService.LayoutDirection), BindingMode.OneWay, this, source: LayoutDirectionService.Shared);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is LayoutDirection direction && direction == LayoutDirection.RightToLeft ? Rtl : Ltr;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
