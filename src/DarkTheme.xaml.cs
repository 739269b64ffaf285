/*
 * Resource dictionary whose entries come from its build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Loads the paired XAML's entries into this dictionary.
            InitializeComponent();
        }
    }
}
