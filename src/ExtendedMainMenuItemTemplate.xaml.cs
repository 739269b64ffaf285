/*
 * Code-behind for a reusable content view whose layout is loaded from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtendedMainMenuItemTemplate : ContentView
    {
        public ExtendedMainMenuItemTemplate()
        {
            InitializeComponent();
        }
    }
}
