using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Housing
{
    /// <summary>
    /// The about page: the app's version, the copyright line and the privacy policy link.
    /// </summary>
    public class AboutUsViewModel : ObservableObject
    {
        readonly INavigation _navigation;

        public AboutUsViewModel(INavigation navigation) : base(false)
        {
            _navigation = navigation;
            PrivacyPolicyTapCommand = new Command(async () => await _navigation.PushAsync(new PrivacyPolicyPage()));
        }

        public string Version => typeof(App).Assembly.GetName().Version.ToString(3);

        public string CopyRigth => $"© {DateTime.Now.Year} Lanrono Steel";

        public ICommand PrivacyPolicyTapCommand { get; }
    }
}
