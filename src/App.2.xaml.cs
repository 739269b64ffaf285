using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class App : Application
    {
        private void __InitComponentRuntime ()
        {
            // Loads App.xaml at runtime, which creates the shared CheckedListItemTemplate
            // resource.
            this.LoadFromXaml (typeof (App));
        }
    }
}
