using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class TabbedLoginPage : ContentPage
    {
        public TabbedLoginPage()
        {
            InitializeComponent();
        }

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Closes this page only if it was pushed with PushModalAsync.
            await Navigation.PopModalAsync();
        }
    }
}
