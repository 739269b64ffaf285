/*
 * Builds list-cell templates for the reservation page: each factory wraps a new item view in a
 * ViewCell, padded by a shared Thickness resource looked up on the page, then on the application.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Housing
{
    public partial class ReservationRequestsPage : ContentPage
    {
        private const string MainWrapperPaddingKey = "MainWrapperPadding";

        private DataTemplate CreateReservationRequestItemTemplate()
        {
            // The lambda runs per created cell, so the padding is read then, not when the template
            // is built.
            return new DataTemplate(() =>
            {
                var item = new ReservationRequestItemTemplate();
                item.Padding = FindMainWrapperPadding();
                return new ViewCell { View = item };
            });
        }

        private DataTemplate CreateMyReservationItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var item = new MyReservationItemTemplate();
                item.Padding = FindMainWrapperPadding();
                return new ViewCell { View = item };
            });
        }

        private Thickness FindMainWrapperPadding()
        {
            object value;
            // Page resources win over application ones; a non-Thickness value under the key is
            // skipped.
            if (Resources != null && Resources.TryGetValue(MainWrapperPaddingKey, out value) && value is Thickness)
                return (Thickness)value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(MainWrapperPaddingKey, out value) && value is Thickness)
                return (Thickness)value;
            // With no match anywhere, items get zero padding.
            return default(Thickness);
        }
    }
}
