using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	/// <summary>
	/// This is the resources for RTL theme of app
	/// </summary>
	public partial class RTLTheme : ResourceDictionary
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Housing.RTLTheme"/> class.
		/// </summary>
		public RTLTheme()
		{
			// Loads the same keys as LTRTheme with mirrored values, so either theme can replace
			// the other.
			InitializeComponent();
		}
	}
}
