/*
 * Home page with a bindable StartingPageController type, defaulting to
 * AccommodationDetailsController, and a fixed controller name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing.Views
{
	public partial class HomePage : HousingContentPage
	{
		public static BindableProperty StartingPageControllerProperty =
			BindableProperty.Create(
				nameof(StartingPageControllerProperty),
				typeof(Type),
				typeof(HomePage),
				typeof(AccommodationDetailsController));

		public Type StartingPageController
		{
			// Values go through the bindable property, so bindings or styles can set them.
			get { return (Type)GetValue(StartingPageControllerProperty); }
			set { SetValue(StartingPageControllerProperty, value); }
		}

		public override string ControllerName
		{
			get
			{
				// Constant, independent of instance state.
				return "HomePage";
			}
		}

		public HomePage()
		{
			InitializeComponent();
		}
	}
}
