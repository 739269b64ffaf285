/*
 * Code-behind for a build-time compiled XAML resource dictionary, loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SegmentedTabResources : ResourceDictionary
	{
		public SegmentedTabResources()
		{
			InitializeComponent();
		}
	}
}
