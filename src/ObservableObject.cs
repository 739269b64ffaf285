/*
 * Subclasses route their property setters through SetProperty, which compares with the default
 * equality comparer, so assigning an equal value raises no event. Passing true to the constructor
 * hooks a handler onto the shared culture service, so an overridden OnCultureChanged runs on every
 * later culture change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Housing
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged from SetProperty and, when asked, calls
    /// OnCultureChanged whenever the app's culture changes.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableObject(bool listenCultureChanges)
        {
            if (listenCultureChanges)
            {
                // The handler takes the new culture from the event args and passes it on. The base
                // OnCultureChanged does nothing, so only subclasses that override it react.
                CultureSettings.CultureService.CurrentCultureChanged += (sender, args) => OnCultureChanged(args.NewCulture);
            }
        }

        protected virtual void OnCultureChanged(CultureInfo culture)
        {
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values return false without assigning or notifying. For example, setting
            // IsBusy to true twice raises one event. Setters that do more work after the call, as
            // SearchText does, still do it.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
