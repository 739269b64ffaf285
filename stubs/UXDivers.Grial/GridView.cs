// Stand-in for the Grial UI kit's GridView: lays out one view per item, made from the item template, in ColumnCount columns.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    public class GridView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(GridView), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(GridView), null, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty ColumnCountProperty =
            BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(GridView), 1, propertyChanged: OnLayoutChanged);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var grid = (GridView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= grid.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += grid.OnCollectionChanged;
            grid.Build();
        }

        static void OnLayoutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((GridView)bindable).Build();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Build();
        }

        void Build()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();

            var columns = ColumnCount < 1 ? 1 : ColumnCount;
            for (var i = 0; i < columns; i++)
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            if (ItemsSource == null || ItemTemplate == null)
                return;

            var index = 0;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null)
                    continue;

                if (index % columns == 0)
                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                view.BindingContext = item;
                SetRow(view, index / columns);
                SetColumn(view, index % columns);
                Children.Add(view);
                index++;
            }
        }
    }
}
