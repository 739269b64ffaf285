/*
 * A resource dictionary whose entries come from its paired XAML, loaded by InitializeComponent
 * when constructed.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public partial class HazeTheme : ResourceDictionary
    {
        public HazeTheme()
        {
            InitializeComponent();
        }
    }
}
