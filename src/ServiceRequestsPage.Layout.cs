/*
 * Builds the service requests page in code. It loads tab styles into the page resources, then
 * fills the page with a tab control placed at the bottom whose selected index is two-way bound to
 * TabIndex on the binding context. Both tabs come from the same helper and differ only in the list
 * property they bind to, their caption key, tap handler and item template. Each tab layers a
 * curved header image, a header with back icon and title, the list, an empty-state panel, a round
 * add button and a busy overlay. Style lookups go through FindStaticResource, so the page
 * dictionary must be loaded before any style is read.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

using Housing.Views;
using Refit;

using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Housing
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ServiceRequestsPage : ContentPage
  {
    private void InitializeComponent()
    {
      Resources = new ResourceDictionary();
      Resources.SetAndLoadSource(
        new Uri("/Styles/TabControl/AndroidTabResources.xaml", UriKind.RelativeOrAbsolute),
        "Styles/TabControl/AndroidTabResources.xaml",
        typeof(ServiceRequestsPage).GetTypeInfo().Assembly,
        null);

      NavigationPage.SetHasNavigationBar(this, false);
      SetBinding(TitleProperty, ProvideBinding(new TranslateExtension { Key = "PageTitleServiceRequest" }));
      SetDynamicResource(BackgroundColorProperty, "MainWrapperBackgroundColor");

      var tabControl = new TabControl();
      tabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "AccentColor");
      tabControl.SetDynamicResource(TabControl.TabContentBackgroundColorProperty, "BasePageColor");
      tabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Bottom);
      tabControl.Style = (Style)FindStaticResource("AndroidTabStyle");
      tabControl.SetBinding(TabControl.SelectedIndexProperty, new Binding("TabIndex", BindingMode.TwoWay));

      tabControl.Tabs.Add(CreateRequestsTab(
        "WaitingRequestList",
        "StringWaitingRequests",
        WaitingRequestListView_ItemTapped,
        CreateServiceRequestItemTemplate()));

      tabControl.Tabs.Add(CreateRequestsTab(
        "MyRequestList",
        "StringMyRequests",
        MyRequestListView_ItemTapped,
        CreateMyServiceItemTemplate()));

      SetValue(ContentProperty, tabControl);
    }

    private TabItem CreateRequestsTab(string listPath, string textKey, EventHandler<ItemTappedEventArgs> itemTapped, DataTemplate itemTemplate)
    {
      var tab = new TabItem();
      // The badge binds to Count of the same property the list shows, so the object at listPath
      // must expose Count for the badge to show a number.
      tab.SetBinding(TabItem.BadgeTextProperty, listPath + ".Count");
      tab.SetValue(TabItem.IconTextProperty, "\uE969");
      tab.SetBinding(TabItem.TextProperty, ProvideBinding(new TranslateExtension { Key = textKey }));

      // The AbsoluteLayout root lets the busy overlay, added last, sit on top of the page grid.
      // Both use bounds (0,0,1,1) with All flags, which means full width and height.
      var root = new AbsoluteLayout();

      var pageGrid = new Grid { RowSpacing = 0 };
      AbsoluteLayout.SetLayoutFlags(pageGrid, AbsoluteLayoutFlags.All);
      AbsoluteLayout.SetLayoutBounds(pageGrid, new Rectangle(0, 0, 1, 1));
      // Row 0 is a fixed 200-unit band for the curved mask image, and row 1 takes the remaining
      // height.
      pageGrid.RowDefinitions.Add(new RowDefinition { Height = 200 });
      pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
      pageGrid.Children.Add(new Image { Source = "curvedMask.png", Aspect = Aspect.Fill });

      var contentGrid = new Grid
      {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand,
        RowSpacing = 20,
        Padding = new Thickness(0, 40, 0, 0)
      };
      // Spanning both rows puts the header over the mask image rather than below it, and the
      // 40-unit top padding pushes it down from the top edge.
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

      var backIcon = new Label { FontSize = 30 };
      backIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
      backIcon.SetDynamicResource(Label.TextProperty, "MainMenuChevronIcon");
      backIcon.Style = (Style)FindStaticResource("FontIconFill");
      backIcon.SetDynamicResource(Label.HorizontalTextAlignmentProperty, "LayoutDirectionHorizontalTextAlignment");
      backIcon.VerticalTextAlignment = TextAlignment.Center;
      var backTap = new TapGestureRecognizer();
      backTap.Tapped += OnBackIconTapped;
      backIcon.GestureRecognizers.Add(backTap);
      header.Children.Add(backIcon);

      var titleLabel = new Label();
      titleLabel.SetBinding(Label.TextProperty, ProvideBinding(new TranslateExtension { Key = "PageTitleServiceRequest" }));
      // InputTransparent lets taps pass through the title, which stretches across the header width
      // left over after the back icon.
      titleLabel.InputTransparent = true;
      // Phones get 16 and tablets 20. Any other idiom falls back to the label default.
      titleLabel.FontSize = OnIdiomFontSize(16, 20);
      titleLabel.VerticalTextAlignment = TextAlignment.Center;
      titleLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
      titleLabel.HorizontalTextAlignment = TextAlignment.Center;
      titleLabel.Style = (Style)FindStaticResource("LabelBoldStyle");
      titleLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
      header.Children.Add(titleLabel);

      contentGrid.Children.Add(header);

      // Request list
      var listGrid = new Grid();
      // The list, the empty panel and the add button all sit in row 1 of contentGrid, stacked in
      // the order added. The empty panel therefore draws over the list, and the button draws over
      // both.
      Grid.SetRow(listGrid, 1);
      listGrid.Style = (Style)FindStaticResource("ResponsiveLandscapeMarginStyle");

      var listView = new ListView();
      listView.SetBinding(ListView.ItemsSourceProperty, listPath);
      listView.SeparatorVisibility = SeparatorVisibility.None;
      listView.BackgroundColor = Color.Transparent;
      listView.HasUnevenRows = true;
      // The caller's handler is attached here, so each tab's list reports taps to its own page
      // method.
      listView.ItemTapped += itemTapped;
      listView.ItemTemplate = itemTemplate;
      listGrid.Children.Add(listView);

      contentGrid.Children.Add(listGrid);

      // Empty state
      var emptyGrid = new Grid();
      Grid.SetRow(emptyGrid, 1);
      // Visibility comes from the list's Count through the converter taken from resources, using
      // the same path as the badge.
      emptyGrid.SetBinding(VisualElement.IsVisibleProperty,
        new Binding(listPath + ".Count", converter: (IValueConverter)FindStaticResource("zeroOrNullConverte")));
      emptyGrid.VerticalOptions = LayoutOptions.FillAndExpand;
      emptyGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
      emptyGrid.BackgroundColor = Color.Transparent;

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

      var noResultsLabel = new Label();
      noResultsLabel.SetBinding(Label.TextProperty, ProvideBinding(new TranslateExtension { Key = "StringNoResults" }));
      // Font size varies with orientation and idiom, from 16 on a portrait phone to 22 on a
      // landscape tablet.
      noResultsLabel.SetBinding(Label.FontSizeProperty, ProvideBinding(new OnOrientationDouble
      {
        PortraitPhone = 16,
        LandscapePhone = 18,
        PortraitTablet = 20,
        LandscapeTablet = 22
      }));
      noResultsLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
      noResultsLabel.HorizontalTextAlignment = TextAlignment.Center;
      noResultsLabel.SetDynamicResource(Label.TextColorProperty, "BaseTextColor");
      emptyStack.Children.Add(noResultsLabel);

      emptyGrid.Children.Add(emptyStack);
      contentGrid.Children.Add(emptyGrid);

      // New request button
      var newRequestButton = new Grid();
      Grid.SetRow(newRequestButton, 1);
      newRequestButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "AccentColor");
      newRequestButton.WidthRequest = 60;
      newRequestButton.HeightRequest = 60;
      // A corner radius of 30 on a 60 by 60 square is half the side, which renders the button as a
      // circle.
      newRequestButton.SetValue(UXDivers.Grial.Effects.CornerRadiusProperty, 30d);
      newRequestButton.VerticalOptions = LayoutOptions.End;
      newRequestButton.SetDynamicResource(View.HorizontalOptionsProperty, "LayoutDirectionInverseHorizontalOptions");
      // Portrait gives a 20-unit margin on all sides. Landscape gives 100 on the left and right
      // and none on the top and bottom, moving the button further inward.
      newRequestButton.SetBinding(View.MarginProperty, ProvideBinding(new OnOrientationThickness
      {
        Portrait = new Thickness(20),
        Landscape = new Thickness(100, 0)
      }));
      newRequestButton.SetValue(UXDivers.Grial.Effects.ShadowProperty, true);
      AbsoluteLayout.SetLayoutFlags(newRequestButton, AbsoluteLayoutFlags.PositionProportional);
      AbsoluteLayout.SetLayoutBounds(newRequestButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

      var newRequestTap = new TapGestureRecognizer();
      // The tap runs OnNewRequestCommand from the binding context instead of a code-behind
      // handler.
      newRequestTap.SetBinding(TapGestureRecognizer.CommandProperty, "OnNewRequestCommand");
      newRequestButton.GestureRecognizers.Add(newRequestTap);

      var plusIcon = new Label();
      plusIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
      plusIcon.FontSize = 24;
      plusIcon.Text = "\uE9D1";
      plusIcon.Style = (Style)FindStaticResource("FontIconFill");
      plusIcon.HorizontalTextAlignment = TextAlignment.Center;
      plusIcon.VerticalTextAlignment = TextAlignment.Center;
      newRequestButton.Children.Add(plusIcon);

      contentGrid.Children.Add(newRequestButton);

      pageGrid.Children.Add(contentGrid);
      root.Children.Add(pageGrid);

      // Busy overlay
      var busyOverlay = new Grid();
      AbsoluteLayout.SetLayoutFlags(busyOverlay, AbsoluteLayoutFlags.All);
      AbsoluteLayout.SetLayoutBounds(busyOverlay, new Rectangle(0, 0, 1, 1));
      // IsBusy on the binding context drives both the shim and the spinner. While it is true, the
      // overlay covers the whole tab above the list and the button.
      busyOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
      busyOverlay.SetDynamicResource(VisualElement.BackgroundColorProperty, "DialogsShimBackgroundColor");
      busyOverlay.HorizontalOptions = LayoutOptions.FillAndExpand;
      busyOverlay.VerticalOptions = LayoutOptions.FillAndExpand;

      var busyIndicator = new ActivityIndicator
      {
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Center
      };
      busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
      busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
      busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "AccentColor");
      busyOverlay.Children.Add(busyIndicator);

      root.Children.Add(busyOverlay);

      tab.SetValue(TabItem.ContentProperty, root);
      return tab;
    }

    /// <summary>
    /// Looks up a key in the page's own dictionary first and then in the application's resources,
    /// so a page entry overrides an application entry with the same key.
    /// </summary>
    private object FindStaticResource(string key)
    {
      if (Resources != null && Resources.TryGetValue(key, out var value))
      {
        return value;
      }

      return Application.Current.Resources[key];
    }

    private static BindingBase ProvideBinding(object extension)
    {
      // The extension must implement IMarkupExtension<Binding>, otherwise the cast throws
      // InvalidCastException. The result is used directly as the binding for the target property.
      return ((IMarkupExtension<Binding>)extension).ProvideValue(null);
    }

    private static double OnIdiomFontSize(double phone, double tablet)
    {
      switch (Device.Idiom)
      {
        case TargetIdiom.Phone:
          return phone;
        case TargetIdiom.Tablet:
          return tablet;
        default:
          // Any idiom other than phone or tablet uses FontSizeProperty's declared default value,
          // unboxed to double.
          return (double)Label.FontSizeProperty.DefaultValue;
      }
    }
  }
}
