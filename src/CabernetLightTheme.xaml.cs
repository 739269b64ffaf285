/*
 * Theme resource dictionary that fills itself from its paired XAML when constructed.
 */
using Xamarin.Forms;
using Xamanimation;
using FormsTextAlignment = Xamarin.Forms.TextAlignment;
using Config = UXDivers.Grial.Config;

namespace Housing
{
	public partial class CabernetLightTheme : ResourceDictionary
	{
		public CabernetLightTheme()
		{
			// Loads the XAML-declared resources; without it the dictionary stays empty.
			InitializeComponent();
		}
	}
}
