using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlFilePath("Controls\\Popups\\Resources\\DialogsResources.xaml")]
	public partial class DialogsResources : Xamarin.Forms.ResourceDictionary
	{
		public DialogsResources ()
		{
			// Loads the entries defined in markup; skipping it leaves the dictionary empty.
			InitializeComponent ();
		}
	}
}
