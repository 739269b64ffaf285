// Stand-in for the popup plugin's PopupNavigation: keeps the stack of open popups (the top one is the last).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> stack = new List<PopupPage>();

        /// <summary>
        /// The open popups, bottom first: the screen shows the last one.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        /// <summary>
        /// Shows the popup above everything, under the application so its resources resolve.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            if (stack.Contains(page))
                throw new InvalidOperationException("The popup is already open.");
            stack.Add(page);
            page.Parent = Application.Current;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the top popup.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                return Task.FromException(new IndexOutOfRangeException("No popup is open."));
            return RemovePageAsync(stack[stack.Count - 1], animate);
        }

        /// <summary>
        /// Closes every open popup, the top one first.
        /// </summary>
        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                await PopAsync(animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page))
                return Task.FromException(new InvalidOperationException("The popup is not open."));
            page.SendDisappearing();
            page.Parent = null;
            return Task.CompletedTask;
        }
    }
}
