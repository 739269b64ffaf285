/*
 * Splits the housing requests fetched through HousingManger into two lists: the current employee's
 * own requests, and requests pending and waiting on the current employee's mail. The two lists are
 * rebuilt together on each load, then TabIndex is set from their counts. A second command pushes
 * the page for a new reservation request. Unlike the service request model, the constructor does
 * not start the load, so both lists stay null until GetWaitingRequestCommand runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Housing
{
    public class ReservationRequestViewModel : ObservableObject
    {
        public ReservationRequestViewModel(INavigation navigation) : base(true)
        {
            _navigation = navigation;
            GetWaitingRequestCommand = new Command(async () => await LoadWaitingRequest());
            OnNewRequestCommand = new Command(async () => await NavigateToNewRequestPage());
        }

        #region Properties
        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        ObservableCollection<HousingRegistration> _myRequestList;
        public ObservableCollection<HousingRegistration> MyRequestList
        {
            get { return _myRequestList; }
            set { SetProperty(ref _myRequestList, value); }
        }

        ObservableCollection<HousingRegistration> _waitingRequestList;
        public ObservableCollection<HousingRegistration> WaitingRequestList
        {
            get { return _waitingRequestList; }
            set { SetProperty(ref _waitingRequestList, value); }
        }

        int _tabIndex;
        public int TabIndex
        {
            get { return _tabIndex; }
            set { SetProperty(ref _tabIndex, value); }
        }
        #endregion

        public ICommand GetWaitingRequestCommand { get; private set; }
        public ICommand OnNewRequestCommand { get; private set; }

        INavigation _navigation { get; set; }
        public async Task LoadWaitingRequest()
        {
            // Fresh collections on each call keep reloads from duplicating items; the lists are
            // visible as empty while the fetch runs.
            MyRequestList = new ObservableCollection<HousingRegistration>();
            WaitingRequestList = new ObservableCollection<HousingRegistration>();
            IsBusy = true;
            var requestList = await HousingManger.DefaultManager.GetMyHousingRequestAsync();

            if (requestList != null && requestList?.Count > 0)
            {
                foreach (var item in requestList)
                {
                    // Ownership is an exact, case-sensitive match of the request's Employee
                    // against the user's PostalCode. A request can be added to both lists.
                    if (item.Employee == App.Employee?.PostalCode)
                    {
                        MyRequestList.Add(item);
                    }
                    // Match on mail and status ignores case; a null WaitingFor or Status does not throw.
                    if (item.WaitingFor?.ToLower() == App.Employee?.Mail?.ToLower() && item.Status?.ToLower() == "pending")
                    {
                        WaitingRequestList.Add(item);
                    }
                }
            }
            IsBusy = false;
            // Zero waiting and three own requests gives tab 1. Two waiting and three own gives tab
            // 0. Both lists empty also gives tab 0.
            if (WaitingRequestList?.Count > 0 || MyRequestList?.Count == 0)
            {
                TabIndex = 0;
            }
            else
            {
                TabIndex = 1;
            }
        }

        public async Task NavigateToNewRequestPage()
        {
            await _navigation.PushAsync(new NewReservationRequestPage());
        }
    }
}
