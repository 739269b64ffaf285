/*
 * Displays an about page whose back button first asks the user to confirm exiting, swallowing the
 * press until they answer Yes; the menu icon toggles the master-detail flyout.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public static Action BackPressed;
        /// <summary>
        /// Once set true, later back presses fall through to default handling.
        /// </summary>
        private bool AcceptBack = false;
        public AboutPage()
        {
            InitializeComponent();
            BindingContext = new AboutUsViewModel(Navigation);
        }
        void OnMenuIconTapped(object sender, EventArgs e)
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = !(Application.Current.MainPage as MasterDetailPage).IsPresented;
        }
        protected override bool OnBackButtonPressed()
        {
            if (AcceptBack)
            {
                return false;
            }

            // The override must return synchronously, so the dialog runs later on the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                PromptForExit();
            });

            // Returning true cancels the default back navigation while the prompt is pending.
            return true;
        }

        private async void PromptForExit()
        {
            if (await DisplayAlert("Housing", "Are you sure you want to exit?", "Yes", "No"))
            {
                AcceptBack = true;
                // Invokes whatever handler is currently assigned to the static field.
                BackPressed();
            }
        }
    }
}
