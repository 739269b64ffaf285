/*
 * Plain data holder for one dashboard tile, which can show a notification badge count, an icon, an
 * avatar and a background image or color.
 */
namespace Housing
{
    public class DashboardMultipleTileItemData
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string Avatar { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        /// <summary>
        /// Lets a tile switch its color background on or off apart from the color value itself.
        /// </summary>
        public bool ShowBackgroundColor { get; set; }
        public bool IsNotification { get; set; }
        public string Icon { get; set; }
        public int Badge { get; set; }

        public DashboardMultipleTileItemData()
        {
        }
    }
}
