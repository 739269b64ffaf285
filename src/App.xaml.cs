/*
 * Bootstraps the application: the constructor resets the static login state, registers string
 * resources, builds the root master-detail page, then initializes culture and right-to-left
 * handling against that page. When the app starts, SetThemeMode removes a LightTheme or DarkTheme
 * dictionary from the merged resources and adds a theme picked from user settings or, in automatic
 * mode, from the hour of day.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Housing
{
    public partial class App : Application
    {
        /// <summary>
        /// Shared static state readable from any page; the constructor resets IsLogged to false on
        /// every launch.
        /// </summary>
        public static bool IsLogged;
        public static User Employee;
        public App()
        {
            InitializeComponent();
            IsLogged = false;
            Resources["DefaultStringResources"] = new Resx.AppResources();
            // MainPage must be assigned before RtlSwapHelper.Initialize, which receives it.
            MainPage = GetMainPage();
            CultureSettings.Initialize("en", "ar");
            RtlSwapHelper.Initialize(MainPage);

        }



        protected override void OnStart()
        {
          
            SetThemeMode();
        }

        public static Page GetMainPage()
        {
            return new RootMasterDetailPage();
        }
        public void SetThemeMode()
        {
            var existing = Xamarin.Forms.Application.Current.Resources.MergedDictionaries;

            if (existing != null)
            {
                ResourceDictionary existingDictionary = null;

                // If several matching dictionaries are present, only the last one found is
                // removed.
                foreach (var dictionary in existing)
                {
                    if (dictionary is LightTheme || dictionary is DarkTheme)
                    {
                        existingDictionary = dictionary;
                    }
                }

                if (existingDictionary != null)
                {
                    existing.Remove(existingDictionary);
                }
            }

            // Manual settings take priority; in automatic mode the DarkTheme setting is not read.
            if (!UserSettings.AutomaticTheme)
            {
                if (UserSettings.DarkTheme)
                { Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Add(new DarkTheme()); }
                else
                {
                    Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Add(new MyAppTheme());
                }
            }
            else
            {

                // Hours 7 through 18 get LightTheme; at 19:00 and before 07:00 DarkTheme is added
                // instead. DateTime.Now is the device's local time.
                if (DateTime.Now.Hour >= 7 && DateTime.Now.Hour < 19) { Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Add(new LightTheme()); }
                else { Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Add(new DarkTheme()); }
            }


        }
    }
}
