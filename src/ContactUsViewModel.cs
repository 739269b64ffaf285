/*
 * Backs a contact screen with two commands: one dials a number passed in as the command parameter,
 * the other sends the bound Title and Description as a message. Sending checks for internet access
 * and then for a non-blank Description, and stops with a popup dialog at the first check that
 * fails. Otherwise it sets IsBusy while the shared manager sends the message, then shows a success
 * or failure popup. Each dialog shows English text followed by an Arabic line.
 */
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Housing.Resx;

namespace Housing
{
    public class ContactUsViewModel : ObservableObject
    {
        private bool _isBusy;
        string _title;
        string _description;

        public ICommand OnCallCommand { get; set; }

        public ICommand OnSendContactUsCommand { get; set; }
        

        public ContactUsViewModel() : base(true)
        {
            // The parameter is cast to string, so the view must bind the phone number as a string;
            // any other type throws an InvalidCastException.
            OnCallCommand = new Command((e) =>
            {
                CallHousingOfficer((string)e);
            });

            // The async lambda lets Execute return before the send finishes, so IsBusy is what
            // tells the view that a send is running.
            OnSendContactUsCommand = new Command(async () =>
            {
                await SendContactUs();
            });
        }

        #region Properties
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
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
        #endregion

        #region Methods
        public async Task SendContactUs()
        {
            // Check if has network
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", $"No internet connection!{System.Environment.NewLine}لا يوجد إتصال بالأنترنت !");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }
            // A null, empty or whitespace-only Description such as "   " is rejected, while Title
            // may be blank and is sent as it is.
            if (string.IsNullOrEmpty(Description) || string.IsNullOrWhiteSpace(Description))
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", $"Please enter your message!{System.Environment.NewLine}يرجي إدخال رسالتك!");
                await PopupNavigation.Instance.PushAsync(dialog);
                return;
            }


            var contactUs = new ContactUs() 
            { 
                Title = this.Title,
                Description = this.Description,
            };

            // IsBusy is set only around the network call and is cleared before the result dialog
            // is pushed.
            IsBusy = true;
            bool sent = await HousingManger.DefaultManager.SendContactUsAsync(contactUs);

            IsBusy = false;

            if (sent)
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", $"We received your message and we will contact with you as soon as possible!{System.Environment.NewLine}لقد تلقينا رسالتك وسنتواصل معك في أقرب وقت ممكن!");
                await PopupNavigation.Instance.PushAsync(dialog);
                
            }
            else
            {
                SimpleDialogNoTitleInverse dialog = new SimpleDialogNoTitleInverse("Housing", $"We couldn't receive your message please try again later!{System.Environment.NewLine}لم نتمكن من تلقي رسالتك ، يرجى المحاولة مرة أخرى لاحقًا!");
                await PopupNavigation.Instance.PushAsync(dialog);
            }
        }
        
        public void CallHousingOfficer(string num)
        {
            PhoneDialer.Open(num);
        }
        #endregion
    }
}
