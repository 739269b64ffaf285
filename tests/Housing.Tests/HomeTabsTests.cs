/*
 * Checks the signed-in home screen through the phone host. The tests cover the tiles and the side
 * menu, the notifications and community wall empty states, and the switches that swap the merged
 * theme dictionaries and the culture. They also cover the English fallback for unsupported
 * cultures, sending a contact message to the server, and the about page. Culture is global state,
 * so the direction test sets English again in a finally block and leaves other tests with English
 * texts.
 */
using System.Globalization;
using System.Linq;
using UXDivers.Grial;
using Xamarin.Forms;
using Xunit;

namespace Housing.Tests
{
    public class HomeTabsTests
    {
        [Fact]
        public void HomeTilesOpenTheirPages()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            phone.Run("tab 0");
            // Each pair is a tile's text and the page type it must open. After each tile, "back"
            // must return to the home tab page so the next tile is tapped from the same place.
            foreach (var (tile, page) in new[] { ("Service requests", typeof(ServiceRequestsPage)), ("Housing requests", typeof(ReservationRequestsPage)),
                ("Phone directory", typeof(PhoneDirectoryListPage)), ("Community wall", typeof(ComingSoonPage)) })
            {
                phone.Run("tap " + tile);
                Assert.IsType(page, TestApp.Top(phone));
                phone.Run("back");
                Assert.IsType<HomeTabPage>(TestApp.Top(phone));
            }
        }

        [Fact]
        public void NotificationsAndTheCommunityWallShowTheirEmptyState()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            // "tab 1" returns the rendered text of the notifications tab, which is checked for the
            // header and the empty state.
            var notifications = phone.Run("tab 1");
            Assert.Contains("Lanrono Housing", notifications);
            Assert.Contains("No notifications yet", notifications);

