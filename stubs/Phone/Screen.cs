// Stand-in for the phone's screen: what a page shows, line by line, and what each key press acts on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using UXDivers.Grial;
using Xamarin.Forms;

namespace Phone
{
    /// <summary>One thing on the screen: its printed line, the names it answers to and its tap.</summary>
    sealed class Spot
    {
        public string Kind;
        public string Line;
        public string Text;
        public string[] Names = Array.Empty<string>();
        public Element Element;
        public Action Tap;
        public int Number;
        public Label Caption;
    }

    /// <summary>Walks a page's visible elements in order.</summary>
    sealed class Screen
    {
        public readonly List<Spot> Spots = new List<Spot>();
        int items;
        int icons;

        public Screen(Page page)
        {
            // A navigation bar shows the toolbar items of the page and of the pages holding it.
            if (page?.Parent is NavigationPage && NavigationPage.GetHasNavigationBar(page))
                for (var holder = (Element)page; holder is Page p; holder = holder.Parent)
                    foreach (var item in p.ToolbarItems)
                    {
                        var name = item.Text ?? (item.IconImageSource as FileImageSource)?.File;
                        Add("tappable", $"[toolbar {name}]", item, name, ((IMenuItemController)item).Activate);
                    }
            Walk(page);
            // A label that names an input is printed with the input only.
            foreach (var caption in Spots.Where(s => s.Caption != null).Select(s => s.Caption).ToList())
                foreach (var spot in Spots.Where(s => s.Element == caption && s.Kind == "label"))
                    spot.Line = null;
        }

        public IEnumerable<string> Lines => Spots.Where(s => s.Line != null).Select(s => s.Line);

        /// <summary>The input of one of the kinds whose placeholder, title, x:Name or nearby label is name.</summary>
        public Spot Field(string name, params string[] kinds) =>
            Spots.FirstOrDefault(s => kinds.Contains(s.Kind) && s.Names.Any(n => Same(n, name)))
            ?? Spots.FirstOrDefault(s => kinds.Contains(s.Kind) && name.Trim().Length > 0
                && s.Names.Any(n => n.StartsWith(name.Trim(), StringComparison.OrdinalIgnoreCase)));

        public IEnumerable<string> FieldNames(params string[] kinds) =>
            Spots.Where(s => kinds.Contains(s.Kind)).SelectMany(s => s.Names);

