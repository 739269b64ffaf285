/*
 * A popup page loaded from compiled XAML that closes itself through the shared popup navigation
 * stack.
 */
using System;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomActionSheet : PopupPage
    {
        public CustomActionSheet()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Pops the topmost popup, which closes this page only while it is on top.
        /// </summary>
        void OnClose(object sender, EventArgs e) => PopupNavigation.Instance.PopAsync();
    }
}
