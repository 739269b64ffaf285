/*
 * Loads its compiled XAML layout and dismisses itself from the modal stack when closed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedLoginPage : ContentPage
    {
        public TabbedLoginPage()
        {
            InitializeComponent();
        }

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Pops whichever modal page is topmost.
            await Navigation.PopModalAsync();
        }
    }
}
