/*
 * Displays a fixed web page, starting a busy indicator each time the page appears and stopping it
 * in OnNavigated once a navigation finishes.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrivacyPolicyPage : ContentPage
	{
		public PrivacyPolicyPage()
		{
			InitializeComponent();

			WebView.Source = "https://intranet.example/sites/policies/SitePages/Policies.aspx";
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			syncIndicator.IsRunning = true;
			syncIndicator.IsVisible = true;
		}

		/// <summary>
		/// The signature matches WebView's Navigated event, and the indicator is hidden whatever
		/// the navigation result.
		/// </summary>
		public void OnNavigated(object sender, WebNavigatedEventArgs e)
		{
			syncIndicator.IsRunning = false;
			syncIndicator.IsVisible = false;
		}
	}
}
