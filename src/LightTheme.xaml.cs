/*
 * A resource dictionary filled from its XAML when constructed.
 */
using Xamarin.Forms;

namespace Housing
{
	public partial class LightTheme : ResourceDictionary
	{
		
		public LightTheme ()
		{
			// Loads the resources declared in the paired XAML.
			InitializeComponent ();
		}
	}
}
