/*
 * Supplies the home screen with a fixed menu of four items, each pairing an icon file name with a
 * label read from the localized resources. The list is built in the constructor and rebuilt
 * whenever the culture changes, so the labels follow the current language. Constructing the view
 * model also clears the new-notification flag in user settings.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Housing.Resx;
using System.Globalization;

namespace Housing
{
    public class HomeViewModel : ObservableObject
    {
        private bool _isBusy;
        private List<HomeItem> _items;

        #region Commands
        public ICommand OnGetMyNotificationsCommand { get; set; }
        #endregion

        #region Navigation
        private INavigation _navigation { get; set; }
        #endregion

        public HomeViewModel() : base(true)
        {
            UserSettings.IsNewNotification = false;
            
            LoadData();
        }

        #region Properties
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }
        
        public List<HomeItem> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        /// <summary>
        /// A whole new list is assigned instead of changing existing items, because HomeItem raises
        /// no change notifications of its own.
        /// </summary>
        protected override void OnCultureChanged(CultureInfo culture)
        {
            this.LoadData();
        }
        #endregion

        private void LoadData()
        {
            Items = new List<HomeItem>
            {
                new HomeItem(){Icon = "serviceIcon.png", Name = AppResources.StringServiceRequest},
                new HomeItem(){Icon = "findIcon.png", Name = AppResources.StringReservationRequest},
                new HomeItem(){Icon = "comunityIcon.png", Name = AppResources.StringCommunityWall},
                new HomeItem(){Icon = "phoneDirIcon.png", Name = AppResources.StringPhoneDirectory}
            };
        }
    }

    /// <summary>
    /// Holds an icon file name and a display label for one menu entry.
    /// </summary>
    public class HomeItem
    {
        public string Icon { get; set; }
        public string Name { get; set; }
    }
}
