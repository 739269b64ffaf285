// Stand-in for the Grial UI kit's culture service: holds the app's culture and announces changes.
using System;
using System.Globalization;

namespace UXDivers.Grial
{
    public interface ICultureService
    {
        CultureInfo CurrentCulture { get; }

        event EventHandler<CultureChangedEventArgs> CurrentCultureChanged;

        void SimulateCultureChange(CultureInfo culture);
    }

    public interface ICultureServiceLocator
    {
        ICultureService Service { get; }
    }

    public class CultureChangedEventArgs : EventArgs
    {
        public CultureChangedEventArgs(CultureInfo newCulture)
        {
            NewCulture = newCulture;
        }

        public CultureInfo NewCulture { get; }
    }

    /// <summary>Hands out the one culture service of the process.</summary>
    public class CultureServiceLocator : ICultureServiceLocator
    {
        public ICultureService Service => CultureService.Shared;
    }

    internal sealed class CultureService : ICultureService
    {
        public static readonly CultureService Shared = new CultureService();

        public CultureInfo CurrentCulture { get; private set; } = CultureInfo.CurrentUICulture;

        public event EventHandler<CultureChangedEventArgs> CurrentCultureChanged;

        public void SimulateCultureChange(CultureInfo culture)
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CurrentCulture = culture;
            CurrentCultureChanged?.Invoke(this, new CultureChangedEventArgs(culture));
        }
    }
}
