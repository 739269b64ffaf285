/*
 * Shows a message in a popup page and closes it when the close handler runs, by popping the
 * Rg.Plugins.Popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;


namespace Housing
{
    public partial class NotificationPopup
    {
        /// <summary>
        /// The empty-string default makes Message read as empty rather than null until it is set.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty MessageProperty = Xamarin.Forms.BindableProperty.Create(nameof(Message), typeof(string), typeof(NotificationPopup), string.Empty);
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public NotificationPopup()
        {
            InitializeComponent();
        }

        void OnClose(object sender, EventArgs e)
        {
            // Pops the topmost popup with animation.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
