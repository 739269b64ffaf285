/*
 * Intercepts the hardware back button with a Yes/No exit prompt shown on the main thread;
 * confirming sets a flag so the next press goes through, and invokes the static BackPressed
 * callback.
 */
using System;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Invoked only after the user answers Yes to the exit prompt.
        /// </summary>
        public static Action BackPressed;
        private bool AcceptBack = false;

        public LoginPage()
        {
            InitializeComponent();

            BindingContext = new LoginViewModel(Navigation);
        }

        protected override bool OnBackButtonPressed()
        {
            if (AcceptBack)
                return false;

            Device.BeginInvokeOnMainThread(async () =>
            {
                PromptForExit();
            });
            // Returning true consumes the press, so the page stays put while the prompt is open.
            return true;
        }

		    private async void PromptForExit()
		    {
                if (await DisplayAlert("Housing", "Are you sure you want to exit?", "Yes", "No"))
                {
                    // Later back presses return false at the check above and get default handling.
                    AcceptBack = true;
                    BackPressed();
                }
            
		    }


        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync(); 
        }
    }
}
