/*
 * Builds the housing reservation requests screen in code rather than XAML. A bottom-placed tab
 * control holds two tabs, and its selected index is bound two-way to TabIndex. CreateRequestsTab
 * builds the same layout for each tab from a list property path, a translation key, a tap handler
 * and an item template. That layout is a curved header with a back icon and title, the list, an
 * empty-state panel, a floating new-request button and a busy overlay. GetStaticResource resolves
 * styles and converters by key, first from the page's resources and then from the application's.
 * Translate turns a key into a localized text binding.
 */
using System;
using System.Reflection;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
	public partial class ReservationRequestsPage : ContentPage
	{
		/// <summary>
		/// Resources is assigned before anything else because GetStaticResource reads it, and the
		/// AndroidTabStyle lookup below depends on the loaded dictionary. The waiting-requests tab
		/// is added first, so it gets index 0, and the page's own requests get index 1; these are
		/// the values the TabIndex binding moves between.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ResourceDictionary();
			resources.SetAndLoadSource(
				new Uri("/Styles/TabControl/AndroidTabResources.xaml", UriKind.RelativeOrAbsolute),
				"Styles/TabControl/AndroidTabResources.xaml",
				typeof(ReservationRequestsPage).GetTypeInfo().Assembly,
				null);
			Resources = resources;

			NavigationPage.SetHasNavigationBar(this, false);
			SetBinding(TitleProperty, Translate("PageTitleHousingReservationRequest"));
			SetDynamicResource(BackgroundColorProperty, "MainWrapperBackgroundColor");

			var tabControl = new TabControl();
			tabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "AccentColor");
			tabControl.SetDynamicResource(TabControl.TabContentBackgroundColorProperty, "BasePageColor");
			tabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Bottom);
			tabControl.Style = (Style)GetStaticResource("AndroidTabStyle");
			tabControl.SetBinding(TabControl.SelectedIndexProperty, new Binding("TabIndex", BindingMode.TwoWay));

			tabControl.Tabs.Add(CreateRequestsTab(
				"WaitingRequestList",
				"StringWaitingRequests",
				WaitingRequestListView_ItemTapped,
				CreateReservationRequestItemTemplate()));
			tabControl.Tabs.Add(CreateRequestsTab(
				"MyRequestList",
				"StringMyRequests",
				MyRequestListView_ItemTapped,
				CreateMyReservationItemTemplate()));

			Content = tabControl;
		}

		/// <summary>
		/// listPath drives three bindings: the badge, the list's items and the empty-state
		/// visibility. For example, "MyRequestList" binds the badge to "MyRequestList.Count", the
		/// ListView to "MyRequestList", and the empty panel's visibility to the same count.
		/// </summary>
		private TabItem CreateRequestsTab(string listPath, string textKey, EventHandler<ItemTappedEventArgs> itemTapped, DataTemplate itemTemplate)
		{
			var tab = new TabItem();
			tab.SetBinding(TabItem.BadgeTextProperty, new Binding(listPath + ".Count"));
			tab.SetValue(TabItem.IconTextProperty, "\uE969");
			tab.SetBinding(TabItem.TextProperty, Translate(textKey));

			var backgroundGrid = new Grid { RowSpacing = 0 };
			AbsoluteLayout.SetLayoutFlags(backgroundGrid, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(backgroundGrid, new Rectangle(0, 0, 1, 1));
			// Row 0 is fixed at 200 units and holds the mask image, which sits in row 0 by
			// default. The star row takes the remaining height.
			backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(200) });
			backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			backgroundGrid.Children.Add(new Image { Source = "curvedMask.png", Aspect = Aspect.Fill });

			var contentGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 20,
				Padding = new Thickness(0, 40, 0, 0)
			};
			// Spanning both rows lets the content sit on top of the mask image instead of below
			// it, with the header drawn over the curved area.
			Grid.SetRowSpan(contentGrid, 2);
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			// Header with back icon and title
			var header = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness(20),
				VerticalOptions = LayoutOptions.Start
			};

			var backIcon = new Label
			{
				FontSize = 30,
				Style = (Style)GetStaticResource("FontIconFill"),
				VerticalTextAlignment = TextAlignment.Center
			};
			backIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
			backIcon.SetDynamicResource(Label.TextProperty, "MainMenuChevronIcon");
			backIcon.SetDynamicResource(Label.HorizontalTextAlignmentProperty, "LayoutDirectionHorizontalTextAlignment");
			var backTap = new TapGestureRecognizer();
			backTap.Tapped += OnBackIconTapped;
			backIcon.GestureRecognizers.Add(backTap);
			header.Children.Add(backIcon);

			var title = new Label
			{
				InputTransparent = true,
				FontSize = new OnIdiom<double> { Phone = 16, Tablet = 20 },
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				Style = (Style)GetStaticResource("LabelBoldStyle")
			};
			title.SetBinding(Label.TextProperty, Translate("PageTitleHousingReservationRequest"));
			title.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
			header.Children.Add(title);
			contentGrid.Children.Add(header);

			// Request list
			var listContainer = new Grid { Style = (Style)GetStaticResource("ResponsiveLandscapeMarginStyle") };
			// The list, the empty-state panel and the new-request button all share row 1. Children
			// added later are drawn above earlier ones.
			Grid.SetRow(listContainer, 1);
			var listView = new ListView
			{
				SeparatorVisibility = SeparatorVisibility.None,
				BackgroundColor = Color.Transparent,
				HasUnevenRows = true
			};
			listView.SetBinding(ListView.ItemsSourceProperty, new Binding(listPath));
			listView.ItemTapped += itemTapped;
			listView.ItemTemplate = itemTemplate;
			listContainer.Children.Add(listView);
			contentGrid.Children.Add(listContainer);

			// Empty state
			var emptyState = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};
			Grid.SetRow(emptyState, 1);
			// Visibility follows whatever the zeroOrNullConverte resource returns for the list's
			// Count. The panel is added after the list, so when it is visible it covers the list.
			emptyState.SetBinding(VisualElement.IsVisibleProperty, new Binding(listPath + ".Count", converter: (IValueConverter)GetStaticResource("zeroOrNullConverte")));

			var emptyStack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Spacing = 20
			};
			emptyStack.Children.Add(new Image
			{
				Source = "noRequest.png",
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			});

			var noResults = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center
			};
			noResults.SetBinding(Label.TextProperty, Translate("StringNoResults"));
			var noResultsFontSize = new OnOrientationDouble
			{
				PortraitPhone = 16,
				LandscapePhone = 18,
				PortraitTablet = 20,
				LandscapeTablet = 22
			};
			// The font size is bound rather than assigned, so it follows orientation and device
			// type. For example, a tablet in landscape gets 22 and a phone in portrait gets 16.
			noResults.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<Binding>)noResultsFontSize).ProvideValue(null));
			noResults.SetDynamicResource(Label.TextColorProperty, "BaseTextColor");
			emptyStack.Children.Add(noResults);
			emptyState.Children.Add(emptyStack);
			contentGrid.Children.Add(emptyState);

			// New request button
			var newRequestButton = new Grid
			{
				WidthRequest = 60,
				HeightRequest = 60,
				VerticalOptions = LayoutOptions.End
			};
			Grid.SetRow(newRequestButton, 1);
			newRequestButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "AccentColor");
			newRequestButton.SetValue(UXDivers.Grial.Effects.CornerRadiusProperty, 30d);
			newRequestButton.SetDynamicResource(View.HorizontalOptionsProperty, "LayoutDirectionInverseHorizontalOptions");
			var buttonMargin = new OnOrientationThickness
			{
				Portrait = new Thickness(20),
				Landscape = new Thickness(100, 0)
			};
			// The margin is also bound, so it switches between 20 on every side in portrait and
			// 100 horizontally in landscape.
			newRequestButton.SetBinding(View.MarginProperty, ((IMarkupExtension<Binding>)buttonMargin).ProvideValue(null));
			newRequestButton.SetValue(UXDivers.Grial.Effects.ShadowProperty, true);
			AbsoluteLayout.SetLayoutFlags(newRequestButton, AbsoluteLayoutFlags.PositionProportional);
			AbsoluteLayout.SetLayoutBounds(newRequestButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			var newRequestTap = new TapGestureRecognizer();
			// Tapping the button runs OnNewRequestCommand from the binding context, not a handler
			// on the page. The back icon and list taps use page event handlers instead.
			newRequestTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OnNewRequestCommand"));
			newRequestButton.GestureRecognizers.Add(newRequestTap);

			var plusIcon = new Label
			{
				FontSize = 24,
				Text = "\uE9D1",
				Style = (Style)GetStaticResource("FontIconFill"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			plusIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
			newRequestButton.Children.Add(plusIcon);
			contentGrid.Children.Add(newRequestButton);

			backgroundGrid.Children.Add(contentGrid);

			// backgroundGrid fills this AbsoluteLayout because of its proportional bounds of
			// 0,0,1,1 with AbsoluteLayoutFlags.All, which were set earlier.
			var layout = new AbsoluteLayout();
			layout.Children.Add(backgroundGrid);

			// Busy overlay
			var busyOverlay = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// The overlay and the spinner both follow IsBusy. Because the overlay is added after
			// the layout in the same grid cell, it is drawn over the whole tab while busy.
			busyOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
			busyOverlay.SetDynamicResource(VisualElement.BackgroundColorProperty, "DialogsShimBackgroundColor");

			var activityIndicator = new ActivityIndicator
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
			activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
			activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "AccentColor");
			busyOverlay.Children.Add(activityIndicator);

			var tabContent = new Grid();
			tabContent.Children.Add(layout);
			tabContent.Children.Add(busyOverlay);
			tab.SetValue(TabItem.ContentProperty, tabContent);

			return tab;
		}

		/// <summary>
		/// The page dictionary is searched first, so a page-level key overrides an
		/// application-level key with the same name. A key found in neither place yields null, and
		/// the callers' casts pass that on as a null style or converter.
		/// </summary>
		private object GetStaticResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Each call creates a new TranslateExtension and returns its binding, so every localized
		/// text, including the tab labels, gets its own binding instance.
		/// </summary>
		private static BindingBase Translate(string key)
		{
			return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
		}
	}
}
