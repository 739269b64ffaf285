/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WelcomeStarterPage : ContentPage
	{
		public WelcomeStarterPage()
		{
			// Builds the XAML-declared controls, so it must run before any of them are used.
			InitializeComponent ();
		}
	}
}
