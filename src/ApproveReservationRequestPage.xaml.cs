/*
 * Shows one housing registration through a view model that shares the page's navigation stack;
 * tapping the back icon pops the page.
 */
namespace Housing
{
    using System;
    using Xamarin.Forms;

    public partial class ApproveReservationRequestPage : ContentPage
    {
        public ApproveReservationRequestPage(HousingRegistration request)
        {
            this.InitializeComponent();

            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            this.BindingContext = new NewReservationRequestViewModel(this.Navigation, request);
        }

        private async void OnBackIconTapped(object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }
    }
}
