/*
 * Main menu page whose bindings come from a view model built in its constructor.
 */
using System;

using Xamarin.Forms;

namespace Housing
{
    public partial class MainMenuPage : ContentPage
    {
        public MainMenuPage(Action<Page> openPageAsRoot)
        {
            InitializeComponent();
            // The view model receives this page's navigation stack and the caller's openPageAsRoot
            // callback.
            BindingContext = new MainMenuViewModel(this.Navigation, openPageAsRoot);
        }
    }
}
