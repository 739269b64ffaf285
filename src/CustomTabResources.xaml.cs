using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// Example of how to customize the style of the tabs in a tab control
    /// using a custom control template
    /// </summary>
	public partial class CustomTabResources : ResourceDictionary
	{
        public CustomTabResources()
        {
            // Loads the XAML templates and styles; without it this dictionary stays empty.
            InitializeComponent();
        }
    }
}
