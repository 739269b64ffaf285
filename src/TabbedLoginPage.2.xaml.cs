using Xamarin.Forms;

namespace Housing
{
    public partial class TabbedLoginPage : ContentPage {
	}
}
