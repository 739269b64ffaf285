using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    /// <summary>
    /// The style of the full-screen background video on the highlights page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoPlayerResources : ResourceDictionary
    {
        public VideoPlayerResources()
        {
            InitializeComponent();
        }
    }
}
