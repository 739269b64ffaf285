/*
 * Shows reservation requests from a view model that receives this page's Navigation, and reloads
 * the waiting requests each time the page appears. Tapping a waiting request opens its approval
 * page, and tapping one of the user's own requests opens its own page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationRequestsPage : ContentPage
    {
        ReservationRequestViewModel vm;
        public ReservationRequestsPage()
        {
            InitializeComponent();
            // The one view model is both the binding context and kept in vm, so OnAppearing can
            // run its command.
            BindingContext = vm = new ReservationRequestViewModel(Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the list reloads after returning from a pushed page.
            vm.GetWaitingRequestCommand.Execute(null);
        }

        private async void OnBackIconTapped(System.Object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void WaitingRequestListView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // The tapped list's SelectedItem is cast to HousingRegistration, so its items must be
            // of that type.
            var request = (HousingRegistration)((ListView)sender).SelectedItem;
            await Navigation.PushAsync(new ApproveReservationRequestPage(request));
        }

        async void MyRequestListView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var request = (HousingRegistration)((ListView)sender).SelectedItem;
            await Navigation.PushAsync(new MyReservationRequestPage(request));
        }
    }
}
