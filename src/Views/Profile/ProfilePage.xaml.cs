/*
 * Shows the profile screen with a view model built on the page's navigation, and intercepts the
 * back button: presses are consumed and a Yes/No exit prompt is shown until the user confirms,
 * after which the static BackPressed callback runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class ProfilePage : ContentPage
    {

        public static System.Action BackPressed;

        private bool AcceptBack = false;

        public ProfilePage()
        {
            InitializeComponent();
            BindingContext = new ProfileViewModel(Navigation);
        }

        void OnMenuIconTapped(object sender, EventArgs e)
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = !(Application.Current.MainPage as MasterDetailPage).IsPresented;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the platform perform its default back action.
            if (AcceptBack)
                return false;
            else
                Device.BeginInvokeOnMainThread(async () =>
                {
                    PromptForExit();
                });

            return true;
        }

        private async void PromptForExit()
        {
            var result = await DisplayAlert("Housing", "Are you sure you want to exit?", "Yes", "No");

            if (result)
            {
                // Set before the callback so the next back press passes through instead of
                // prompting again.
                AcceptBack = true;
                BackPressed();
            }
        }


    }
}
