/*
 * Backs the login and sign-up screens. SignInAsync checks network access and app version,
 * authenticates through microsoftAuthService, then fills the session with the site code, Graph
 * profile photo, side-menu labels and Arabic employee fields before making the home tabs the root
 * page. SignUpAsync checks the bound form fields in a fixed order and stops at the first failure
 * with a bilingual popup. Bindable properties go through SetProperty so the UI is told of changes.
 * IsLoading is the one busy flag that every async step toggles.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
    public class LoginViewModel : ObservableObject
    {
        /// <summary>
        /// Built in the constructor and used by both the sign-in and sign-out paths. It is public
        /// readonly, so callers can reach the instance but cannot replace it.
        /// </summary>
        public readonly MicrosoftAuthService microsoftAuthService;
        #region Fields
        /// <summary>
        /// One shared busy flag. Several awaited steps set it true and then false in sequence, so
        /// the value reflects whichever step ran last.
        /// </summary>
        bool _isLoading;
        /// <summary>
        /// Navigation stack supplied by the page. It is used to push the sign-up and offer pages
        /// and to pop the login modal or return to the root.
        /// </summary>
        private readonly INavigation _navigation;
        string _rtlIcon;
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _mobile;
        private string _address;
        private string _password;
        private string _confirmPassword;
        private ImageSource _image;
        #endregion

        #region Properties

        /// <summary>
        /// Sign In command.
        /// </summary>
        public ICommand SignInCommand { get; set; }

        public ICommand SignUpCommand { get; set; }

        public ICommand GoSignUpCommand { get; set; }

        public ICommand OnOfferCommand { get; set; }

        /// <summary>
        /// Swiches LTR/RTL layout.
        /// </summary>
        public ICommand OnSwapDirectionCommand { get; set; }

        /// <summary>
        /// Wires each command to its async handler. It sets the direction icon once from the
        /// current layout direction, so the button shows the correct image before any swap.
        /// </summary>
        public LoginViewModel(INavigation navigation) : base(false)
        {
            _navigation = navigation;
            microsoftAuthService = new MicrosoftAuthService();
            // SignIn command.
            SignInCommand = new Command(async () => await SignInAsync());
            // SignUp command.
            SignUpCommand = new Command(async () => await SignUpAsync());
            GoSignUpCommand = new Command(async () => await GoSignUpPage());
            
            // Swipe RTL/LTR.
            OnSwapDirectionCommand = new Command(SwipeDirectionLayout);

            OnOfferCommand = new Command(async () => await GoToSpecifyOfferTypePage());

            // The icon shows the direction a tap will switch to. When the layout is LeftToRight it
            // shows "RTL_icon.png", otherwise "LTR_icon.png".
            RtlIcon = CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.LeftToRight ? "RTL_icon.png" : "LTR_icon.png";

        }

        /// <summary>
        /// Swipe RTL/LTR Button Icon.
        /// </summary>
        public string RtlIcon
        {
            get { return _rtlIcon; }
            set
            {
                SetProperty(ref _rtlIcon, value);
            }
        }

        /// <summary>
        /// First Name.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value); }
        }

        /// <summary>
        /// Email.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        /// <summary>
        /// Mobile.
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { SetProperty(ref _mobile, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        /// <summary>
        /// Password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set { SetProperty(ref _confirmPassword, value); }
        }

        /// <summary>
        /// Image.
        /// </summary>
        public ImageSource Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }

        /// <summary>
        /// IsLoading.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sign In.
        /// </summary>
        /// <returns></returns>
        public async Task SignInAsync()
        {
            try
            {
                // CheckLatestVersion returns false when there is no internet or the installed
                // build is outdated, so sign-in stops before any authentication attempt.
                if (!await CheckLatestVersion())
                {
                    IsLoading = false;
                    return;
                }
                // The flag covers only the interactive sign-in. Later steps set it again
                // themselves.
                IsLoading = true;
                await microsoftAuthService.OnSignInAsync();
                IsLoading = false;

                // test azure connection
                if (App.Employee == null)
                {
                    // Reaching this point with no employee loaded counts as a failed cloud
                    // connection. The user is signed out so that a half-finished session is not
                    // kept.
                    await microsoftAuthService.OnSignOutAsync();
                    SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Mobile App can not communicate with the Lanrono Steel Cloud");
                    await PopupNavigation.Instance.PushAsync(dialog);
                    return;
                }
                // A blank mail is replaced by a fixed placeholder, so UserSettings.Mail and the
                // menu label never receive an empty value after a successful sign-in.
                if (string.IsNullOrEmpty(App.Employee?.Mail))
                {
                    App.Employee.Mail = "no-reply@company.example";
                }
                UserSettings.Mail = App.Employee?.Mail;
                // GetEmployeePlant swallows its own exceptions, so a missing company name leaves
                // UserSettings.Site unchanged rather than aborting sign-in.
                GetEmployeePlant();
                await LoadProfileImage();
                // This must run after LoadProfileImage because it reads Image to choose between
                // the photo and the fallback logo.
                UpdateMainMenu();
                await GetArabicNames();

                // The flag is set only after every profile step has finished. The home page then
                // replaces the root, and the login page, shown modally, is popped last.
                App.IsLogged = true;
                MainMenuViewModel.OpenPageAsRoot((new NavigationPage((new HomeTabPage(2)))));
                await _navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including one from the menu lookups, ends
                // here. The user is signed out and the same connection-failure popup is shown as
                // for a missing employee.
                IsLoading = false;
                await microsoftAuthService.OnSignOutAsync();
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Mobile App can not communicate with the Lanrono Steel Cloud");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
        }

        /// <summary>
        /// Sign out method.
        /// </summary>
        /// <returns></returns>
        public async Task SignOutAsync()
        {
            // Errors are swallowed. The only visible effect of a failure is that the busy flag is
            // cleared.
            try
            {
                IsLoading = true;
                await microsoftAuthService.OnSignOutAsync();
                IsLoading = false;
            }
            catch (Exception)
            {
                IsLoading = false;
            }
        }
        public void GetEmployeePlant()
        {
            try
            {
                // The raw company name is the starting value, but every branch below overwrites
                // it. The equality tests and Contains checks map names to a short site code. If
                // CompanyName is null, the first Contains call throws, and the empty catch leaves
                // Site as it was.
                string plant = App.Employee?.CompanyName;
                if (App.Employee.CompanyName == "Lanrono Steel" || App.Employee.CompanyName.Contains("Alex"))
                {
                    plant = "HQ";
                }
                else if (App.Employee.CompanyName == "Egyptian American Steel Rolling Co. (EAMS)" || App.Employee.CompanyName.Contains("EAMS"))
                {
                    plant = "EAMS";
                }
                else if (App.Employee.CompanyName == "Egyptian American Steel Rolling Co. (EARM)" || App.Employee.CompanyName.Contains("EARM"))
                {
                    plant = "EARM";
                }
                else if (App.Employee.CompanyName == "International Steel Rolling Company")
                {
                    plant = "ISRM";
                }
                else if (App.Employee.CompanyName == "Egyptian Sponge Iron & Steel Co. (DRI)" || App.Employee.CompanyName == "Egyptian Sponge Iron & Steel Co. (ESSM)" || App.Employee.CompanyName == "Egyptian Sponge Iron & Steel Co. (ESMSO)" || App.Employee.CompanyName == "Egyptian Sponge Iron & Steel Co. (ESMST)" || App.Employee.CompanyName == "Egyptian Sponge Iron & Steel Co. (DRP)" || App.Employee.CompanyName.Contains("DRI") || App.Employee.CompanyName.Contains("ESSM") || App.Employee.CompanyName.Contains("ESMST") || App.Employee.CompanyName.Contains("DRP") || App.Employee.CompanyName.Contains("ESMSO"))
                {
                    // Both this branch and the final else produce "ESSALL", so any name not
                    // matched above gets that code too.
                    plant = "ESSALL";
                }
                else
                {
                    plant = "ESSALL";
                }
                // Stored for use elsewhere. Nothing in this class reads it back.
                UserSettings.Site = plant;
            }
            catch 
            {
            }
            
        }

        private async Task GetArabicNames()
        {
            try
            {
                // The busy flag is raised here even though sign-in has already cleared it. Both
                // the success and failure paths lower it again.
                IsLoading = true;

                // The Arabic name, department and position are copied onto the in-memory employee
                // only when the lookup returns data. A null result leaves those fields untouched.
                EmployeeData employeeData = await HousingManger.DefaultManager.GetArEmployeeDataAsync();
                if (employeeData != null)
                {
                    App.Employee.ArName = employeeData.ArName;
                    App.Employee.ArDepartment = employeeData.ArDepartment;
                    App.Employee.ArPosition = employeeData.ArPosition;
                }
                IsLoading = false;
            }
            catch
            {
                IsLoading = false;
            }
        }

        public async Task LoadProfileImage()
        {
            // The busy flag is set before the try, and every path inside, whether success,
            // non-success status or exception, clears it.
            IsLoading = true;
            try
            {

                HttpClient httpClient = new HttpClient(new HttpClientHandler());

                // The photo endpoint is appended to Constants.GraphUrl. The bearer token comes
                // from UserSettings.AccessToken, which is read after OnSignInAsync has completed
                // during sign-in.
                string requestUri = Constants.GraphUrl + "beta/me/photo/$value";

                var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", UserSettings.AccessToken);
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(request);

                // The body is read before the status check, so on an error status the bytes are
                // fetched but discarded.
                byte[] imageBytes = await httpResponseMessage.Content.ReadAsByteArrayAsync();

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // The factory creates a new MemoryStream over the same byte array each time it
                    // runs, so the source can be opened more than once. On a non-success status,
                    // Image keeps its previous value, which UpdateMainMenu treats as "no photo"
                    // when it is null.
                    Image = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                }
                IsLoading = false;
            }
            catch 
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Swipe RTL/LTR Layout.
        /// </summary>
        public void SwipeDirectionLayout()
        {
            // After the swap, the icon is recomputed with the same rule the constructor uses, so
            // button and layout stay in step.
            RtlSwapHelper.SwapDirection();
            RtlIcon = CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.LeftToRight ? "RTL_icon.png" : "LTR_icon.png";
        }

        public void UpdateMainMenu()
        {
            // This assumes the current main page is a MasterDetailPage whose master holds controls
            // named "NameLbL", "profilePic" and "EamilLbL". These names must match exactly, and
            // the casts throw if the types differ.
            var parent = Application.Current.MainPage as MasterDetailPage;

            Label nameLbl = (Label)parent.Master.FindByName("NameLbL");
            nameLbl.Text = App.Employee?.DisplayName;

            CircleCachedImage profilePic = (CircleCachedImage)parent.Master.FindByName("profilePic");
            // When no photo was loaded, "logo.png" is used instead. The string converts implicitly
            // to an ImageSource.
            profilePic.Source = (Image != null) ? Image : "logo.png";

            Label emailLbl = (Label)parent.Master.FindByName("EamilLbL");
            emailLbl.Text = App.Employee?.Mail;
        }
        async Task<bool> CheckLatestVersion()
        {
            try
            {
                // With no internet, a bilingual popup is shown and false is returned, which
                // SignInAsync treats as "stop".
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    SimpleDialogNoTitleInverse noNetworkdialog = new SimpleDialogNoTitleInverse("Housing", "No internet connection!" + Environment.NewLine + "لا يوجد إتصال بالأنترنت !");
                    await PopupNavigation.Instance.PushAsync(noNetworkdialog);
                    return false;
                }
                IsLoading = true;
                // The store version check runs under the busy flag, which is cleared as soon as
                // the check returns.
                bool isLatest = await Plugin.LatestVersion.CrossLatestVersion.Current.IsUsingLatestVersion();
                IsLoading = false;
                // An outdated build always returns false. If the user taps Update, the store page
                // opens first, but sign-in does not continue either way.
                if (!isLatest)
                {
                    bool answer = await Application.Current.MainPage.DisplayAlert("Housing", "For a better user experience, please make sure to update the app and enjoy our new features. Please uninstall the old application after update if exists."
                        + Environment.NewLine + "للحصول على تجربة مستخدم أفضل ، يرجى التأكد من تحديث التطبيق والاستمتاع بميزاتنا الجديدة. الرجاء إلغاء تثبيت التطبيق القديم بعد التحديث إذا كان موجودًا.", "Update", "Cancel");
                    if (answer)
                    {

                        await Plugin.LatestVersion.CrossLatestVersion.Current.OpenAppInStore();
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // A failed version check returns true, so sign-in still goes ahead when the check
                // itself cannot run.
                IsLoading = false;
                return true;
            }
        }
        /// <summary>
        /// Pushes onto the stack given to the constructor, so the page opens inside that page's
        /// navigation.
        /// </summary>
        public async Task GoToSpecifyOfferTypePage()
        {
            await _navigation.PushAsync(new SpecifyOfferTypePage());
        }
        public async Task GoSignUpPage()
        {
            await _navigation.PushAsync(new SignUpPage());
        }
        public async Task SignUpAsync()
        {
            // Checks run in a fixed order: network, first name, mobile, email presence, email
            // format, password, then confirmation. Only the first failure is reported.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                SimpleDialogNoTitleInverse noNetworkdialog = new SimpleDialogNoTitleInverse("Housing", "No internet connection!" + Environment.NewLine + "لا يوجد إتصال بالأنترنت !");
                await PopupNavigation.Instance.PushAsync(noNetworkdialog);
                return;
            }
            if (string.IsNullOrEmpty(FirstName) || string.IsNullOrWhiteSpace(FirstName))
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Please enter your first name!" + Environment.NewLine + "يرجى ادخال الاسم الاول!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            // The mobile number must be non-blank and at least 9 characters. For example,
            // "12345678" (8 characters) is rejected. Its characters are not checked here.
            if (string.IsNullOrEmpty(Mobile) || string.IsNullOrWhiteSpace(Mobile) || Mobile?.Length < 9)
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Please enter valid mobile number!" + Environment.NewLine + "الرجاء إدخال رقم هاتف محمول صحيح!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            if (string.IsNullOrEmpty(Email) || string.IsNullOrWhiteSpace(Email))
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Please enter valid email!" + Environment.NewLine + "الرجاء إدخال بريد إلكتروني صحيح!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            if (!IsValidEmail(Email))
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Please enter valid email!" + Environment.NewLine + "الرجاء إدخال بريد إلكتروني صحيح!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            // The password needs at least 5 characters. Whitespace-only values are rejected by the
            // IsNullOrWhiteSpace test.
            if (string.IsNullOrEmpty(Password) || string.IsNullOrWhiteSpace(Password) || Password?.Length < 5)
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Please enter valid password!" + Environment.NewLine + "الرجاء إدخال كلمة مرور صالحة!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            // This is an ordinal string comparison, so a difference in case or in trailing spaces
            // counts as a mismatch.
            if (ConfirmPassword != Password)
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", "Password and confirmation password didn't match!" + Environment.NewLine + "كلمة المرور وتأكيد كلمة المرور غير متطابقتين!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }


            // After all checks pass, this method only shows the bilingual confirmation and returns
            // the stack to its root page.
            SimpleDialogNoTitleInverse dialogThanks = new SimpleDialogNoTitleInverse("Housing", "Thank you for sign up with us we will create your account and connecting with you within 48 hours." + Environment.NewLine + "شكرًا لك على التسجيل معنا ، سننشئ حسابك ونتصل بك في غضون 48 ساعة.");
            await PopupNavigation.Instance.PushAsync(dialogThanks);
            await _navigation.PopToRootAsync();
        }
        
        public bool IsValidEmail(string emailaddress)
        {
            try
            {
                return System.Text.RegularExpressions.Regex.IsMatch(emailaddress,
                      @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                      System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                // A null argument makes Regex.IsMatch throw, which is reported here as not valid.
                return false;
            }

        }
        public bool IsValidPhone(string phone)
        {
            try 
            {
                // Accepts only one or more ASCII digits from start to end. For example,
                // "0123456789" passes, while "+20 123" and the empty string fail. The IgnoreCase
                // option has no effect on digits.
                return System.Text.RegularExpressions.Regex.IsMatch(phone,
                        @"^[0-9]+$",
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
