using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	/// <summary>
	/// This is the resources for LTR theme of app
	/// </summary>
	public partial class LTRTheme : ResourceDictionary
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Housing.LTRTheme"/> class.
		/// </summary>
		public LTRTheme()
		{
			// Loads LTRTheme.xaml; without this call the dictionary stays empty and no key
			// resolves.
			InitializeComponent();
		}
	}
}
