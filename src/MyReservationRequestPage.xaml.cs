/*
 * Shows the given housing registration read-only through a reservation view model, and pops back
 * to the previous page when the back icon is tapped.
 */
using System;
using Xamarin.Forms;

namespace Housing
{
    public partial class MyReservationRequestPage : ContentPage
    {
        public MyReservationRequestPage(HousingRegistration request)
        {
            InitializeComponent();
            BindingContext = new NewReservationRequestViewModel(this.Navigation, request, isOnlyViewable: true);
        }

        async void OnBackIconTapped(Object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }
    }
}
