/*
 * Backs the notifications screen with bindable state: a site picker, a title, a description, an
 * expiry date and a list of notification messages. Each setter goes through SetProperty from
 * ObservableObject, so bound views can follow the changes. Building the view model clears the
 * new-notification flag and loads defaults. A culture change runs the same load again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using UXDivers.Grial;
using Xamarin.Forms;

namespace Housing


{
    public class NotificationsViewModel : ObservableObject
    {

        #region Attributes
        private bool _isBusy;
        private bool _isNotRobot;
        private List<string> _sites;
        private string _selectedSite;
        private string _title;
        private string _description;
        private DateTime _expiryDate;
        private List<NotificationMSGs> _notifications;
        #endregion

        #region Properties
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }        
        public bool IsNotRobot
        {
            get { return _isNotRobot; }
            set { SetProperty(ref _isNotRobot, value); }
        }
        public List<string> Sites
        {
            get { return _sites; }
            set { SetProperty(ref _sites, value); }
        }
        public string SelectedSite
        {
            get { return _selectedSite; }
            set { SetProperty(ref _selectedSite, value); }
        }
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { SetProperty(ref _expiryDate, value); }
        }
        public List<NotificationMSGs> Notifications
        {
            get { return _notifications; }
            set { SetProperty(ref _notifications, value); }
        }
        

        #endregion
        private INavigation _navigation { get; set; }

        #region Ctors
        public NotificationsViewModel():base(true)
        {
            // Opening the screen counts as seeing the new notifications, so the flag is reset
            // before any data loads.
            UserSettings.IsNewNotification = false;            
            LoadData();
        }
        #endregion

        #region Commands

        public ICommand OnGetMyNotificationsCommand { get; set; }

        #endregion




        protected override void OnCultureChanged(CultureInfo culture)
        {

            // Reloading replaces the site list, the expiry date and the notification list with
            // fresh defaults, so any entered date or loaded notifications are lost; SelectedSite,
            // Title and Description keep their values.
            LoadData();
        }

        public async Task GetMyNotification()
        {
            
           
        }

        #region Metodos

        void LoadData()
        {            

           // "All" comes first, ahead of the named sites.
           Sites = new List<string> { "All", "Sadat", "HQ", "ESARCo", "ESISCo", "ISRM" };

            // Defaults the expiry to the current local date and time.
            ExpiryDate= DateTime.Now;
            // Starts with an empty list instead of null, so bindings have a collection to show.
            Notifications=new List<NotificationMSGs>();
            
        }
        #endregion

    }
}
