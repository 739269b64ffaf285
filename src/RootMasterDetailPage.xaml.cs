/*
 * Sets up the root page with a menu master and a home detail, and shows a modal login when the
 * user isn't logged in.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootMasterDetailPage : MasterDetailPage
    {
        public RootMasterDetailPage()
        {
            InitializeComponent();

            Master = new MainMenuPage(LaunchPageInDetail);
            Detail = new NavigationPage(new HomeTabPage());
            if (!App.IsLogged)
                Navigation.PushModalAsync(new NavigationPage(new LoginPage()));
        }

        /// <summary>
        /// Given to the menu page; replaces the detail and closes the menu pane.
        /// </summary>
        void LaunchPageInDetail(Page page)
        {
            Detail = page;
            IsPresented = false;
        }
    }
}
