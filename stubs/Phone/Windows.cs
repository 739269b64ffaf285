// Stand-in for the phone's window stack: the modal pages shown over the application's main page.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The navigation behind Application.NavigationProxy: keeps the modal stack (top last). Plain pushes
    /// need a NavigationPage, as on Android.
    /// </summary>
    sealed class Windows : INavigation
    {
        readonly List<Page> modals = new List<Page>();

        public IReadOnlyList<Page> ModalStack => modals;

        public IReadOnlyList<Page> NavigationStack => Array.Empty<Page>();

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        /// <summary>
        /// Here animated is ignored, the task completes at once and no Appearing or Disappearing
        /// event is raised. On a device, Xamarin.Forms animates the page in unless animated is
        /// false, and raises both events.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            modals.Add(page);
            if (page.Navigation is NavigationProxy proxy && proxy.Inner == null)
                proxy.Inner = this;
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            if (modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because there is no modal page.");
            var top = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            return Task.FromResult(top);
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated) => throw NotGlobal();

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated) => throw NotGlobal();

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated) => throw NotGlobal();

        public void InsertPageBefore(Page page, Page before) => throw NotGlobal();

        public void RemovePage(Page page) => throw NotGlobal();

        static Exception NotGlobal() =>
            new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
    }
}
