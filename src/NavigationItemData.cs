/*
 * Plain data holder for one navigation entry, with its look, text, badge and item count.
 */
namespace Housing
{
    public class NavigationItemData
    {   
        public string Name { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        public string Icon { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Badge and ItemCount are separate numbers, so a badge can differ from the count of items.
        /// </summary>
        public int Badge { get; set; }
        public int ItemCount { get; set; }

        public NavigationItemData()
        {
        }
    }
}