        /// <summary>A button with the text, else a tappable element with it, else a list item containing it.</summary>
        public Spot Tappable(string text)
        {
            if (int.TryParse(text, out var number))
                return Spots.FirstOrDefault(s => s.Kind == "item" && s.Number == number);
            return Spots.FirstOrDefault(s => s.Kind == "button" && Same(s.Text, text))
                ?? Spots.FirstOrDefault(s => s.Tap != null && s.Kind != "item" && (Same(s.Text, text) || s.Names.Any(n => Same(n, text))))
                ?? Spots.FirstOrDefault(s => s.Kind == "item" && s.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static bool Same(string a, string b) =>
            a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        void Add(string kind, string line, Element element, string text = null, Action tap = null, params string[] names)
        {
            Spots.Add(new Spot
            {
                Kind = kind,
                Line = line,
                Element = element,
                Text = text,
                Tap = tap,
                Names = names.Where(n => !string.IsNullOrWhiteSpace(n)).ToArray()
            });
            // An input named after the label beside it.
            var caption = kind == "field" || kind == "picker" || kind == "switch" || kind == "date" ? NearbyLabel(element) : null;
            if (caption != null && line.Contains(OwnText(caption)))
                Spots[Spots.Count - 1].Caption = caption;
        }

        void Walk(Element e)
        {
            // Only IsVisible hides an element here. An element with Opacity 0, or one moved off
            // the page by its translation, is still listed, though a device shows nothing of it.
            if (e == null || e is VisualElement v && !v.IsVisible)
                return;
            var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null && !(e is Checkbox))
            {
                var text = OwnText(e) ?? Texts(e).FirstOrDefault();
                var hint = e.StyleId ?? Handler(tap);
                // An icon without text is numbered, named by its x:Name or its handler when it has one.
                var line = text == null ? $"[icon {++icons}]{(hint == null ? "" : " " + hint)}" : null;
                // One key press fires the gesture whatever its NumberOfTapsRequired is, whereas a
                // device waits for that many taps.
                Add("tappable", line, e, text ?? $"icon {icons}", () => tap.SendTapped((View)e), hint);
            }

            switch (e)
            {
                case TabControl tabs:
                    var selected = tabs.SelectedIndex;
                    Add("tabs", "tabs: " + string.Join(" | ", tabs.Tabs.Select((t, i) => (i == selected ? "*" : "") + i + " " + t.Text)), tabs);
                    for (var i = 0; i < tabs.Tabs.Count; i++)
                    {
                        var index = i;
                        Add("tab", null, tabs.Tabs[i], tabs.Tabs[i].Text, () => tabs.SelectedIndex = index);
                    }
                    if (selected >= 0 && selected < tabs.Tabs.Count)
                        Walk(tabs.Tabs[selected].Content);
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    // Only the rows are listed. The ListView's Header and Footer, which a device
                    // shows above and below the rows, are left out.
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var index = i;
                        var cell = cells[i];
                        Item(CellTexts(cell), () => list.NotifyRowTapped(index, cell));
                    }
                    return;
                case ItemsView itemsView:
                    // Every item of ItemsSource is listed, even those a device shows only after
                    // scrolling. When there are no items, the EmptyView that a device shows
                    // instead is not listed.
                    foreach (var item in itemsView.ItemsSource ?? Array.Empty<object>())
                        ItemsViewItem(itemsView, item);
                    return;
                case GridView grid:
                    foreach (var child in grid.Children.Where(c => c.IsVisible))
                    {
                        var childTap = Descendants(child).OfType<View>().SelectMany(c => c.GestureRecognizers.OfType<TapGestureRecognizer>().Select(g => (c, g))).FirstOrDefault();
                        Item(Texts(child), childTap.g == null ? null : (Action)(() => childTap.g.SendTapped(childTap.c)));
                    }
                    return;
                case Checkbox box:
                    var boxText = Texts(box).FirstOrDefault();
                    Add("switch", (box.IsChecked ? "(on) " : "(off) ") + boxText, box, boxText, () => box.IsChecked = !box.IsChecked, boxText, box.StyleId);
                    return;
                case Label label:
                    if (OwnText(label) != null)
                        Add("label", OwnText(label), label, OwnText(label));
                    return;
                case Button button:
                    if (!string.IsNullOrWhiteSpace(button.Text))
                        Add("button", "[" + button.Text + "]", button, button.Text, button.SendClicked, button.StyleId);
                    return;
                case InputView input when input is Entry || input is Editor:
                    var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
                    var value = input is Entry entry && entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : input.Text;
                    Add("field", $"{Name(input, placeholder)}: \"{value}\"", input, null, null, placeholder, input.StyleId, input.AutomationId, Nearby(input));
                    return;
                case Picker picker:
                    var choice = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    Add("picker", $"{Name(picker, picker.Title)}: {{{string.Join(" | ", picker.Items)}}} = {choice}", picker, null, null,
                        picker.Title, picker.StyleId, picker.AutomationId, Nearby(picker));
                    return;
                case Switch toggle:
                    Add("switch", (toggle.IsToggled ? "(on) " : "(off) ") + Name(toggle, null), toggle, null, null,
                        Nearby(toggle), toggle.StyleId, toggle.AutomationId);
                    return;
                case DatePicker date:
                    // The date is always printed as yyyy-MM-dd, whatever the picker's Format is,
                    // although on a device Format sets how the date is shown.
                    Add("date", $"{Name(date, null)}: {date.Date:yyyy-MM-dd}", date, null, null, date.StyleId, date.AutomationId, Nearby(date));
                    return;
                case WebView web:
                    if (web.Source is UrlWebViewSource url)
                        Add("web", "web: " + url.Url, web);
                    return;
            }
            foreach (var child in e.LogicalChildren.ToList())
                Walk(child);
        }

