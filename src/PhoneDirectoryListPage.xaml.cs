/*
 * Shows a list page bound to a new view model, and leaves by popping itself off the navigation
 * stack when the back icon is tapped.
 */
using System;
using Xamarin.Forms;

namespace Housing
{
    public partial class PhoneDirectoryListPage : ContentPage
    {
        public PhoneDirectoryListPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so state is not kept between visits.
            BindingContext = new PhoneDirectoryListViewModel();
        }

        async void OnBackIconTapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
