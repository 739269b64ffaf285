/*
 * Builds the XAML-defined dialog and, on close, removes the topmost popup from the
 * Rg.Plugins.Popup stack.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialogNoTitle
    {
        public SimpleDialogNoTitle()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, EventArgs e)
        {
            // The true argument animates the removal; the handler returns without awaiting it.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