        void ItemsViewItem(ItemsView itemsView, object item)
        {
            var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
            var view = template?.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = item;
                view.Parent = itemsView;
            }
            Action tap;
            if (itemsView is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
                tap = () => selectable.SelectedItem = item;
            else if (itemsView is CarouselView carousel)
                tap = () => carousel.CurrentItem = item;
            else
            {
                var gesture = view == null ? default : Descendants(view).OfType<View>()
                    .SelectMany(c => c.GestureRecognizers.OfType<TapGestureRecognizer>().Select(g => (c, g))).FirstOrDefault();
                tap = gesture.g == null ? null : (Action)(() => gesture.g.SendTapped(gesture.c));
            }
            Item(view != null ? Texts(view) : new List<string> { item?.ToString() }, tap);
        }

        void Item(List<string> texts, Action tap)
        {
            var text = string.Join(" | ", texts);
            Spots.Add(new Spot { Kind = "item", Number = ++items, Line = $"  {items}. {text}", Text = text, Tap = tap });
        }

        static List<string> CellTexts(Cell cell)
        {
            if (cell is ViewCell viewCell)
                return Texts(viewCell.View);
            if (cell is TextCell textCell)
                return new[] { textCell.Text, textCell.Detail }.Where(Readable).ToList();
            return new List<string>();
        }

        /// <summary>The texts of the visible labels under the element, in order.</summary>
        static List<string> Texts(Element e) =>
            Descendants(e).OfType<Label>().Select(OwnText).Where(t => t != null).ToList();

        static IEnumerable<Element> Descendants(Element e)
        {
            if (e == null || e is VisualElement v && !v.IsVisible)
                yield break;
            yield return e;
            foreach (var child in e.LogicalChildren.ToList())
                foreach (var d in Descendants(child))
                    yield return d;
        }

        /// <summary>The name of the method handling the tap, or of the bound command's property.</summary>
        static string Handler(TapGestureRecognizer tap)
        {
            var handler = typeof(TapGestureRecognizer).GetField(nameof(tap.Tapped), BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(tap) as Delegate;
            var name = handler?.GetInvocationList().Last().Method.Name;
            if (name != null && !name.Contains('<'))
                return name;
            var context = tap.Command == null ? null : tap.BindingContext;
            return context?.GetType().GetProperties()
                .FirstOrDefault(p => typeof(ICommand).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.GetValue(context) == tap.Command)?.Name;
        }

        static string OwnText(Element e)
        {
            var text = e is Label label ? label.Text ?? label.FormattedText?.ToString() : (e as Button)?.Text;
            return Readable(text) ? text.Trim() : null;
        }

        /// <summary>False for empty texts and for icon-font glyphs (private use characters).</summary>
        static bool Readable(string text) =>
            !string.IsNullOrWhiteSpace(text) && text.Any(c => !char.IsWhiteSpace(c) && (c < '\uE000' || c > '\uF8FF'));

        static string Name(Element e, string given) =>
            !string.IsNullOrWhiteSpace(given) ? given : Nearby(e) ?? e.StyleId ?? e.AutomationId ?? e.GetType().Name;

        static string Nearby(Element e) => OwnText(NearbyLabel(e));

        /// <summary>The label beside an input: the closest earlier sibling label, else the closest later one.</summary>
        static Label NearbyLabel(Element e)
        {
            var siblings = e.Parent?.LogicalChildren;
            if (siblings == null || e is Checkbox)
                return null;
            var index = siblings.IndexOf(e);
            for (var i = index - 1; i >= 0; i--)
                if (siblings[i] is Label before && OwnText(before) != null)
                    return before;
            for (var i = index + 1; i < siblings.Count; i++)
                if (siblings[i] is Label after && OwnText(after) != null)
                    return after;
            return null;
        }
    }
}
