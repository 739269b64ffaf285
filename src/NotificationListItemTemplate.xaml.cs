/*
 * Code-behind for a content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationListItemTemplate : ContentView
	{
		public NotificationListItemTemplate ()
		{
			// Builds the controls declared in the view's XAML.
			InitializeComponent ();
		}
	}
}
