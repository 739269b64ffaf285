// Stand-in for the Grial UI kit's layout-direction service: holds the direction, flips the main page and announces changes.
using System;
using System.ComponentModel;
using System.Globalization;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    public interface ILayoutDirectionService
    {
        LayoutDirection LayoutDirection { get; }

        event EventHandler LayoutDirectionChanged;

        LayoutDirection ReadCultureLayoutDirection(CultureInfo culture);

        void SimulateLayoutDirectionChange(LayoutDirection direction);
    }

    public interface ILayoutDirectionServiceLocator
    {
        ILayoutDirectionService Service { get; }
    }

    /// <summary>Hands out the one layout-direction service of the process.</summary>
    public class LayoutDirectionServiceLocator : ILayoutDirectionServiceLocator
    {
        public ILayoutDirectionService Service => LayoutDirectionService.Shared;
    }

    internal sealed class LayoutDirectionService : ILayoutDirectionService, INotifyPropertyChanged
    {
        public static readonly LayoutDirectionService Shared = new LayoutDirectionService();

        LayoutDirectionService()
        {
            LayoutDirection = ReadCultureLayoutDirection(CultureInfo.CurrentUICulture);
        }

        public LayoutDirection LayoutDirection { get; private set; }

        public event EventHandler LayoutDirectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public LayoutDirection ReadCultureLayoutDirection(CultureInfo culture)
        {
            return culture != null && culture.TextInfo.IsRightToLeft ? LayoutDirection.RightToLeft : LayoutDirection.LeftToRight;
        }

        public void SimulateLayoutDirectionChange(LayoutDirection direction)
        {
            LayoutDirection = direction;
            var mainPage = Application.Current?.MainPage;
            if (mainPage != null)
                mainPage.FlowDirection = direction == LayoutDirection.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LayoutDirection)));
            LayoutDirectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
