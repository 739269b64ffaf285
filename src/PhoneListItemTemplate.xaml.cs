/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhoneListItemTemplate : ContentView
    {
        public PhoneListItemTemplate()
        {
            // Builds the XAML-declared elements; they stay null until this runs.
            InitializeComponent();
        }
    }
}
