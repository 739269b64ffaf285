/*
 * Shows an offer through a view model that shares this page's navigation, and pops the page when
 * the back icon is tapped.
 */
using Housing.Models;
using System;
using Xamarin.Forms;

namespace Housing
{
    public partial class OfferDetailsPage : ContentPage
    {
        public OfferDetailsPage(Offer offer)
        {
            InitializeComponent();
            BindingContext = new SpecifyOfferTypeViewModel(Navigation, offer);
        }

        async void OnBackIconTapped(object sender, EventArgs e) => await Navigation.PopAsync();
    }
}
