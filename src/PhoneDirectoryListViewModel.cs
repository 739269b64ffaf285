/*
 * Downloads the whole directory once into _allPhones and exposes a filtered PhoneList for the view
 * to bind. The constructor starts the download and keeps the task in LoadTask so a caller can
 * await it. Each SearchText change re-runs Filter, and Filter runs again when the download ends,
 * so text typed meanwhile is applied.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Housing
{
    /// <summary>
    /// The phone directory: loads the entries once and narrows them by extension code or
    /// department as the search text changes.
    /// </summary>
    public class PhoneDirectoryListViewModel : ObservableObject
    {
        bool _isBusy;
        string _searchText;
        List<PhoneDirectory> _allPhones = new List<PhoneDirectory>();
        List<PhoneDirectory> _phoneList = new List<PhoneDirectory>();

        public PhoneDirectoryListViewModel() : base(false)
        {
            LoadTask = LoadPhoneList();
        }

        public Task LoadTask { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public List<PhoneDirectory> PhoneList
        {
            get { return _phoneList; }
            set { SetProperty(ref _phoneList, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                SetProperty(ref _searchText, value);
                Filter();
            }
        }

        async Task LoadPhoneList()
        {
            IsBusy = true;
            // A null result becomes an empty list, so Filter never works on null.
            _allPhones = await HousingManger.DefaultManager.GetPhoneListAsync() ?? new List<PhoneDirectory>();
            IsBusy = false;
            Filter();
        }

        void Filter()
        {
            var text = SearchText?.Trim();
            // Empty or whitespace-only text shows the full list itself. Otherwise extensions match
            // as case-sensitive substrings and departments as case-insensitive ones: "12" keeps
            // InternalPhone "4120", and "hr" keeps Department "HR Services".
            PhoneList = string.IsNullOrEmpty(text)
                ? _allPhones
                : _allPhones.Where(x => (x.InternalPhone ?? "").Contains(text)
                    || (x.Department ?? "").ToLower().Contains(text.ToLower())).ToList();
        }
    }
}
