/*
 * Handles taps on a home menu item: it reads the tapped element's HomeItem binding context and
 * pushes the page matching its Name onto this view's navigation stack.
 */
using System;
using Housing.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeItemTemplate : ContentView
    {
        public HomeItemTemplate()
        {
            InitializeComponent();
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Name is compared with localized resource strings, so matching follows the current UI
            // culture's text rather than a fixed key.
            if ((((VisualElement)sender).BindingContext as HomeItem).Name == AppResources.StringServiceRequest)
            {
                await this.Navigation.PushAsync(new ServiceRequestsPage());
            }
            else if ((((VisualElement)sender).BindingContext as HomeItem).Name == AppResources.StringReservationRequest)
            {
                await this.Navigation.PushAsync(new ReservationRequestsPage());
            }
            else if ((((VisualElement)sender).BindingContext as HomeItem).Name == AppResources.StringPhoneDirectory)
            {
                await this.Navigation.PushAsync(new PhoneDirectoryListPage());
            }
            else
            {
                // Any Name not matched above falls through to ComingSoonPage.
                await this.Navigation.PushAsync(new ComingSoonPage());
            }
        }
    }
}
