/*
 * Xamarin.Forms content view whose constructor builds its layout on creation.
 */
namespace Housing {
    
    
    public partial class DashboardCarouselHeaderItemTemplate : Xamarin.Forms.ContentView {
        public DashboardCarouselHeaderItemTemplate() {
            // Populates the view's child elements from its generated component definition.
            this.InitializeComponent();
        }
    }
}
