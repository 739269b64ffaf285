/*
 * Fetches every service request from the housing manager and sorts them into two bindable
 * collections for the signed-in employee, then picks the opening tab from their counts. The lists
 * stay null until LoadWaitingRequest runs, either through GetWaitingRequestCommand or by a direct
 * call. OnNewRequestCommand pushes the new request page on the injected navigation.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// Lists the signed-in employee's own service requests and the pending ones waiting for their
    /// approval, and picks which tab opens first.
    /// </summary>
    public class ServiceRequestViewModel : ObservableObject
    {
        public ServiceRequestViewModel(INavigation navigation) : base(true)
        {
            _navigation = navigation;
            GetWaitingRequestCommand = new Command(async () => await LoadWaitingRequest());
            OnNewRequestCommand = new Command(async () => await NavigateToNewRequestPage());
        }

        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        ObservableCollection<HousingService> _myRequestList;
        public ObservableCollection<HousingService> MyRequestList
        {
            get { return _myRequestList; }
            set { SetProperty(ref _myRequestList, value); }
        }

        ObservableCollection<HousingService> _waitingRequestList;
        public ObservableCollection<HousingService> WaitingRequestList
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

        public ICommand GetWaitingRequestCommand { get; private set; }
        public ICommand OnNewRequestCommand { get; private set; }

        INavigation _navigation { get; set; }

        public async Task LoadWaitingRequest()
        {
            // New collections are assigned before the fetch, so bindings show empty lists while
            // loading and nothing from an earlier load is kept.
            MyRequestList = new ObservableCollection<HousingService>();
            WaitingRequestList = new ObservableCollection<HousingService>();
            IsBusy = true;
            var requestList = await HousingManger.DefaultManager.GetHousingServiceRequestsAsync();

            // A null or empty result leaves both lists empty.
            if (requestList != null && requestList?.Count > 0)
            {
                foreach (var item in requestList)
                {
                    // A request counts as the employee's own when its Employee field equals the
                    // employee's PostalCode (the HR code). The same request can go into both
                    // lists.
                    if (item.Employee == App.Employee?.PostalCode)
                    {
                        MyRequestList.Add(item);
                    }
                    if (item.WaitingFor?.ToLower() == App.Employee?.Mail?.ToLower() && item.Status?.ToLower() == "pending")
                    {
                        WaitingRequestList.Add(item);
                    }
                }
            }
            IsBusy = false;
            // Tab 0 opens when something waits for approval or the employee has no requests of
            // their own. Tab 1 opens only when nothing waits and own requests exist, so 0 waiting
            // and 3 own gives 1.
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
            await _navigation.PushAsync(new NewServiceRequestPage());
        }
    }
}
