/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	 [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuItemTemplate : ContentView
    {
		 public MainMenuItemTemplate ()
		 {
			 // Builds the XAML-declared child elements.
			 InitializeComponent();
		 }
    }
}
