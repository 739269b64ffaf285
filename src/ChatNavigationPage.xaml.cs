/*
 * Navigation page shown modally: its close handler dismisses the modal, then detaches the root
 * page's binding context.
 */
using Xamarin.Forms.Xaml;

using UXDivers.Grial;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatNavigationPage : Xamarin.Forms.NavigationPage
    {

        public ChatNavigationPage()
        {
        }

        public ChatNavigationPage(Xamarin.Forms.Page root) : base(root)
        {
            this.InitializeComponent();
        }

        private async void OnClose(object sender, System.EventArgs e)
        {
            // Awaited, so the binding context is cleared only after the pop finishes.
            await this.Navigation.PopModalAsync();
            if (this.RootPage?.BindingContext != null)
            {
                // Leaves the root page without a view model.
                this.RootPage.BindingContext = null;
            }
        }
    }
}
