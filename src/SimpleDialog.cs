/*
 * A popup page, built from compiled XAML, that removes the topmost popup from the popup stack when
 * its close handler runs.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialog : PopupPage
    {
        public SimpleDialog()
        {
            InitializeComponent();
        }

        void OnClose(object sender, EventArgs e)
        {
            // Pops whichever popup is on top of the stack, which is this page when shown last.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
