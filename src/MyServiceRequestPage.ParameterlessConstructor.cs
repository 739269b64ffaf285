/*
 * Creates the page without arguments and loads its compiled XAML layout.
 */
namespace Housing
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyServiceRequestPage : ContentPage
    {
        public MyServiceRequestPage()
        {
            // Elements named in the XAML stay null until this call returns.
            InitializeComponent();
        }

    }
}
