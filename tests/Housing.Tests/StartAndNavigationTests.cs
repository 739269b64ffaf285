/*
 * Checks the app shell. On start, the login page is modal over the home tabs inside the
 * master-detail root. Menu entries replace the detail page, and back on a root page asks before
 * quitting. The file also opens each remaining page and popup once to check that back dismisses
 * it, and tests how the list converter splits items into groups.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace Housing.Tests
{
    public class StartAndNavigationTests
    {
        [Fact]
        public void StartShowsTheLoginPageOverTheHomeTabs()
        {
            var phone = TestApp.Start();

            var root = Assert.IsType<RootMasterDetailPage>(phone.App.MainPage);
            Assert.IsType<HomeTabPage>(((NavigationPage)root.Detail).CurrentPage);
            Assert.IsType<LoginPage>(((NavigationPage)root.Navigation.ModalStack[0]).CurrentPage);
            Assert.False(App.IsLogged);
            Assert.Contains("[Log in]", phone.Run("show"));
        }

        [Fact]
        public void MenuEntriesOpenTheirPagesAsTheDetailPage()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var root = (MasterDetailPage)phone.App.MainPage;

            Assert.Contains("Log out", phone.Run("menu"));
            phone.Run("menu");
            foreach (var (entry, page) in new[] { ("Profile", typeof(ProfilePage)), ("Community wall", typeof(EventsListPage)),
                ("Settings", typeof(SettingsPage)), ("About us", typeof(AboutPage)), ("Home", typeof(HomeTabPage)) })
            {
                phone.Run("menu");
                phone.Run("tap " + entry);
                Assert.IsType(page, ((NavigationPage)root.Detail).CurrentPage);
                // Picking an entry must also close the menu.
                Assert.False(root.IsPresented);
            }
        }

        [Fact]
        public void BackOnARootPageAsksBeforeQuitting()
        {
            var phone = TestApp.Start();

            // The answer is queued before back, because the exit prompt reads it.
            TestApp.Answer("No");
            Assert.Contains("Are you sure you want to exit?", phone.Run("back"));
            Assert.False(phone.Quit);

            TestApp.Answer("Yes");
            phone.Run("back");
            Assert.True(phone.Quit);
        }

        [Fact]
        public void EveryOtherPageAndDialogOpensAndCloses()
        {
            var phone = TestApp.Start();
            var navigation = phone.App.MainPage.Navigation;
            Func<Page>[] pages =
            {
                () => new WelcomeStarterPage(), () => new TabbedLoginPage(), () => new VideoCarouselHighlightsPage(),
                () => new ChatNavigationPage(new ComingSoonPage()), () => new ComingSoonPage(), () => new Views.HomePage(),
            };
            foreach (var create in pages)
            {
                // Depth is counted with the login page already on the stack, so each page must add
                // exactly one level and back must remove it.
                var depth = navigation.ModalStack.Count;
                phone.Run(() => navigation.PushModalAsync(create()));
                Assert.Equal(depth + 1, navigation.ModalStack.Count);
                phone.Run("back");
                Assert.Equal(depth, navigation.ModalStack.Count);
            }

            Func<PopupPage>[] dialogs =
            {
                () => new SimpleDialog(), () => new SimpleDialogNoTitle(), () => new SimpleDialogNoTitleInverse("Housing", "Hello"),
                () => new IrregularDialog(), () => new NotificationPopup(), () => new CustomActionSheet(),
            };
            foreach (var create in dialogs)
            {
                var shown = phone.Run(() => PopupNavigation.Instance.PushAsync(create()));
                // The rendered text is passed as the assert message, so a failure shows what was
                // on screen.
                Assert.True(PopupNavigation.Instance.PopupStack.Count == 1, shown);
                phone.Run("back");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void ListToGroupsTrimsTheLastGroupToWhatIsLeft()
        {
            // The group size is passed as the string "3". Five items give one full group of three
            // and a last group of the remaining two.
            var groups = (Collection<object>)new ListToGroupsConverter().Convert(new[] { 1, 2, 3, 4, 5 }, null, "3", null);
            // Each group's items are read by reflection from a public Items property, cast to an
            // object array.
            var items = groups.Select(g => (object[])g.GetType().GetProperty("Items").GetValue(g)).ToList();
            Assert.Equal(new object[] { 1, 2, 3 }, items[0]);
            Assert.Equal(new object[] { 4, 5 }, items[1]);
        }
    }
}
