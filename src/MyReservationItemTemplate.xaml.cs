/*
 * Code-behind for a reusable XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyReservationItemTemplate : ContentView
	{
		public MyReservationItemTemplate ()
		{
			// Creates the child elements declared in the XAML.
			InitializeComponent ();
		}
	}
}
