// Stand-in for the Grial UI kit's TabControl: a strip of tab headers and the selected tab's content.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// Every tab's content stays in the control (so each gets the control's BindingContext); only
    /// the selected one is visible. Tapping a header selects its tab.
    /// </summary>
    [ContentProperty(nameof(Tabs))]
    public class TabControl : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabControl), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((TabControl)b).UpdateSelection());

        public static readonly BindableProperty TabStripPlacementProperty =
            BindableProperty.Create(nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabControl), TabStripPlacement.Top,
                propertyChanged: (b, o, n) => ((TabControl)b).PlaceStrip());

        public static readonly BindableProperty TabStripBackgroundColorProperty =
            BindableProperty.Create(nameof(TabStripBackgroundColor), typeof(Color), typeof(TabControl), Color.Default,
                propertyChanged: (b, o, n) => ((TabControl)b)._strip.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabContentBackgroundColorProperty =
            BindableProperty.Create(nameof(TabContentBackgroundColor), typeof(Color), typeof(TabControl), Color.Default,
                propertyChanged: (b, o, n) => ((TabControl)b)._content.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabStripHeightProperty =
            BindableProperty.Create(nameof(TabStripHeight), typeof(double), typeof(TabControl), -1d,
                propertyChanged: (b, o, n) => ((TabControl)b)._strip.HeightRequest = (double)n);

        public static readonly BindableProperty TabStripStyleProperty =
            BindableProperty.Create(nameof(TabStripStyle), typeof(Style), typeof(TabControl), null,
                propertyChanged: (b, o, n) => ((TabControl)b)._strip.Style = (Style)n);

        public static readonly BindableProperty TabItemStyleProperty =
            BindableProperty.Create(nameof(TabItemStyle), typeof(Style), typeof(TabControl), null,
                propertyChanged: (b, o, n) => ((TabControl)b).Rebuild());

        public static readonly BindableProperty TabItemControlTemplateProperty =
            BindableProperty.Create(nameof(TabItemControlTemplate), typeof(ControlTemplate), typeof(TabControl), null,
                propertyChanged: (b, o, n) => ((TabControl)b).Rebuild());

        public static readonly BindableProperty AnimateTransitionProperty =
            BindableProperty.Create(nameof(AnimateTransition), typeof(bool), typeof(TabControl), false);

        /// <summary>Header template used when no TabItemControlTemplate is set: the tab's text.</summary>
        static readonly ControlTemplate DefaultTabTemplate = new ControlTemplate(() =>
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 12) };
            label.SetBinding(Label.TextProperty, new Binding(nameof(TabItem.Text), source: RelativeBindingSource.TemplatedParent));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TabItem.CurrentTextColor), source: RelativeBindingSource.TemplatedParent));
            return label;
        });

        readonly ObservableCollection<TabItem> _tabs = new ObservableCollection<TabItem>();
        readonly Grid _root = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        readonly Grid _strip = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        readonly Grid _content = new Grid();
        readonly List<ContentView> _hosts = new List<ContentView>();

        public TabControl()
        {
            _tabs.CollectionChanged += OnTabsChanged;
            _root.Children.Add(_strip);
            _root.Children.Add(_content);
            PlaceStrip();
            Content = _root;
        }

        public IList<TabItem> Tabs => _tabs;

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public Color TabContentBackgroundColor
        {
            get => (Color)GetValue(TabContentBackgroundColorProperty);
            set => SetValue(TabContentBackgroundColorProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public Style TabStripStyle
        {
            get => (Style)GetValue(TabStripStyleProperty);
            set => SetValue(TabStripStyleProperty, value);
        }

        public Style TabItemStyle
        {
            get => (Style)GetValue(TabItemStyleProperty);
            set => SetValue(TabItemStyleProperty, value);
        }

        public ControlTemplate TabItemControlTemplate
        {
            get => (ControlTemplate)GetValue(TabItemControlTemplateProperty);
            set => SetValue(TabItemControlTemplateProperty, value);
        }

        /// <summary>Kept as a value; switching tabs here is immediate.</summary>
        public bool AnimateTransition
        {
            get => (bool)GetValue(AnimateTransitionProperty);
            set => SetValue(AnimateTransitionProperty, value);
        }

        void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (TabItem tab in e.OldItems)
                    tab.PropertyChanged -= OnTabPropertyChanged;
            }
            if (e.NewItems != null)
            {
                foreach (TabItem tab in e.NewItems)
                {
                    tab.PropertyChanged += OnTabPropertyChanged;
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, a) =>
                    {
                        var index = _tabs.IndexOf(tab);
                        if (index >= 0 && tab.IsEnabled)
                            SelectedIndex = index;
                    };
                    tab.GestureRecognizers.Add(tap);
                }
            }
            Rebuild();
        }

        void OnTabPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TabItem.ContentProperty.PropertyName)
                Rebuild();
        }

        void PlaceStrip()
        {
            var top = TabStripPlacement == TabStripPlacement.Top;
            _root.RowDefinitions.Clear();
            _root.RowDefinitions.Add(new RowDefinition { Height = top ? GridLength.Auto : GridLength.Star });
            _root.RowDefinitions.Add(new RowDefinition { Height = top ? GridLength.Star : GridLength.Auto });
            Grid.SetRow(_strip, top ? 0 : 1);
            Grid.SetRow(_content, top ? 1 : 0);
        }

        void Rebuild()
        {
            foreach (var host in _hosts)
                host.Content = null;
            _hosts.Clear();
            _strip.Children.Clear();
            _strip.ColumnDefinitions.Clear();
            _content.Children.Clear();

            for (var i = 0; i < _tabs.Count; i++)
            {
                var tab = _tabs[i];
                if (TabItemStyle != null)
                    tab.Style = TabItemStyle;
                tab.ControlTemplate = TabItemControlTemplate ?? DefaultTabTemplate;

                _strip.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Grid.SetColumn(tab, i);
                _strip.Children.Add(tab);

                var host = new ContentView { Content = tab.Content };
                _hosts.Add(host);
                _content.Children.Add(host);
            }
            UpdateSelection();
        }

        void UpdateSelection()
        {
            for (var i = 0; i < _tabs.Count; i++)
            {
                var selected = i == SelectedIndex;
                _tabs[i].IsSelected = selected;
                _hosts[i].IsVisible = selected;
            }
        }
    }
}
