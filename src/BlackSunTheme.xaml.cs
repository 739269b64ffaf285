/*
 * Resource dictionary whose entries come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing {
    public partial class BlackSunTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public BlackSunTheme() {
            // Populates entries from XAML.
            this.InitializeComponent();
        }
    }
}
