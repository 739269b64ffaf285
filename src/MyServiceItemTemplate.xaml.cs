/*
 * Defines a reusable Xamarin.Forms view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms; 
using Xamarin.Forms.Xaml; 

namespace Housing
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MyServiceItemTemplate : ContentView
	{
		public MyServiceItemTemplate ()
		{
			// Builds the XAML-declared children; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
