using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// The signed-in employee's details for the profile page and the profile tab.
    /// </summary>
    public class ProfileViewModel : ObservableObject
    {
        readonly INavigation _navigation;

        public ProfileViewModel(INavigation navigation) : base(false)
        {
            _navigation = navigation;
            Employee = App.Employee;
            Site = UserSettings.Site;
            ManagerMail = UserSettings.ManagerMail;
            // The photo that sign-in loaded is the one the menu shows.
            var menu = (Application.Current?.MainPage as MasterDetailPage)?.Master;
            Image = (menu?.FindByName("profilePic") as Image)?.Source;
        }

        public User Employee { get; }
        public string Site { get; }
        public string ManagerMail { get; }
        public ImageSource Image { get; }
    }
}
