/*
 * Shows a page whose bindings use a view model built with this page's Navigation; tapping the back
 * icon returns to the previous page.
 */
using Xamarin.Forms;


namespace Housing
{
    public partial class NewServiceRequestPage : ContentPage
    {
        public NewServiceRequestPage()
        {
            InitializeComponent();
            this.BindingContext = new NewServiceRequestViewModel(Navigation);
        }

        private async void OnBackIconTapped(object sender, System.EventArgs e)
        {
            // Removes this page from the navigation stack.
            await Navigation.PopAsync();
        }
    }
}
