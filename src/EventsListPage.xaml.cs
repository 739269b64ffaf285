/*
 * Code-behind for an events page that binds to a new EventsViewModel and lets its menu icon open
 * or close the app's side menu.
 */
using System;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class EventsListPage : global::Xamarin.Forms.ContentPage
    {
        public EventsListPage()
        {
            InitializeComponent();
            BindingContext = new EventsViewModel();
        }

        /// <summary>
        /// Requires the application's main page to be a MasterDetailPage, or the cast yields null.
        /// Each tap flips IsPresented, showing a hidden menu or hiding a shown one.
        /// </summary>
        void OnMenuIconTapped(object sender, EventArgs e)
        {
            (Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.MasterDetailPage).IsPresented =
                !(Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.MasterDetailPage).IsPresented;
        }
    }
}
