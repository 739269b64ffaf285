/*
 * Page that creates its own view model as binding context and closes itself by popping the modal
 * stack.
 */
using UXDivers.Grial;
using Xamarin.Forms;

namespace Housing
{
    public partial class VideoCarouselHighlightsPage : ContentPage
    {
        public VideoCarouselHighlightsPage()
        {
            InitializeComponent();

            // Each page instance gets a fresh view model, so no state carries over between
            // openings.
            BindingContext = new VideoCarouselHighlightsViewModel();
        }

        async void OnCloseButtonClicked(object sender, System.EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
