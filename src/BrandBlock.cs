/*
 * A reusable Xamarin.Forms view whose content is defined in XAML markup.
 */
using Xamarin.Forms;

namespace Housing
{
	public partial class BrandBlock : ContentView
	{
		public BrandBlock()
		{
			// Loads the XAML content, so no children exist before this call.
			InitializeComponent();
		}
	}
}
