// PhoneHost, the phone's stand-in: the screen as text. Each visible element gets a number, the
// target of the next command; elements are indented under the ones they are inside.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Calendar = Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed partial class Phone
    {
        /// <summary>
        /// A ListView row, as a target of touch.
        /// </summary>
        sealed class Row
        {
            public ListView List;
            public int Group;
            public int Index;
            public Cell Cell;
        }

        /// <summary>
        /// A CollectionView item, as a target of touch.
        /// </summary>
        sealed class Item
        {
            public ItemsView View;
            public object Value;
        }

        /// <summary>
        /// The numbered elements of the last screen: number N is targets[N - 1].
        /// </summary>
        List<object> targets = new List<object>();

        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        readonly ConditionalWeakTable<Cell, object> appearedCells = new ConditionalWeakTable<Cell, object>();
        StringBuilder screen;

        /// <summary>
        /// The row whose context actions a long press opened, or null.
        /// </summary>
        Cell held;

        /// <summary>
        /// An open dialog covers the screen. Else the popups, top first, over the page on top:
        /// the top modal page, or the main page.
        /// </summary>
        void Draw()
        {
            targets = new List<object>();
            screen = new StringBuilder();
            Line(0, "--- screen");
            if (dialogs.Count > 0)
                DrawDialog(dialogs[dialogs.Count - 1]);
            else
            {
                if (held != null)
                {
                    Line(0, "context actions:");
                    foreach (MenuItem item in held.ContextActions)
                        Element(1, item, "MenuItem " + Q(item.Text) + (item.IsEnabled ? "" : " (disabled)"));
                }
                IReadOnlyList<PopupPage> popups = PopupNavigation.Instance.PopupStack;
                for (int i = popups.Count - 1; i >= 0; i--)
                {
                    Line(0, $"popup {i + 1} of {popups.Count}:");
                    DrawPage(popups[i], 1);
                }
                IReadOnlyList<Page> modals = app.NavigationProxy.ModalStack;
                if (modals.Count > 0)
                {
                    Line(0, "modal stack: " + string.Join(" > ", modals.Select(Name)));
                    DrawPage(modals[modals.Count - 1], 0);
                }
                else
                    DrawPage(app.MainPage, 0);
            }
            output.Write(screen);
        }

        void Line(int depth, string text) => screen.Append(' ', 2 * depth).AppendLine(text);

        void Element(int depth, object target, string text)
        {
            targets.Add(target);
            Line(depth, $"[{targets.Count}] {text}");
        }

        void DrawDialog(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    Line(0, "alert " + Q(alert.Title));
                    if (alert.Message != null)
                        Line(1, alert.Message);
                    if (alert.Accept != null)
                        Element(1, Answer(alert, () => alert.SetResult(true)), Q(alert.Accept));
                    Element(1, Answer(alert, () => alert.SetResult(false)), Q(alert.Cancel));
                    break;
                case ActionSheetArguments sheet:
                    Line(0, "action sheet " + Q(sheet.Title));
                    foreach (string button in sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(b => b != null))
                        Element(1, Answer(sheet, () => sheet.SetResult(button)), Q(button));
                    break;
                case PromptArguments prompt:
                    Line(0, "prompt " + Q(prompt.Title));
                    if (prompt.Message != null)
                        Line(1, prompt.Message);
                    Line(1, $"(type text to answer; initial {Q(prompt.InitialValue)}, placeholder {Q(prompt.Placeholder)})");
                    Element(1, Answer(prompt, () => prompt.SetResult(prompt.InitialValue)), Q(prompt.Accept));
                    Element(1, Answer(prompt, () => prompt.SetResult(null)), Q(prompt.Cancel));
                    break;
                case TimePicker picker:
                    Line(0, "time dialog (pick N hh:mm sets the time; back cancels)");
                    Element(1, picker, "TimePicker " + DateTime.Today.Add(picker.Time).ToString(picker.Format));
                    break;
            }
        }

        Action Answer(object dialog, Action result) => () =>
        {
            dialogs.Remove(dialog);
            result();
        };

        void DrawPage(Page page, int depth)
        {
            if (page == null)
                return;
            Line(depth, Name(page) + (string.IsNullOrEmpty(page.Title) ? "" : " " + Q(page.Title)));
            depth++;
            foreach (ToolbarItem item in page.ToolbarItems)
                Element(depth, item, "toolbar " + Q(item.Text) + (item.IsEnabled ? "" : " (disabled)"));
            switch (page)
            {
                case FlyoutPage flyout:
                    if (flyout.IsPresented)
                    {
                        Line(depth, "menu:");
                        DrawPage(flyout.Flyout, depth + 1);
                    }
                    Line(depth, "detail:");
                    DrawPage(flyout.Detail, depth + 1);
                    break;
                case NavigationPage navigation:
                    Line(depth, "stack: " + string.Join(" > ", navigation.Navigation.NavigationStack.Select(Name)));
                    DrawPage(navigation.CurrentPage, depth);
                    break;
                case IPageContainer<Page> container:
                    DrawPage(container.CurrentPage, depth);
                    break;
                case ContentPage content:
                    Draw(content.Content, depth);
                    break;
            }
        }

        void Draw(Element element, int depth)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            string text = Describe(element);
            if (text != null)
                Element(depth++, element, text);
            switch (element)
            {
                case ListView list:
                    DrawRows(list, depth);
                    break;
                case ItemsView items:
                    DrawItems(items, depth);
                    break;
                case Layout layout:
                    // Everything inside a ScrollView is drawn, whatever its scroll position, where
                    // the phone shows only the part scrolled into view.
                    foreach (Element child in layout.LogicalChildren)
                        Draw(child, depth);
                    break;
            }
        }

        /// <summary>
        /// The element's line, or null for layouts and decoration that only hold or frame others.
        /// </summary>
        static string Describe(Element element)
        {
            string text;
            switch (element)
            {
                case Label label: text = "Label " + Q(label.FormattedText?.ToString() ?? label.Text); break;
                case Button button: text = "Button " + Q(button.Text); break;
                case ImageButton button: text = "ImageButton " + Source(button.Source); break;
                case InputView input:
                    text = (input is Entry ? "Entry " : input is Editor ? "Editor " : "SearchBar ") + Q(input.Text)
                        + (string.IsNullOrEmpty(input.Text) && input.Placeholder != null ? " (placeholder " + Q(input.Placeholder) + ")" : "");
                    break;
                case Switch toggle: text = "Switch " + OnOff(toggle.IsToggled); break;
                case CheckBox box: text = "CheckBox " + (box.IsChecked ? "[x]" : "[ ]"); break;
                case Picker picker:
                    text = "Picker " + Q(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : null)
                        + (picker.Title != null ? " (" + picker.Title + ")" : "")
                        + " items: " + string.Join(", ", picker.Items.Select((item, i) => $"{i + 1} {Q(item)}"));
                    break;
                case Slider slider: text = $"Slider {N(slider.Value)} ({N(slider.Minimum)}..{N(slider.Maximum)})"; break;
                case Stepper stepper: text = $"Stepper {N(stepper.Value)} ({N(stepper.Minimum)}..{N(stepper.Maximum)})"; break;
                case DatePicker date: text = "DatePicker " + date.Date.ToString(date.Format); break;
                case Calendar.SfCalendar calendar:
                    text = "SfCalendar " + (calendar.SelectionMode == Calendar.SelectionMode.RangeSelection && calendar.SelectedRange != null
                        ? $"{calendar.SelectedRange.StartDate:yyyy-MM-dd} - {calendar.SelectedRange.EndDate:yyyy-MM-dd}" : $"{calendar.SelectedDate:yyyy-MM-dd}");
                    break;
                case TimePicker time: text = "TimePicker " + DateTime.Today.Add(time.Time).ToString(time.Format); break;
                case Image image: text = "Image " + Source(image.Source); break;
                case ActivityIndicator indicator: text = "ActivityIndicator " + (indicator.IsRunning ? "running" : "stopped"); break;
                case ProgressBar bar: text = "ProgressBar " + N(bar.Progress); break;
                case WebView web: text = "WebView " + ((web.Source as UrlWebViewSource)?.Url ?? "(html)"); break;
                case ItemsView<Cell> _:
                case ItemsView _: text = element.GetType().Name; break;
                case BoxView _:
                case Layout _: text = null; break;
                case View _: text = element.GetType().Name; break;
                default: return null;
            }
            if (((View)element).GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                text = (text ?? element.GetType().Name) + " (tap)";
            if (text != null && !((View)element).IsEnabled)
                text += " (disabled)";
            return text;
        }

        /// <summary>
        /// The rows the ListView's templates make, under their group headers when grouped.
        /// </summary>
        void DrawRows(ListView list, int depth)
        {
            Draw(list.Header as View, depth);
            var items = (ITemplatedItemsList<Cell>)list.TemplatedItems;
            int groups = list.IsGroupingEnabled ? items.Count : 1;
            for (int g = 0; g < groups; g++)
            {
                ITemplatedItemsList<Cell> group = list.IsGroupingEnabled ? items.GetGroup(g) : items;
                if (list.IsGroupingEnabled)
                    DrawCell(group.HeaderContent, "group", null, depth);
                // Every row of the list is drawn at once, unlike the phone, where rows are made
                // only as they scroll into view.
                for (int i = 0; i < group.Count; i++)
                {
                    // A list that recycles its cells makes a new one at each look: the row keeps the one drawn.
                    Cell cell = group[i];
                    DrawCell(cell, "row", new Row { List = list, Group = g, Index = i, Cell = cell }, depth);
                }
            }
            Draw(list.Footer as View, depth);
        }

        void DrawCell(Cell cell, string kind, Row row, int depth)
        {
            if (cell == null)
                return;
            // A cell gets Appearing only the first time it is drawn, and never Disappearing, where
            // the phone sends them as a row enters and leaves the screen.
            if (appearedCells.TryAdd(cell, null))
                cell.SendAppearing();
            string text = kind + (cell switch
            {
                TextCell t => " " + Q(t.Text) + (string.IsNullOrEmpty(t.Detail) ? "" : " / " + Q(t.Detail)),
                SwitchCell s => " " + Q(s.Text) + " " + OnOff(s.On),
                EntryCell e => " " + Q(e.Label) + " Entry " + Q(e.Text),
                _ => ""
            }) + (row != null && cell.BindingContext != null && Equals(cell.BindingContext, row.List.SelectedItem) ? " (selected)" : "")
                + (cell.IsEnabled ? "" : " (disabled)");
            if (row != null)
                Element(depth, row, text);
            else
                Line(depth, text);
            if (cell is ViewCell viewCell)
                Draw(viewCell.View, depth + 1);
        }

        /// <summary>
        /// A CollectionView's items, each with the view its template makes for it (made once,
        /// kept while the item is there, like a realized item on the phone).
        /// </summary>
        void DrawItems(ItemsView items, int depth)
        {
            // A null ItemsSource draws nothing, and an empty one draws only the view's own line;
            // the EmptyView a CollectionView shows on the phone is never drawn here.
            if (items.ItemsSource == null)
                return;
            Dictionary<object, View> views = itemViews.GetValue(items, _ => new Dictionary<object, View>());
            var selectable = items as SelectableItemsView;
            foreach (object value in items.ItemsSource)
            {
                bool selected = selectable != null && (selectable.SelectionMode == SelectionMode.Single
                    ? Equals(selectable.SelectedItem, value) : selectable.SelectedItems.Contains(value));
                var item = new Item { View = items, Value = value };
                string text = "item" + (selected ? " (selected)" : "");
                if (items.ItemTemplate == null)
                {
                    Element(depth, item, text + " " + Q(value?.ToString()));
                    continue;
                }
                if (!views.TryGetValue(value, out View view))
                {
                    DataTemplate template = items.ItemTemplate;
                    if (template is DataTemplateSelector selector)
                        template = selector.SelectTemplate(value, items);
                    view = (View)template.CreateContent();
                    view.BindingContext = value;
                    view.Parent = items;
                    views[value] = view;
                }
                Element(depth, item, text);
                Draw(view, depth + 1);
            }
        }

        static string Name(Page page) => page.GetType().Name;

        static string Q(string text) => "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        static string N(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

        static string OnOff(bool on) => on ? "on" : "off";

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case null: return "(none)";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return "glyph " + Q(font.Glyph);
                default: return source.GetType().Name;
            }
        }
    }
}