            phone.Run("menu");
            var wall = phone.Run("tap Community wall");
            // From the menu, Community wall opens the events list, while the home tile of the same
            // name opens the coming-soon page.
            Assert.IsType<EventsListPage>(TestApp.Top(phone));
            Assert.Contains("No results", wall);
        }

        [Fact]
        public void TheThemeSwitchesReplaceTheMergedThemeAtOnce()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            phone.Run("menu");
            phone.Run("tap Settings");
            Assert.IsType<SettingViewModel>(TestApp.Top(phone).BindingContext);
            Assert.False(UserSettings.AutomaticTheme);

            phone.Run("toggle Dark theme");
            // This is the live MergedDictionaries collection, so the assertions further down see
            // the changes made by later toggles.
            var themes = phone.App.Resources.MergedDictionaries;
            Assert.True(UserSettings.DarkTheme);
            Assert.False(UserSettings.AutomaticTheme);
            // Exactly one DarkTheme must be merged, with no duplicate added by the switch.
            Assert.Single(themes.OfType<DarkTheme>());

            phone.Run("toggle Dark theme");
            Assert.False(UserSettings.AutomaticTheme);
            Assert.Empty(themes.OfType<DarkTheme>());

            phone.Run("toggle Automatic");
            Assert.True(UserSettings.AutomaticTheme);
            // Light is expected from 7:00 up to 18:59 local time. At 19:30, for example, the hour
            // is 19, so dark is expected.
            var light = System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour < 19;
            Assert.Equal(light, !themes.OfType<DarkTheme>().Any());
            // Running the theme choice a second time must leave the same theme in place.
            phone.Run(() => ((App)phone.App).SetThemeMode());
            Assert.Equal(light, !themes.OfType<DarkTheme>().Any());
        }

        [Fact]
        public void TheDirectionSwitchesChangeCultureThemeAndTexts()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            try
            {
                phone.Run("tab 3");
                phone.Run("toggle Right to left");
                // Right to left switches three things at once: the culture to "ar", the layout
                // direction, and the RTL theme in place of the LTR one.
                Assert.Equal("ar", CultureSettings.CultureService.CurrentCulture.Name);
                Assert.Equal(LayoutDirection.RightToLeft, CultureSettings.LayoutDirectionService.LayoutDirection);
                Assert.Single(phone.App.Resources.MergedDictionaries.OfType<RTLTheme>());
                Assert.Empty(phone.App.Resources.MergedDictionaries.OfType<LTRTheme>());
                Assert.Contains("الإعدادات", phone.Run("show"));

                // The view model is built directly on the main page's navigation. Its RtlIcon
                // names the direction the user would switch to: the LTR icon while Arabic is
                // active.
                var offer = new SpecifyOfferTypeViewModel(phone.App.MainPage.Navigation);
                Assert.Equal("LTR_icon.png", offer.RtlIcon);
                // The swap command flips back to English, and with it the icon, the theme and the
                // shown texts.
                phone.Run(() => offer.OnSwapDirectionCommand.Execute(null));
                Assert.Equal("en", CultureSettings.CultureService.CurrentCulture.Name);
                Assert.Equal("RTL_icon.png", offer.RtlIcon);
                Assert.Single(phone.App.Resources.MergedDictionaries.OfType<LTRTheme>());
                Assert.Contains("Settings", phone.Run("show"));

                phone.Run("menu");
                phone.Run("tap About us");
                phone.Run("tap Privacy policy");
                // The toolbar icon on the privacy policy page switches to Arabic again, and the
                // toolbar then shows the LTR icon.
                phone.Run("tap RTL_icon.png");
                Assert.Equal("ar", CultureSettings.CultureService.CurrentCulture.Name);
                Assert.Contains("[toolbar LTR_icon.png]", phone.Run("show"));
            }
            finally
            {
                // Sets English again even when an assertion fails, so the global culture does not
                // leak into other tests.
                phone.Run(() => CultureSettings.SetCulture("en"));
            }
        }

        [Fact]
        public void CulturesFallBackToEnglishAndMatchTheirParent()
        {
            TestApp.Start();
            // ar-EG is supported through its parent culture "ar", while "fr" is not supported.
            Assert.True(CultureSettings.IsCultureSupported(new CultureInfo("ar-EG")));
            Assert.False(CultureSettings.IsCultureSupported(new CultureInfo("fr")));
            CultureSettings.CultureService.SimulateCultureChange(new CultureInfo("fr"));
            // Starting the app under the unsupported French culture must fall back to English.
            TestApp.Start();
            Assert.Equal("en", CultureSettings.CultureService.CurrentCulture.Name);
        }

        [Fact]
        public void ContactUsSendsTheMessageAndCallsTheOfficer()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            phone.Run("tab 4");

            // Sending with an empty message raises an alert, which "back" dismisses.
            Assert.Contains("Please enter your message!", phone.Run("tap Send"));
            phone.Run("back");
            phone.Run("type Title Water heater");
            phone.Run("type Message The heater in unit 12 is broken");
            phone.Run("offline");
            Assert.Contains("No internet connection!", phone.Run("tap Send"));
            phone.Run("back");
            phone.Run("online");
            Assert.Contains("We received your message", phone.Run("tap Send"));
            // The message body must reach the server's api/messages store.
            Assert.Contains("The heater in unit 12 is broken", TestApp.Get("api/messages"));
            phone.Run("back");

            // The phone host reports the number handed to the dialer, and the output must show
            // 19555.
            Assert.Contains("calling 19555", phone.Run("tap Call the housing officer"));
        }

        [Fact]
        public void AboutShowsTheVersionAndOpensThePrivacyPolicy()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            phone.Run("menu");
            var about = phone.Run("tap About us");
            Assert.Contains(typeof(App).Assembly.GetName().Version.ToString(3), about);
            Assert.Contains("Lanrono Steel", about);

            phone.Run("tap Privacy policy");
            var policy = Assert.IsType<PrivacyPolicyPage>(TestApp.Top(phone));
            // The privacy policy page's sync indicator must be stopped once the page is shown.
            Assert.False(((ActivityIndicator)policy.FindByName("syncIndicator")).IsRunning);
        }
    }
}
