/*
 * Plain data holder for one dashboard card: title, section, author, avatar, and a background given
 * as an image or a color.
 */
namespace Housing
{
    public class DashboardCardItemData
    {
        public string Title { get; set; }
        public string Section { get; set; }
        public string Author { get; set; }
        public string Avatar { get; set; }
        public string BackgroundImage { get; set; }
        public string BackgroundColor { get; set; }
        public DashboardCardItemData()
        {
        }
    }
}
