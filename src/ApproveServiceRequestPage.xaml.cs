/*
 * Code-behind that binds the given request to a NewServiceRequestViewModel and pops back on tap.
 */
using System;
using Xamarin.Forms;

namespace Housing
{
    public partial class ApproveServiceRequestPage : ContentPage
    {
        public ApproveServiceRequestPage(HousingService request)
        {
            
            InitializeComponent();
            // The view model receives this page's navigation along with the request.
            this.BindingContext = new NewServiceRequestViewModel(this.Navigation, request);
        }

        private async void OnBackIconTapped(object sender, EventArgs e)
        {
            // Returns to whichever page pushed this one.
            await Navigation.PopAsync();
        }
    }
}
