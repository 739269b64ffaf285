/*
 * Popup page that shows caller-supplied title and body text in two labels and closes by popping
 * the top page off the popup plugin's navigation stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Housing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialogNoTitleInverse : PopupPage
    {
        public SimpleDialogNoTitleInverse()
        {
            InitializeComponent();
        }


        public SimpleDialogNoTitleInverse(string title, string body)
        {
            // The labels are only created by InitializeComponent, so the text is assigned after
            // it.
            InitializeComponent();
            TitleLbL.Text = title;
            BodyLbL.Text = body;
        }

        private void OnClose(object sender, System.EventArgs e)
        {
            // Removes whichever popup is currently on top.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
