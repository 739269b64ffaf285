/*
 * Sign-up screen bound to a LoginViewModel that shares this page's navigation; tapping the back
 * icon pops the page.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class SignUpPage : ContentPage
    {
        public SignUpPage()
        {
            InitializeComponent();
            // The view model receives this page's Navigation so it can push or pop pages itself.
            BindingContext = new LoginViewModel(Navigation);
        }

        // event handlers

        private async void OnBackIconTapped(object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
