/*
 * Shows service requests and opens a detail page for a tapped request. The view model gets this
 * page's navigation, waiting requests are reloaded each time the page appears, and each list's
 * tapped item leads to its own page: approval for waiting requests, detail for the user's own
 * requests.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class ServiceRequestsPage : ContentPage
    {
        ServiceRequestViewModel vm;
        public ServiceRequestsPage()
        {
            InitializeComponent();
            this.BindingContext = vm = new ServiceRequestViewModel(this.Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so the list is also refreshed after returning from a
            // pushed page.
            vm.GetWaitingRequestCommand.Execute(null);

        }

        private async void OnBackIconTapped(object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }

        private async void WaitingRequestListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is read from the list's SelectedItem.
            var item = (HousingService)((ListView)sender).SelectedItem;

            await Navigation.PushAsync(new ApproveServiceRequestPage(item));
        }
        private async void MyRequestListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = (HousingService)((ListView)sender).SelectedItem;
            await Navigation.PushAsync(new MyServiceRequestPage(item));
        }
    }
}
