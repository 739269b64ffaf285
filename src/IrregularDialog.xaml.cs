/*
 * Code-behind for a popup dialog whose close handler pops the topmost popup with animation.
 */
using System;

using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IrregularDialog
	{
		public IrregularDialog ()
		{
			InitializeComponent ();
		}

        private void OnClose(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the closing animation ends.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
