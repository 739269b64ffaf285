/*
 * Code-behind for a reusable view whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRequestItemTemplate : ContentView
    { 
		public ServiceRequestItemTemplate()
        { 
			// Builds the XAML-defined children; named elements stay unset until this runs.
			InitializeComponent();
        }
    }
}
