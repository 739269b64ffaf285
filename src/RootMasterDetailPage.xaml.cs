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
        }

        void LaunchPageInDetail(Page page)
        {
            Detail = page;
            // Close the popover menu after each choice so the chosen page is visible.
            IsPresented = false;
        }
    }
}
