/*
 * Adds a toolbar button that toggles the app between left-to-right and right-to-left layout.
 * Initialize must run first: it creates the button, records the current culture and the first
 * supported culture with the opposite direction as the pair to swap between, sets the icon, wires
 * the click to SwapDirection and subscribes to layout direction changes. SwapDirection switches
 * culture when both of the pair are known, or flips the layout direction dictionary directly
 * otherwise, then refreshes the icon. The icon names the direction opposite the current one.
 */
using System;
using System.Linq;
using UXDivers.Grial;
using Xamarin.Forms;

namespace Housing
{
    public static class RtlSwapHelper
    {
        //===========================================================================
        #region Vars & Consts
        //===========================================================================
        static ToolbarItem _SwapToolbarItem;

        //we need to cache the found pair of cultures
        static string _ltrCulture = null;
        /// <summary>
        /// Stays null when the current culture is null or no supported culture has the opposite
        /// direction; SwapDirection then flips the direction without changing culture.
        /// </summary>
        static string _rtlCulture = null;
        #endregion

        public static void Initialize(Page mainPage)
        {
            //Initialize_ToolbarItems
            _SwapToolbarItem = new ToolbarItem();
            var currentCulture = CultureSettings.CultureService.CurrentCulture;
            var currentdirection = CultureSettings.LayoutDirectionService.ReadCultureLayoutDirection(currentCulture);
            // First supported culture whose direction differs; null when every supported culture
            // shares the current direction.
            var oppositeCulture = CultureSettings.SupportedCultures.FirstOrDefault(x => CultureSettings.LayoutDirectionService.ReadCultureLayoutDirection(x) != currentdirection);
            if (currentdirection == LayoutDirection.LeftToRight)
            {
                _ltrCulture = currentCulture?.Name;
                _rtlCulture = oppositeCulture?.Name;
            }
            else
            {
                _rtlCulture = currentCulture?.Name;
                _ltrCulture = oppositeCulture?.Name;
            }
            // Sets the icon from the direction in effect now, before the button is added to the
            // page.
            UpdateItem();

            _SwapToolbarItem.Clicked += (sender, args) => SwapDirection();
            mainPage.ToolbarItems.Add(_SwapToolbarItem);

            // Keeps the icon in step when the direction changes elsewhere; each call to Initialize
            // adds another button and another subscription, so call it once per main page.
            CultureSettings.LayoutDirectionService.LayoutDirectionChanged += LayoutDirectionChanged;
        }

        //===========================================================================
        #region Bindable Methods
        //===========================================================================
        public static void SwapDirection()
        {
            //Update the pair of cultures
            if (_rtlCulture == null || _ltrCulture == null)
            {
                //neutral culture detected!
                //swap manually using default direction
                CultureSettings.UpdateLayoutDirectionDictionary(CultureSettings.LayoutDirectionService.LayoutDirection == LayoutDirection.LeftToRight);
            }
            else
            {
                //culture detected switch cultures
                if (CultureSettings.LayoutDirectionService.LayoutDirection == LayoutDirection.LeftToRight)
                    CultureSettings.SetCulture(_rtlCulture);
                else
                    CultureSettings.SetCulture(_ltrCulture);
            }

            //Update the icon
            UpdateItem();
        }
        #endregion

        //===========================================================================
        #region Private Methods
        //===========================================================================
        private static void UpdateItem()
        {
            // For example, a left-to-right layout shows RTL_icon.png. Throws
            // NullReferenceException if reached before Initialize has created the item, as through
            // a direct SwapDirection call.
            _SwapToolbarItem.IconImageSource = CultureSettings.LayoutDirectionService.LayoutDirection == LayoutDirection.LeftToRight
                ? "RTL_icon.png" : "LTR_icon.png";
        }
        #endregion

        //===========================================================================
        #region Event Handlers
        //===========================================================================
        private static void LayoutDirectionChanged(object sender, EventArgs e)
        {
            UpdateItem();
        }
        #endregion
    }
}
