/*
 * Supplies fixed data for the highlights walkthrough. It gives the background video's file name
 * and three Highlight items, each with an icon character, a title, a description and an accent
 * color, all built once in the constructor. The base is built without culture listening, so these
 * English texts stay the same when the app's language changes.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// The video highlights walkthrough: a background video and the highlights shown over it.
    /// </summary>
    public class VideoCarouselHighlightsViewModel : ObservableObject
    {
        public VideoCarouselHighlightsViewModel() : base(false)
        {
            Highlights = new List<Highlight>
            {
                new Highlight { Icon = "\ue8b3", Title = "Service requests", Description = "Ask for plumbing, carpentry or electricity work in your unit.", Color = Color.FromHex("#3F51B5") },
                new Highlight { Icon = "\ue8b4", Title = "Housing requests", Description = "Reserve a temporary rest unit for the days you need.", Color = Color.FromHex("#009688") },
                new Highlight { Icon = "\ue8b5", Title = "Phone directory", Description = "Find a colleague's extension or mobile.", Color = Color.FromHex("#FF5722") },
            };
        }

        /// <summary>
        /// Expression-bodied, so every read returns the same file name and no change is ever
        /// raised.
        /// </summary>
        public string BackgroundVideo => "highlights.mp4";

        public List<Highlight> Highlights { get; }
    }

    public class Highlight
    {
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Color Color { get; set; }
    }
}
