/*
 * Builds two list item templates for the home tab page; each expression-bodied getter creates a
 * new DataTemplate on every access.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class HomeTabPage : ContentPage
    {
        /// <summary>
        /// Wraps the notification item in a ViewCell, with 10 units of horizontal margin and none
        /// vertically.
        /// </summary>
        private DataTemplate NotificationItemTemplate =>
            new DataTemplate(() => new ViewCell
            {
                View = new NotificationListItemTemplate
                {
                    Margin = new Thickness(10d, 0d)
                }
            });

        /// <summary>
        /// Unlike the notification template, the item view is returned directly, without a ViewCell
        /// or a margin.
        /// </summary>
        private DataTemplate HomeItemTemplate =>
            new DataTemplate(() => new HomeItemTemplate());
    }
}
