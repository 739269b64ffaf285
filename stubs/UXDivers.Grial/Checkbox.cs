// Stand-in for the Grial UI kit's Checkbox: content that flips IsChecked when tapped.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    public class Checkbox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(Checkbox), false, BindingMode.TwoWay);

        public Checkbox()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, args) => IsChecked = !IsChecked;
            GestureRecognizers.Add(tap);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
    }
}
