/*
 * Keeps the theme and layout-direction switches of a settings screen in step with UserSettings and
 * with the app's merged resource dictionaries. The constructor sets the properties through their
 * setters, so those setters run straight away. When set true, each theme setter turns the other
 * one off. Both theme setters end by calling SetThemeMode. The direction setters swap the layout
 * only when the requested direction differs from the current one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamanimation;
using UXDivers.Grial;

namespace Housing
{
    public class SettingViewModel : ObservableObject
    {
        bool _isBusy;

        bool _automaticTheme;
        bool _darkTheme;
        bool _isLTR;
        bool _isRTL;
        public SettingViewModel() : base(true)
        {
            // These assignments go through the setters, which write back to UserSettings and apply
            // a theme. With automatic on, DarkTheme is forced off, so the stored dark flag already
            // reads false at the next check.
            if (UserSettings.AutomaticTheme)
            {
                AutomaticTheme = true;
            }
            else if(!UserSettings.AutomaticTheme)
            {
                AutomaticTheme = false;
            }
            if (UserSettings.DarkTheme)
            {
                DarkTheme = true;
            }
            else if(!UserSettings.DarkTheme)
            {
                DarkTheme = false;
            }
            // Only one direction flag is set here. It matches the current direction, so no swap
            // happens.
            if (CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.LeftToRight)
            {
                IsLTR = true;
            }
            else
            {
                IsRTL = true;
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public bool AutomaticTheme
        {
            get => _automaticTheme;
            set
            {
                SetProperty(ref _automaticTheme, value);
                UserSettings.AutomaticTheme = value;
                // Turning automatic on clears DarkTheme, and that setter also calls SetThemeMode,
                // so the theme is applied twice for one change.
                if (value)
                {
                    DarkTheme = false;

                }
                SetThemeMode();
            }
        }

        public bool DarkTheme
        {
            get => _darkTheme;
            set
            {
                SetProperty(ref _darkTheme, value);
                // Setting dark stores automatic mode as off; clearing it keeps automatic as it is.
                UserSettings.AutomaticTheme = !value && AutomaticTheme;
                UserSettings.DarkTheme = value;
                // Turning dark on sets AutomaticTheme to false. That nested setter receives false,
                // so the chain of setters stops after one step.
                if (value)
                {
                    AutomaticTheme = false;
                }
                SetThemeMode();
            }
        }

        public bool IsLTR
        {
            get => _isLTR;
            set
            {
                SetProperty(ref _isLTR, value);
                if (value)
                {
                    // Swaps only when the layout currently runs the other way. Clearing IsRTL
                    // first leaves just one flag true.
                    if (CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.RightToLeft)
                    {
                        IsRTL = false;
                        RtlSwapHelper.SwapDirection();
                    }

                }
            }
        }

        public bool IsRTL
        {
            get => _isRTL;
            set
            {
                SetProperty(ref _isRTL, value);
                if (value)
                {
                    // Mirrors IsLTR: clears IsLTR, then swaps away from left-to-right.
                    if (CultureSettings.LayoutDirectionService.LayoutDirection == UXDivers.Grial.LayoutDirection.LeftToRight)
                    {
                        IsLTR = false;
                        RtlSwapHelper.SwapDirection();
                    }

                }
            }
        }

        public void SetThemeMode()
        {

            ICollection<ResourceDictionary> mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries != null)
            {
                ResourceDictionary AppTheme = null;

                // Each matching dictionary overwrites the last, so only the last LightTheme or
                // DarkTheme found is removed.
                foreach (var dictionary in mergedDictionaries)
                {
                    if (dictionary is LightTheme || dictionary is Housing.DarkTheme)
                    {
                        AppTheme = dictionary;
                    }
                }
                if (AppTheme != null)
                {
                    mergedDictionaries.Remove(AppTheme);
                }
            }
            // Reads the stored UserSettings flags rather than the fields, so the values the
            // setters wrote decide the theme.
            if (!UserSettings.AutomaticTheme)
            {
                if (UserSettings.DarkTheme)
                {

                    Application.Current.Resources.MergedDictionaries.Add(new DarkTheme());
                }
                else
                {

                    Application.Current.Resources.MergedDictionaries.Add(new MyAppTheme());
                }
            }
            else
            {
                // In automatic mode the local hour decides: hour 18 (up to 18:59) gives
                // MyAppTheme, while hour 19 or hour 6 gives DarkTheme.
                if (DateTime.Now.Hour >= 7 && DateTime.Now.Hour < 19)
                {

                    Application.Current.Resources.MergedDictionaries.Add(new MyAppTheme());

                }
                else
                {

                    Application.Current.Resources.MergedDictionaries.Add(new DarkTheme());
                }
            }

        }
    }
}
