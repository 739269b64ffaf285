using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SpecifyOfferTypePage : ContentPage
	{
		public SpecifyOfferTypePage()
		{
			InitializeComponent();
			// The view model receives this page's Navigation so its commands can push the details
			// page onto the same stack.
			BindingContext = new SpecifyOfferTypeViewModel(Navigation);

		} // end constructor

		async void OnBackIconTapped(object sender, EventArgs e)
		{
			// The navigation bar is hidden, so this tap is the page's only on-screen way back.
			await Navigation.PopAsync();
		} // end method OnBackIconTapped
	}  // end class SpecifyOfferTypePage
}  // end namespace HOUSING
