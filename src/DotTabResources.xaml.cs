/*
 * Resource dictionary whose entries are declared in its paired XAML markup, compiled at build
 * time.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DotTabResources : ResourceDictionary
    {
        public DotTabResources()
        {
            // Loads the entries from the XAML; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
