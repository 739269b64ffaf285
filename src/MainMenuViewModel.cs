/*
 * Builds the side menu's two entry lists from localized strings and rebuilds them when the culture
 * changes, so the names follow the language. Picking an entry opens a page by its position in
 * MainMenuEntries and then clears the selection, so the same entry can be picked again. Pages are
 * opened through a static action handed in by the constructor.
 */
using System;
using System.Collections.Generic;
using Housing.Resx;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// Backs the side menu: each entry opens its root page as the detail page; Log out signs the
    /// employee out and shows the login page again.
    /// </summary>
    public class MainMenuViewModel : ObservableObject
    {
        /// <summary>
        /// Static, so OpenPageAsRoot uses the action from the most recently constructed instance;
        /// an instance must be constructed before OpenPageAsRoot is called.
        /// </summary>
        static Action<Page> _openPageAsRoot;
        readonly INavigation _navigation;
        NavigationItemData _mainMenuSelectedItem;
        List<NavigationItemData> _mainMenuEntries;
        List<NavigationItemData> _extendedMainMenuEntries;

        public MainMenuViewModel(INavigation navigation, Action<Page> openPageAsRoot) : base(true)
        {
            _navigation = navigation;
            _openPageAsRoot = openPageAsRoot;
            LoadData();
        }

        public List<NavigationItemData> MainMenuEntries
        {
            get { return _mainMenuEntries; }
            set { SetProperty(ref _mainMenuEntries, value); }
        }

        public List<NavigationItemData> ExtendedMainMenuEntries
        {
            get { return _extendedMainMenuEntries; }
            set { SetProperty(ref _extendedMainMenuEntries, value); }
        }

        public NavigationItemData MainMenuSelectedItem
        {
            get { return _mainMenuSelectedItem; }
            set
            {
                // SetProperty returns true only when the value changed; the null check keeps the
                // reset below from opening anything.
                if (SetProperty(ref _mainMenuSelectedItem, value) && value != null)
                {
                    OpenEntry(value);
                    // Clearing runs this setter again with null, which returns without opening a
                    // page.
                    MainMenuSelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Opens the page as the root page's detail through the action RootMasterDetailPage gave.
        /// </summary>
        public static void OpenPageAsRoot(Page page)
        {
            _openPageAsRoot(page);
        }

        protected override void OnCultureChanged(System.Globalization.CultureInfo culture)
        {
            LoadData();
        }

        void LoadData()
        {
            MainMenuEntries = new List<NavigationItemData>
            {
                new NavigationItemData { Name = AppResources.StringHome, Icon = "homeIcon.png" },
                new NavigationItemData { Name = AppResources.StringProfile, Icon = "profileIcon.png" },
                new NavigationItemData { Name = AppResources.StringCommunityWall, Icon = "comunityIcon.png" },
                new NavigationItemData { Name = AppResources.StringSettings, Icon = "settingsIcon.png" },
                new NavigationItemData { Name = AppResources.StringAboutUs, Icon = "aboutIcon.png" },
            };
            ExtendedMainMenuEntries = new List<NavigationItemData>
            {
                new NavigationItemData { Name = AppResources.StringLogOut, Icon = "logoutIcon.png" },
            };
        }

        /// <summary>
        /// async void: the selection setter doesn't wait for it, so the code after each await runs
        /// later.
        /// </summary>
        async void OpenEntry(NavigationItemData entry)
        {
            // The position in MainMenuEntries picks the page. Log out lives in
            // ExtendedMainMenuEntries, so IndexOf gives -1 and reaches default.
            switch (MainMenuEntries.IndexOf(entry))
            {
                case 0: OpenPageAsRoot(new NavigationPage(new HomeTabPage())); break;
                case 1: OpenPageAsRoot(new NavigationPage(new ProfilePage())); break;
                case 2: OpenPageAsRoot(new NavigationPage(new EventsListPage())); break;
                case 3: OpenPageAsRoot(new NavigationPage(new SettingsPage())); break;
                case 4: OpenPageAsRoot(new NavigationPage(new AboutPage())); break;
                default:
                    var loginPage = new LoginPage();
                    // Signs out through a fresh login page's view model, then resets the detail to
                    // Home before pushing the login page modally, so Home is what lies under the
                    // login.
                    await ((LoginViewModel)loginPage.BindingContext).SignOutAsync();
                    App.IsLogged = false;
                    OpenPageAsRoot(new NavigationPage(new HomeTabPage()));
                    await _navigation.PushModalAsync(new NavigationPage(loginPage));
                    break;
            }
        }
    }
}
