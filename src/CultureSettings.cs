/*
 * Keeps the app's culture and its left-to-right or right-to-left theme in step. Initialize stores
 * the supported cultures and must run before any support check. Culture changes are routed through
 * the CultureInfo overload of UpdateLayoutDirectionDictionary, which reads the direction and then
 * swaps the theme dictionary on the main thread. Both platform services are fetched lazily from
 * DependencyService and cached.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using UXDivers.Grial;

namespace Housing
{
    public static class CultureSettings
    {
        static ICultureService _CultureService;
        static CultureInfo[] _SupportedCultures;
        static ILayoutDirectionService _LayoutDirectionService;

        public static IEnumerable<CultureInfo> SupportedCultures
        {
            get
            {
                return _SupportedCultures;
            }
        }

        public static ICultureService CultureService
        {
            get
            {
                if(_CultureService == null)
                    _CultureService = DependencyService.Get<ICultureServiceLocator>().Service;

                return _CultureService;
            }
        }

        public static ILayoutDirectionService LayoutDirectionService
        {
            get
            {
                if (_LayoutDirectionService == null)
                    _LayoutDirectionService = DependencyService.Get<ILayoutDirectionServiceLocator>().Service;

                return _LayoutDirectionService;
            }
        }

        public static void Initialize(params string[] supportedCultures)
        {
            _SupportedCultures = supportedCultures.Select(x => new CultureInfo(x)).ToArray();

            // The handler is attached before the fallback below, so a culture change raised during
            // SetCulture would already reach it.
            CultureService.CurrentCultureChanged += (sender, args) =>
            {
                UpdateLayoutDirectionDictionary(args.NewCulture);
            };

            var ci = CultureService.CurrentCulture;
            // An unsupported device culture falls back to "en". If "en" is not among the supported
            // names, SetCulture does nothing and no theme dictionary is applied here.
            if (!IsCultureSupported(ci))
            {
                SetCulture("en");
            }
            else
            {
                UpdateLayoutDirectionDictionary(ci);
            }
        }

        public static void SetCulture(string culture)
        {
            var ci = new CultureInfo(culture);
            if (IsCultureSupported(ci))
            {
                try
                {
                    // Whatever culture is chosen, dates use en-US formatting with a Gregorian
                    // calendar and numbers use invariant formatting, so only language and layout
                    // direction follow the culture. Any exception while assigning these is ignored
                    // and the change still goes ahead.
                    var fmt = new CultureInfo("en-US").DateTimeFormat;
                    ci.DateTimeFormat = fmt;
                    ci.DateTimeFormat.Calendar = new GregorianCalendar();
                    ci.NumberFormat = NumberFormatInfo.InvariantInfo;
                }
                catch
                {
                }

                CultureService.SimulateCultureChange(ci);
            }
        }

        public static bool IsCultureSupported(CultureInfo ci)
        {
            // A culture counts as supported if its own name or its parent's name matches, so
            // "fr-CA" passes when "fr" was given to Initialize.
            return _SupportedCultures.Any(x => x.Name == ci.Name || x.Name == ci.Parent.Name);
        }

        internal static void UpdateLayoutDirectionDictionary(bool isRtl)
        {
            var resDict = Application.Current.Resources.MergedDictionaries;
            if (resDict != null)
            {
                ResourceDictionary currentTheme = null;
                // If several theme dictionaries are merged, only the last LTR or RTL one found is
                // removed.
                foreach (var dict in resDict)
                {
                    if (dict is LTRTheme || dict is RTLTheme)
                        currentTheme = dict;
                }

                if (currentTheme != null)
                    resDict.Remove(currentTheme);
            }

            if (isRtl)
                Application.Current.Resources.MergedDictionaries.Add(new RTLTheme());
            else
                Application.Current.Resources.MergedDictionaries.Add(new LTRTheme());
        }

        static void UpdateLayoutDirectionDictionary(CultureInfo ci)
        {
            if (IsCultureSupported(ci))
            {
                var layoutDir = LayoutDirectionService.ReadCultureLayoutDirection(ci);
                var isRtl = layoutDir == LayoutDirection.RightToLeft;
                // Theme dictionaries and layout direction are UI state, so they are changed on the
                // main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UpdateLayoutDirectionDictionary(isRtl);

                    var resolveValue = isRtl ? LayoutDirection.RightToLeft : LayoutDirection.LeftToRight;
                    LayoutDirectionService.SimulateLayoutDirectionChange(resolveValue);
                });
            }
        }
    }
}
