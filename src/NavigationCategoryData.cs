/*
 * Plain data holder for a navigation category: a display name and an icon.
 */
namespace Housing
{
    public class NavigationCategoryData
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        
        public NavigationCategoryData()
        {
        }
    }
}
