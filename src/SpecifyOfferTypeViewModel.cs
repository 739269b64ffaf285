/*
 * Two pages share this view model through its two constructors. The one-argument form builds the
 * fixed offer list and a command that opens the details page with the chosen Offer; the
 * two-argument form adds that Offer and the submit command. SubmitOffer checks connectivity and
 * fields in order, shows a bilingual popup and stops at the first failure, then posts an
 * OfferDetails through the housing manager and pops to the root on success. RtlIcon follows the
 * layout direction service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Housing.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// Serves the offer type page (which kind of housing is offered) and the offer details page,
    /// which sends the offer to the housing office.
    /// </summary>
    public class SpecifyOfferTypeViewModel : ObservableObject
    {
        readonly INavigation _navigation;
        string _rtlIcon;
        bool _isBusy;
        string _name;
        string _mobile;
        string _email;
        string _address;
        string _description;

        public SpecifyOfferTypeViewModel(INavigation navigation) : base(false)
        {
            _navigation = navigation;
            // Each Type string is sent unchanged as OfferType when the offer is submitted.
            OfferList = new List<Offer>
            {
                new Offer { Type = "Apartment - شقة", Icon = "apartmentIcon.png" },
                new Offer { Type = "Villa - فيلا", Icon = "villaIcon.png" },
                new Offer { Type = "Building - مبنى", Icon = "buildingIcon.png" },
                new Offer { Type = "Land - أرض", Icon = "landIcon.png" },
            };
            // The command parameter is the tapped Offer, which goes into the new
            // OfferDetailsPage's constructor.
            ContinueToOfferDetailsCommand = new Command<Offer>(async offer => await _navigation.PushAsync(new OfferDetailsPage(offer)));
            OnSwapDirectionCommand = new Command(RtlSwapHelper.SwapDirection);
            // The direction changes on the main thread after the swap, so the icon follows the change.
            CultureSettings.LayoutDirectionService.LayoutDirectionChanged += (sender, args) => UpdateRtlIcon();
            // Sets the icon for the direction in effect at construction, since the event only
            // reports later changes.
            UpdateRtlIcon();
        }

        public SpecifyOfferTypeViewModel(INavigation navigation, Offer offer) : this(navigation)
        {
            Offer = offer;
            // Only this constructor creates the submit command, so OnSubmitOfferCommand is null
            // when the one-argument constructor is used.
            OnSubmitOfferCommand = new Command(async () => await SubmitOffer());
        }

        public List<Offer> OfferList { get; }
        public Offer Offer { get; }
        public ICommand ContinueToOfferDetailsCommand { get; }
        public ICommand OnSwapDirectionCommand { get; }
        public ICommand OnSubmitOfferCommand { get; }

        public string RtlIcon
        {
            get { return _rtlIcon; }
            set { SetProperty(ref _rtlIcon, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Mobile
        {
            get { return _mobile; }
            set { SetProperty(ref _mobile, value); }
        }

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        void UpdateRtlIcon()
        {
            // The icon shows the direction a tap would switch to: a left-to-right layout gives the
            // right-to-left icon, and any other direction gives the left-to-right one.
            RtlIcon = CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.LeftToRight ? "RTL_icon.png" : "LTR_icon.png";
        }

        /// <summary>
        /// Checks name, mobile and email as sign-up does, then sends the offer.
        /// </summary>
        public async Task SubmitOffer()
        {
            // Checked first, so an offline user hears about the connection before any field error.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await ShowDialog("No internet connection!" + Environment.NewLine + "لا يوجد إتصال بالأنترنت !");
                return;
            }
            if (string.IsNullOrWhiteSpace(Name))
            {
                await ShowDialog("Please enter your name!" + Environment.NewLine + "يرجى ادخال الاسم!");
                return;
            }
            // Only length is checked, not the characters: "12345678" (8 characters) fails and
            // "123456789" passes.
            if (string.IsNullOrWhiteSpace(Mobile) || Mobile.Length < 9)
            {
                await ShowDialog("Please enter valid mobile number!" + Environment.NewLine + "الرجاء إدخال رقم هاتف محمول صحيح!");
                return;
            }
            // Validity comes from LoginViewModel.IsValidEmail, called on a new instance built with
            // the same navigation.
            if (string.IsNullOrWhiteSpace(Email) || !new LoginViewModel(_navigation).IsValidEmail(Email))
            {
                await ShowDialog("Please enter valid email!" + Environment.NewLine + "الرجاء إدخال بريد إلكتروني صحيح!");
                return;
            }

            // IsBusy covers only the network call; every dialog runs with it false.
            IsBusy = true;
            // Address and Description are not checked and may be null. Offer is null if the
            // one-argument constructor was used, which gives a null OfferType.
            var sent = await HousingManger.DefaultManager.SubmitOfferAsync(new OfferDetails
            {
                OfferType = Offer?.Type,
                Name = Name,
                Mobile = Mobile,
                Email = Email,
                Address = Address,
                Description = Description,
            });
            IsBusy = false;
            // On failure the page stays open with the typed values, so the user can send again.
            // Only success goes on to pop the navigation stack to its root.
            if (!sent)
            {
                await ShowDialog("Sorry, We couldn't submit your request now please try again later!" + Environment.NewLine + "لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!");
                return;
            }
            await ShowDialog("Thank you for your offer, we will contact you soon." + Environment.NewLine + "شكرًا لك على عرضك ، سنتواصل معك قريبًا.");
            await _navigation.PopToRootAsync();
        }

        static async Task ShowDialog(string message)
        {
            // The popup goes on the Rg popup stack rather than _navigation, which is why this
            // method can be static.
            await PopupNavigation.Instance.PushAsync(new SimpleDialogNoTitleInverse("Housing", message));
        }
    }
}
