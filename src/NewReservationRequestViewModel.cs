/*
 * Each constructor prepares only what its screen needs: the form one sets default dates and starts
 * loading units, the approver one creates the Accept and Decline commands, and the read-only one
 * decides which status note to show. Submitting validates the input, builds a HousingRegistration
 * from the signed-in employee and user settings, posts it through HousingManger.DefaultManager and
 * pops the page on success. IsBusy brackets each server call, and every message to the user goes
 * through one popup helper.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// One view model serves three screens: a new housing request form, an approver's
    /// accept/decline view, and the requester's read-only view of a submitted request.
    /// </summary>
    public class NewReservationRequestViewModel : ObservableObject
    {
        #region Ctor
        /// <summary>
        /// Dates start at today and tomorrow, and units begin loading at once. Command runs the
        /// async lambda without waiting, so the constructor returns before the list arrives.
        /// </summary>
        public NewReservationRequestViewModel(INavigation navigation) : base(true)
        {
            _navigation = navigation;
            FromDate = DateTime.Today;
            ToDate = DateTime.Today.AddDays(1);
            OnGetAvilableRestCommand = new Command(async () => await GetAvilableRest());
            OnSubmitRequestCommand = new Command(async () => await SubmitRequest());
            OnGetAvilableRestCommand.Execute(null);
        }

        /// <summary>
        /// Approver screen: only OnAcceptCommand and OnRejectCommand are set; the load and submit
        /// commands stay null.
        /// </summary>
        public NewReservationRequestViewModel(INavigation navigation, HousingRegistration request) : base(true)
        {
            _navigation = navigation;
            HousingRequest = request;
            OnAcceptCommand = new Command(async () => await AcceptRejectRequest("Accept"));
            OnRejectCommand = new Command(async () => await AcceptRejectRequest("Decline"));
        }

        /// <summary>
        /// Sets no commands; both status flags start false.
        /// </summary>
        public NewReservationRequestViewModel(INavigation navigation, HousingRegistration request, bool isOnlyViewable) : base(true)
        {
            _navigation = navigation;
            HousingRequest = request;
            // Status is matched case-insensitively, so "Pending Manager" with a non-empty
            // WaitingFor shows the waiting note. A null Status makes the comparison false and
            // falls through to the rejection check; with neither, both flags stay false.
            if (HousingRequest.Status?.ToLower().Contains("pending") == true && !string.IsNullOrEmpty(HousingRequest.WaitingFor))
            {
                IsWaitingFor = true;
                IsRejectionReson = false;
            }
            else if (!string.IsNullOrEmpty(HousingRequest.RejectionReason))
            {
                IsWaitingFor = false;
                IsRejectionReson = true;
            }
        }
        #endregion

        #region Properties
        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        HousingRegistration _housingRequest;
        public HousingRegistration HousingRequest
        {
            get { return _housingRequest; }
            set { SetProperty(ref _housingRequest, value); }
        }

        bool _isWaitingFor;
        public bool IsWaitingFor
        {
            get { return _isWaitingFor; }
            set { SetProperty(ref _isWaitingFor, value); }
        }

        bool _isRejectionReson;
        public bool IsRejectionReson
        {
            get { return _isRejectionReson; }
            set { SetProperty(ref _isRejectionReson, value); }
        }

        ObservableCollection<HousingRest> _restList;
        public ObservableCollection<HousingRest> RestList
        {
            get { return _restList; }
            set { SetProperty(ref _restList, value); }
        }

        HousingRest _selectedRest;
        public HousingRest SelectedRest
        {
            get { return _selectedRest; }
            set { SetProperty(ref _selectedRest, value); }
        }

        DateTime _fromDate;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { SetProperty(ref _fromDate, value); }
        }

        DateTime _toDate;
        public DateTime ToDate
        {
            get { return _toDate; }
            set { SetProperty(ref _toDate, value); }
        }

        string _reason;
        public string Reason
        {
            get { return _reason; }
            set { SetProperty(ref _reason, value); }
        }
        #endregion

        #region Commands
        public ICommand OnGetAvilableRestCommand { get; private set; }
        public ICommand OnSubmitRequestCommand { get; private set; }
        public ICommand OnAcceptCommand { get; private set; }
        public ICommand OnRejectCommand { get; private set; }
        #endregion

        /// <summary>
        /// Used to pop the page after a successful submit or decision.
        /// </summary>
        INavigation _navigation { get; set; }

        #region Commands Function
        public async Task GetAvilableRest()
        {
            try
            {
                IsBusy = true;
                var restList = await HousingManger.DefaultManager.GetMyHousingRestAsync();
                // A null or empty result leaves RestList as it was, which is null after the first
                // load.
                if (restList?.Count > 0)
                {
                    RestList = new ObservableCollection<HousingRest>();
                    foreach (var item in restList)
                    {
                        // The label joins apartment, building, English area and Arabic area with "
                        // - ", e.g. apartment 12 in building B3 gives "12 - B3 - " followed by the
                        // two area names.
                        item.ItemDisplayBinding = item.ApartmentNo + " - " + item.BuildingNo + " - " + item.Area_EN + " - " + item.Area_AR;
                        RestList.Add(item);
                    }
                }
            }
            catch { }
            // This sits outside the try, so the busy flag clears whether loading succeeded or
            // threw; errors are otherwise dropped.
            IsBusy = false;
        }

        /// <summary>
        /// Checks run in order (HR code, unit, reason); the first one that fails shows a bilingual
        /// message and stops the submission.
        /// </summary>
        public async Task SubmitRequest()
        {
            try
            {
                if (string.IsNullOrEmpty(App.Employee?.PostalCode))
                {
                    await ShowDialog($"Sorry, you haven't HR code!{Environment.NewLine}عذرا ، ليس لديك كود الموارد البشرية!");
                    return;
                }
                // A unit without a display label counts as not selected, since that label is
                // posted as unitName.
                if (SelectedRest == null || string.IsNullOrEmpty(SelectedRest?.ItemDisplayBinding))
                {
                    await ShowDialog($"Please select temporary rest!{Environment.NewLine}برجاء إختيار الأستراحة!");
                    return;
                }
                if (string.IsNullOrWhiteSpace(Reason))
                {
                    await ShowDialog($"Please enter the reason!{Environment.NewLine}يرجى إدخال السبب!");
                    return;
                }

                // Employee carries the HR code checked above, UnitName holds the unit ID as text,
                // and ReportedTo comes from UserSettings.
                HousingRegistration request = new HousingRegistration
                {
                    UnitID = SelectedRest.ID,
                    UnitName = SelectedRest.ID.ToString(),
                    Employee = App.Employee?.PostalCode,
                    EnglishName = App.Employee?.DisplayName,
                    Site = UserSettings.Site,
                    Department = App.Employee?.Department,
                    Position = App.Employee?.JobTitle,
                    WorkEmail = App.Employee?.Mail,
                    ReportedTo = UserSettings.ManagerMail,
                    MadeBy = App.Employee?.DisplayName,
                    DateMade = DateTime.Now,
                    StartDate = FromDate,
                    EndDate = ToDate,
                    Reason = Reason,
                };
                DataToPost dataToPost = new DataToPost
                {
                    housingReg = request,
                    unitName = SelectedRest.ItemDisplayBinding,
                };

                // Busy is set only around the post, so the validation dialogs above show while the
                // form is idle.
                IsBusy = true;
                var result = await HousingManger.DefaultManager.CreateHousingRequestAsync(dataToPost);
                IsBusy = false;
                // Success is judged by the text: any reply containing "saved successfully", in any
                // case, pops the page, and other replies are shown to the user as they are. A null
                // reply throws and lands in the catch.
                if (result.ToLower().Contains("saved successfully"))
                {
                    await ShowDialog($"Your request has been submitted successfully!{Environment.NewLine}تم تقديم طلبكم بنجاح!");
                    await _navigation.PopAsync();
                }
                else
                {
                    await ShowDialog(result);
                }
            }
            catch
            {
                // The post may throw before IsBusy was cleared above, so it is cleared here too.
                IsBusy = false;
                await ShowDialog($"Sorry, We couldn't submit your request now please try again later!{Environment.NewLine}لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!");
            }
        }

        public async Task AcceptRejectRequest(string type)
        {
            IsBusy = true;
            // type is "Accept" or "Decline" from the commands; true pops back, and false shows the
            // retry message.
            if (await HousingManger.DefaultManager.AcceptRejectHousingRequestAsync(HousingRequest.ID, type))
                await _navigation.PopAsync();
            else
                await ShowDialog($"Sorry, We couldn't submit your request now please try again later!{Environment.NewLine}لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!");
            IsBusy = false;
        }

        static async Task ShowDialog(string message)
        {
            // Static: it uses no instance state, so all three screens share it.
            await PopupNavigation.Instance.PushAsync(new SimpleDialogNoTitleInverse("Housing", message));
        }
        #endregion
    }
}
