/*
 * Code-behind page that binds a view model holding its navigation and pops itself when the back
 * icon is tapped.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewReservationRequestPage : ContentPage
    {
        public NewReservationRequestPage()
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings pick up this view model, which
            // gets Navigation to move between pages itself.
            BindingContext = new NewReservationRequestViewModel(Navigation);
        }
        private async void OnBackIconTapped(object sender, EventArgs e)
        {
            // Removes this page from the navigation stack, returning to the page beneath it.
            await Navigation.PopAsync();
        }
    }
}
