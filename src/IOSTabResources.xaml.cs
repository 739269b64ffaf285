/*
 * Code-behind for a resource dictionary whose entries are defined in its XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using UXDivers.Grial;

namespace Housing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IOSTabResources : ResourceDictionary
	{
		public IOSTabResources()
		{
			// Fills the dictionary from the compiled XAML; without this call it stays empty.
			InitializeComponent();
		}
	}
}
