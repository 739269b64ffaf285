/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace Housing {
	public partial class ReservationRequestItemTemplate : ContentView {
		public ReservationRequestItemTemplate () {
			// Builds the XAML-declared layout; named elements stay unset until it runs.
			InitializeComponent ();
		}
	}
}
