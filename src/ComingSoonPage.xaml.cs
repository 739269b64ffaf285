/*
 * A page whose only behavior is popping itself off the navigation stack when its back icon is
 * tapped.
 */
using Xamarin.Forms;

namespace Housing
{
    public partial class ComingSoonPage : ContentPage
    {
        public ComingSoonPage()
        {
            InitializeComponent();
        }
        private async void OnBackIconTapped(object sender, System.EventArgs e)
        {
            // Returns to whichever page pushed this one.
            await Navigation.PopAsync();
        }
    }
}
