/*
 * Code-behind for a XAML resource dictionary, whose constructor fills it from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace Housing
{
    public partial class SimpleTabResources : ResourceDictionary
    {
        public SimpleTabResources()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
