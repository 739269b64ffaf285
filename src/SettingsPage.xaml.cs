/*
 * Settings page code-behind that loads its XAML layout, binds a new settings view model and opens
 * or closes the app's side menu.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            // Each page instance gets its own fresh view model, set after InitializeComponent has
            // built the XAML layout.
            BindingContext = new SettingViewModel();
        }

        /// <summary>
        /// Expects Application.Current.MainPage to be a MasterDetailPage; flipping IsPresented
        /// opens a closed menu or closes an open one.
        /// </summary>
        private void OnMenuIconTapped(object sender, EventArgs e)
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = !(Application.Current.MainPage as MasterDetailPage).IsPresented;
        }
    }
}
