/*
 * A Xamarin.Forms home page with tabs that gives one shared binding context to five view models
 * and can open on a chosen tab. Each time it appears it swaps in a light or dark theme dictionary.
 * A tap on the menu icon shows or hides the side menu. A back press is held back until the user
 * confirms exit: confirming sets AcceptBack, then invokes the static BackPressed action.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using UXDivers.Grial;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeTabPage : ContentPage
    {
     
        /// <summary>
        /// Invoked only after the user confirms exit, so it must be assigned by then, because
        /// invoking a null delegate throws NullReferenceException.
        /// </summary>
        public static Action BackPressed;
        /// <summary>
        /// Nothing sets this back to false, so after one confirmation every later back press passes
        /// through.
        /// </summary>
        private bool AcceptBack;
        public HomeTabPage()
        {
            InitializeComponent();
            // The named controls exist only after InitializeComponent, so the item templates are
            // assigned after it.
            homeGrid.ItemTemplate = HomeItemTemplate;
            notificationsList.ItemTemplate = NotificationItemTemplate;
            // XAML bindings reach each view model through this anonymous object's property names,
            // and ProfileViewModel is given this page's Navigation.
            BindingContext = new
            {
                HomeViewModel = new HomeViewModel(),
                NotificationsViewModel = new NotificationsViewModel(),
                ProfileViewModel = new ProfileViewModel(Navigation),
                SettingViewModel = new SettingViewModel(),
                ContactUsViewModel = new ContactUsViewModel(),
            };

           
        }
        public HomeTabPage(int index)
        {
            InitializeComponent();
            homeGrid.ItemTemplate = HomeItemTemplate;
            notificationsList.ItemTemplate = NotificationItemTemplate;
            BindingContext = new
            {
                HomeViewModel = new HomeViewModel(),
                NotificationsViewModel = new NotificationsViewModel(),
                ProfileViewModel = new ProfileViewModel(Navigation),
                SettingViewModel = new SettingViewModel(),
                ContactUsViewModel = new ContactUsViewModel(),
            };
            // The index is not range-checked here and is applied after the tab control has been
            // built.
            tabControl.SelectedIndex = index;
  
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The theme is reapplied on every appearance, so a changed UserSettings value takes
            // effect when the page is shown again.
            SetThemeMode();
            eventTitle.Text = "Lanrono Housing";
            eventDescription.Text = "This our initial release of Lanrono Housing App";
        }
        public void SetThemeMode()
        {
            ICollection<ResourceDictionary> mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries != null)
            {
                ResourceDictionary dictionary = null;

                // If several theme dictionaries are merged, only the last one matched is removed.
                foreach (ResourceDictionary dic in mergedDictionaries)
                {
                    if (dic is LightTheme || dic is DarkTheme)
                    {
                        dictionary = dic;
                    }
                }
                if (dictionary != null)
                    mergedDictionaries.Remove(dictionary);
            }

            if (!UserSettings.AutomaticTheme)
            {
                if (UserSettings.DarkTheme == true)
                {
                    Application.Current.Resources.MergedDictionaries.Add(new DarkTheme());
                }
                else
                {
                    Application.Current.Resources.MergedDictionaries.Add(new MyAppTheme());
                }
            }
            else
            {
                // Local time picks the theme: 07:00 through 18:59 gives MyAppTheme, and 19:00
                // through 06:59 gives DarkTheme.
                if (DateTime.Now.Hour >= 7 && DateTime.Now.Hour < 19)
                {
                    Application.Current.Resources.MergedDictionaries.Add(new MyAppTheme());
                }
                else
                {
                    Application.Current.Resources.MergedDictionaries.Add(new DarkTheme());
                }
            }

        }
        private void OnMenuIconTapped(object sender, EventArgs e)
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = !(Application.Current.MainPage as MasterDetailPage).IsPresented;
        }

        protected override bool OnBackButtonPressed()
        {
            if (AcceptBack)
            {
                // Returning false lets the platform's normal back handling run.
                return false;
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    PromptForExit();
                    return;
                });
                // Returning true cancels this back press, and the exit prompt then runs
                // asynchronously on the main thread.
                return true;
            }
        }
        async void PromptForExit()
        {
            var answer = await DisplayAlert("Housing", "Are you sure you want to exit?", "Yes", "No");

            if (answer == true)
            {
                // This is set before BackPressed runs, so a back press it triggers is not
                // cancelled again.
                AcceptBack = true;
                BackPressed();
            }
        }
    }
}
