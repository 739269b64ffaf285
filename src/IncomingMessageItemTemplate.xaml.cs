/*
 * Code-behind for a Xamarin.Forms view whose layout comes from paired XAML.
 */
using Xamarin.Forms; 
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class IncomingMessageItemTemplate : global::Xamarin.Forms.ContentView
    {
        public IncomingMessageItemTemplate()
        {
            // Builds the XAML-defined controls; they are unset until this runs.
            InitializeComponent();
        }
    }
}
