/*
 * Backs a XAML resource dictionary, compiled at build time, for theming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlackboardTheme : ResourceDictionary
    {
        public BlackboardTheme()
        {
            // Loads the XAML entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
