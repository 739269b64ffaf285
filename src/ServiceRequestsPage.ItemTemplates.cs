/*
 * Builds list-cell templates that wrap an item view in a ViewCell with padding resolved from
 * resources, checked on the page first, then the application.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Housing
{
	public partial class ServiceRequestsPage : ContentPage
	{
		private DataTemplate CreateServiceRequestItemTemplate()
		{
			// The lambda runs for each new cell, so padding is looked up again per cell.
			return new DataTemplate(() => new ViewCell
			{
				View = new ServiceRequestItemTemplate
				{
					Padding = GetMainWrapperPadding()
				}
			});
		}

		private DataTemplate CreateMyServiceItemTemplate()
		{
			return new DataTemplate(() => new ViewCell
			{
				View = new MyServiceItemTemplate
				{
					Padding = GetMainWrapperPadding()
				}
			});
		}

		private Thickness GetMainWrapperPadding()
		{
			object value;
			// A page-level value wins over an application-level one.
			if (Resources != null && Resources.TryGetValue("MainWrapperPadding", out value) && value is Thickness)
			{
				return (Thickness)value;
			}
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue("MainWrapperPadding", out value) && value is Thickness)
			{
				return (Thickness)value;
			}
			// No Thickness found anywhere yields zero padding on all sides.
			return default(Thickness);
		}
	}
}
