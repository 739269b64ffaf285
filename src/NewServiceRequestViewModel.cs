/*
 * Drives three page modes for a housing service request, picked by which constructor runs: filing
 * a new request, accepting or rejecting someone else's request, or viewing one's own request. In
 * new-request mode, the constructor starts loading the rest and service pick lists. The user then
 * fills the bound properties and optionally attaches a file. SubmitRequest checks those
 * properties, packs them into a HousingService wrapped in a ServiceToPost, and sends it through
 * HousingManger. The other modes work on the HousingService passed in. They expose flags that
 * decide which details the page shows, and commands that send a decision or open the attachment in
 * a browser.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Permissions = Xamarin.Essentials.Permissions;

namespace Housing
{
    public class NewServiceRequestViewModel : ObservableObject
    {
        #region Ctor
        public NewServiceRequestViewModel(INavigation navigation) : base(true)
        {
            _navigation = navigation;
            // Only this new-request constructor wires the load, attach and submit commands, so in
            // the other two modes those command properties stay null.
            OnGetAvilableRestCommand = new Command(async () => await GetBSRestServiceType());
            OnAttachCommand = new Command(async () => await AttachFile());
            OnSubmitRequestCommand = new Command(async () => await SubmitRequest());
            // Execute starts the async load without awaiting it, so the constructor returns before
            // the lists are filled. SetProperty then notifies the bindings once each list is
            // assigned.
            OnGetAvilableRestCommand.Execute(null);
        }

        /// <summary>
        /// Review mode: only accept, reject and attachment commands exist here, and the request
        /// shown is the one passed in.
        /// </summary>
        public NewServiceRequestViewModel(INavigation navigation, HousingService request) : base(true)
        {
            _navigation = navigation;
            ServiceRequest = request;
            OnAcceptCommand = new Command(async () => await AcceptServiceRequest());
            OnRejectCommand = new Command(async () => await RejectServiceRequest());
            OnDownloadFileCommand = new Command(async () => await ViewAttachment());
            if (!string.IsNullOrWhiteSpace(request?.FilePath))
            {
                IsAttachment = true;
            }
        }

        /// <summary>
        /// Own-request mode: isMyRequest is never read; the extra parameter only selects this
        /// overload, which sets the waiting and rejection flags instead of wiring accept and
        /// reject.
        /// </summary>
        public NewServiceRequestViewModel(INavigation navigation, HousingService request,bool isMyRequest) : base(true)
        {
            _navigation = navigation;
            ServiceRequest = request;
            OnDownloadFileCommand = new Command(async () => await ViewAttachment());

            // Status is matched case-insensitively as a substring, so "Pending Approval" counts. A
            // pending request with a named waiter shows the waiter. Otherwise a rejection reason,
            // if any, is shown. If neither applies, both flags keep their default of false.
            if (ServiceRequest.Status?.ToLower().Contains("pending") == true && !string.IsNullOrEmpty(ServiceRequest.WaitingFor))
            {
                IsWaitingFor = true;
                IsRejectionReson = false;
            }
            else if (!string.IsNullOrEmpty(ServiceRequest.RejectionReason))
            {
                IsWaitingFor = false;
                IsRejectionReson = true;
            }

            // A whitespace-only path counts as no attachment, so the download control stays
            // hidden.
            if (!string.IsNullOrWhiteSpace(request?.FilePath))
            {
                IsAttachment = true;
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

        HousingService _serviceRequest;
        public HousingService ServiceRequest
        {
            get { return _serviceRequest; }
            set { SetProperty(ref _serviceRequest, value); }
        }

        string _rejectionReason;
        public string RejectionReason
        {
            get { return _rejectionReason; }
            set { SetProperty(ref _rejectionReason, value); }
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
        bool _isAttachment;
        public bool IsAttachment
        {
            get { return _isAttachment; }
            set { SetProperty(ref _isAttachment, value); }
        }
        #region NewRequestProps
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

        ObservableCollection<string> _serviceList;
        public ObservableCollection<string> ServiceList
        {
            get { return _serviceList; }
            set { SetProperty(ref _serviceList, value); }
        }

        string _selectedService;
        public string SelectedService
        {
            get { return _selectedService; }
            set { SetProperty(ref _selectedService, value); }
        }

        string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        string _filename;
        public string Filename
        {
            get { return _filename; }
            set { SetProperty(ref _filename, value); }
        }
        string _fileUrl;
        public string FileUrl
        {
            get { return _fileUrl; }
            set { SetProperty(ref _fileUrl, value); }
        }
        /// <summary>
        /// Raw bytes of the picked file; SubmitRequest sends them as the upload body, while FileUrl
        /// only fills the request's FilePath.
        /// </summary>
        byte[] _fileData;
        public byte[] FileData
        {
            get { return _fileData; }
            set { SetProperty(ref _fileData, value); }
        }
        #endregion
        #endregion
        #region Commands
        public ICommand OnGetAvilableRestCommand { get; private set; }
        public ICommand OnSubmitRequestCommand { get; private set; }
        public ICommand OnAcceptCommand { get; private set; }
        public ICommand OnRejectCommand { get; private set; }
        public ICommand OnAttachCommand { get; private set; }
        public ICommand OnDownloadFileCommand { get; set; }
        #endregion

        /// <summary>
        /// Used to pop this page after a successful submit, accept or reject.
        /// </summary>
        INavigation _navigation { get; set; }
        #region Commands Function
        private async Task AttachFile()
        {
            try
            {
                // Storage read permission is checked, and requested if needed, before the picker
                // opens; a refusal ends the attach with a dialog and keeps any earlier attachment.
                var status = await CheckAndRequestPermissionAsync(new Permissions.StorageRead());
                if (status != Xamarin.Essentials.PermissionStatus.Granted)
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", "Need to access your phone storage!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }
                FileData filedata = await CrossFilePicker.Current.PickFile();
                // A null result, as when the picker is dismissed, shows the bilingual failure
                // dialog and leaves Filename and FileData unchanged.
                if(filedata == null)
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Sorry, We couldn't attach your file!{System.Environment.NewLine}عذرا ، لم نتمكن من إرفاق ملفك!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }
                // Picking again overwrites the previous name and bytes, so at most one file is
                // attached at a time.
                Filename = filedata.FileName;
                FileData = filedata.DataArray;
            }
            catch(Exception ex)
            {
                SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", ex.Message);
                await PopupNavigation.Instance.PushAsync(simpleDialog);
            }
        }
        /// <summary>
        /// The permission prompt appears only when the current status is not Granted. The returned
        /// value is the status after the prompt, or the original status if no prompt was needed.
        /// </summary>
        public async Task<Xamarin.Essentials.PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission)
        where T : Permissions.BasePermission
        {
            Xamarin.Essentials.PermissionStatus status = await permission.CheckStatusAsync();
            if (status != Xamarin.Essentials.PermissionStatus.Granted)
            {
                status = await permission.RequestAsync();
            }
            return status;
        }

        public async Task GetBSRestServiceType()
        {
            try
            {
                IsBusy = true;
                // The service types are a fixed local list assigned before the network call, so
                // they are available even when loading the rests fails.
                ServiceList = new ObservableCollection<string>
                {
                    "سباكة - Plumbing","نجارة - Carpentry","كهرباء - Electricity"
                };
                var restList = await HousingManger.DefaultManager.GetBSRestAsync();
                // RestList is replaced only when the server returns at least one rest; a null or
                // empty result keeps the previous list, which is null on first load.
                if (restList?.Count > 0)
                {
                    RestList = new ObservableCollection<HousingRest>();
                    foreach (var item in restList)
                    {
                        // Builds the picker text from the unit fields joined by " - ". For
                        // example, apartment 12, building 4 and English area "North" give "12 - 4
                        // - North - " followed by the Arabic area name.
                        item.ItemDisplayBinding = item.ApartmentNo + " - " + item.BuildingNo + " - " + item.Area_EN + " - " + item.Area_AR;
                        RestList.Add(item);
                    }
                }
            }
            catch { }
            // Runs after the empty catch too, so a failed load still clears the busy state.
            IsBusy = false;
        }

        public async Task SubmitRequest()
        {
            try
            {
                // The checks run in this order: HR code, rest, service, description. Only the
                // first one that fails shows its dialog, and nothing is sent.
                if(string.IsNullOrEmpty(App.Employee?.PostalCode))
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Sorry, you haven't HR code!{System.Environment.NewLine}عذرا ، ليس لديك كود الموارد البشرية!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }
                if (SelectedRest == null || string.IsNullOrEmpty(SelectedRest?.ItemDisplayBinding))
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Please select temporary rest!{System.Environment.NewLine}برجاء إختيار الأستراحة!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }
                if (SelectedService == null || string.IsNullOrEmpty(SelectedService))
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Please select service type!{System.Environment.NewLine}برجاء إختيار نوع الخدمة!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }
                if (string.IsNullOrEmpty(Description) || string.IsNullOrWhiteSpace(Description))
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Please describe your issue!{System.Environment.NewLine}يرجى وصف مشكلتك!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    return;
                }

                #region Request Creation
                // UnitName carries the numeric unit ID as text, while the readable unit label
                // travels separately in ServiceToPost.unitName.
                HousingService request = new HousingService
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
                    Note = Description,
                    FileName = Filename,
                    FilePath = FileUrl,
                    ServiceType = SelectedService,
                };

                ServiceToPost serviceToPost = new ServiceToPost
                {
                    unitName = SelectedRest.ItemDisplayBinding,
                    housingSer = request,
                    fileName = Filename,
                    file = FileData
                };
                #endregion
                // Busy is raised only around the server call, after validation, so a failed check
                // never leaves the page busy.
                IsBusy = true;
                var result = await HousingManger.DefaultManager.CreateServiceRequestAsync(serviceToPost);
                IsBusy = false;
                // Success is recognised only by the lowercased reply containing "saved
                // successfully". Any other reply text is shown to the user as is. A null reply
                // throws on ToLower and lands in the catch below.
                if (result.ToLower().Contains("saved successfully"))
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Your request has been submitted successfully!{System.Environment.NewLine}تم تقديم طلبكم بنجاح!");
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                    // The success dialog is pushed before the page pops, so the popup stays
                    // visible over the previous page.
                    await _navigation.PopAsync();
                }
                else
                {
                    SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", result);
                    await PopupNavigation.Instance.PushAsync(simpleDialog);
                }
            }
            catch
            {
                // Busy is cleared here because the exception may skip the reset after the server
                // call.
                IsBusy = false;
                SimpleDialogNoTitleInverse simpleDialog = new SimpleDialogNoTitleInverse("Housing", $"Sorry, We couldn't submit your request now please try again later!{System.Environment.NewLine}لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!");
                await PopupNavigation.Instance.PushAsync(simpleDialog);
            }
        }

        public async Task AcceptServiceRequest()
        {
            IsBusy = true;
            // Navigates back only when the server took the decision; else the page stays and says so.
            if (await HousingManger.DefaultManager.AcceptRejectServiceRequestAsync(ServiceRequest.ID, "Accept"))
                await _navigation.PopAsync();
            else
                await PopupNavigation.Instance.PushAsync(new SimpleDialogNoTitleInverse("Housing", $"Sorry, We couldn't submit your request now please try again later!{System.Environment.NewLine}لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!"));
            IsBusy = false;
        }
        public async Task RejectServiceRequest()
        {
            IsBusy = true;
            // Sends the "Decline" action through the same call as accept, with the same
            // navigate-or-dialog outcome.
            if (await HousingManger.DefaultManager.AcceptRejectServiceRequestAsync(ServiceRequest.ID, "Decline"))
                await _navigation.PopAsync();
            else
                await PopupNavigation.Instance.PushAsync(new SimpleDialogNoTitleInverse("Housing", $"Sorry, We couldn't submit your request now please try again later!{System.Environment.NewLine}لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!"));
            IsBusy = false;
        }

        public async Task ViewAttachment()
        {
            try
            {
                // A null or relative FilePath makes the Uri constructor throw; that is caught
                // below, and nothing opens.
                Uri uri = new Uri(ServiceRequest?.FilePath);
                // Swaps the server's local file-path prefix in the absolute URI for
                // Constants.WebApiUrl, turning a stored disk path into a browsable web address. A
                // path without that prefix is opened unchanged.
                await Xamarin.Essentials.Browser.OpenAsync(uri.AbsoluteUri.Replace("file:///D:/home/site/wwwroot", Constants.WebApiUrl));
            }
            catch(Exception ex)
            {
                // Failures are only written to the console; the user sees no dialog.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
    }
}
