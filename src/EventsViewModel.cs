/*
 * Supplies an events screen with a bindable Events list that is always empty, because both the
 * constructor and each culture change replace it with a new empty list. Constructing the view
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
    public class EventsViewModel : ObservableObject
    {
        private bool _isBusy;
        private List<Event> _events;

        #region Commands
        public ICommand OnGetMyNotificationsCommand { get; set; }
        #endregion

        #region Navigation
        private INavigation _navigation { get; set; }
        #endregion

        public EventsViewModel() : base(true)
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

        public List<Event> Events
        {
            get { return _events; }
            set { SetProperty(ref _events, value); }
        }

        /// <summary>
        /// This runs the same rebuild as the constructor, so the list stays empty after a language
        /// switch.
        /// </summary>
        protected override void OnCultureChanged(CultureInfo culture)
        {
            this.LoadData();
        }
        #endregion

        private void LoadData()
        {
            Events = new List<Event>();
        }
    }

    /// <summary>
    /// Holds a title, a description and an icon name for one event row.
    /// </summary>
    public class Event
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
    }
}
