/*
 * Displays one service request, binding the page to a view model built from this page's
 * navigation, the given request and a true flag.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class MyServiceRequestPage : ContentPage
    {
        public MyServiceRequestPage(HousingService request)
        {
            InitializeComponent();
            BindingContext = new NewServiceRequestViewModel(Navigation, request, true);
        }

        async void OnBackIconTapped(Object sender, EventArgs e)
        {
            // Pops this page off the navigation stack, returning to the page beneath it.
            await Navigation.PopAsync();
        }
    }
}
