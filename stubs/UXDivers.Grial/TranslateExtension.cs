// Stand-in for the Grial UI kit's TranslateExtension: binds a text to the app's string resources in the current culture.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Grial
{
    [ContentProperty(nameof(Key))]
    public class TranslateExtension : IMarkupExtension<Binding>
    {
        public string Key { get; set; }

        public Binding ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding("[" + Key + "]", BindingMode.OneWay, source: Translations.Shared);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    /// <summary>
    /// Looks keys up in the ResourceManager of the object the app keeps under
    /// "DefaultStringResources" and tells every binding to read again when the culture changes.
    /// </summary>
    internal sealed class Translations : INotifyPropertyChanged
    {
        public static readonly Translations Shared = new Translations();

        Translations()
        {
            // Forms bindings re-read an indexer when the change names the indexer ("Item").
            CultureService.Shared.CurrentCultureChanged += (sender, args) =>
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string this[string key]
        {
            get
            {
                if (key == null)
                    return null;

                object strings = null;
                Application.Current?.Resources?.TryGetValue("DefaultStringResources", out strings);
                var property = strings?.GetType().GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                var manager = property?.GetValue(null) as ResourceManager;
                return manager?.GetString(key, CultureService.Shared.CurrentCulture) ?? key;
            }
        }
    }
}
