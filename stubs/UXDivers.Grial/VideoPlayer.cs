// Stand-in for the Grial UI kit's VideoPlayer: a view that holds the address of the video it plays.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer), null);

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
    }
}
