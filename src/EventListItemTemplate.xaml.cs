/*
 * Builds a Xamarin.Forms content view whose constructor loads its XAML-defined layout.
 */
namespace Housing
{
    public partial class EventListItemTemplate : global::Xamarin.Forms.ContentView
    {
        public EventListItemTemplate()
        {
            InitializeComponent();
        }
    }
}
