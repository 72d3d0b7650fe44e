// PhoneHost, the phone's stand-in: touch, typed as commands on the numbered elements of the last
// screen, done the way Android's renderers pass them to Xamarin.Forms.
using System;
using System.Globalization;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Calendar = Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed partial class Phone
    {
        /// <summary>
        /// A command that cannot be done; nothing has changed.
        /// </summary>
        sealed class Refused : Exception
        {
            public Refused(string message) : base(message)
            {
            }
        }

        const string Commands = "tap N, hold N, type N text, pick N item, toggle N, back, menu, sleep, resume, wait S, quit";

        /// <summary>
        /// Runs one command; returns how long the app then runs before the screen is printed.
        /// </summary>
        TimeSpan Execute(string line)
        {
            string[] words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            object dialog = dialogs.LastOrDefault();
            string text;
            // The row's menu closes with the next command (its items stay targets for it).
            Cell menuOf = held;
            held = null;
            switch (words[0].ToLowerInvariant())
            {
                case "tap":
                    Tap(Target(rest, out _));
                    break;
                case "hold":
                    // A long press on a row (or on what it shows) opens its context actions.
                    held = RowOf(Target(rest, out _))?.Cell;
                    if (held == null || held.ContextActions.Count == 0)
                    {
                        held = null;
                        throw new Refused("only a row with context actions can be held");
                    }
                    break;
                case "type":
                    if (dialog is PromptArguments prompt)
                    {
                        dialogs.Remove(prompt);
                        prompt.SetResult(rest);
                    }
                    else
                        Type(Target(rest, out text), text);
                    break;
                case "pick":
                    Pick(Target(rest, out text), text);
                    break;
                case "toggle":
                    Toggle(Target(rest, out _));
                    break;
                case "back":
                    if (menuOf == null)
                        Back(dialog);
                    break;
                case "menu":
                    FlyoutPage flyout = shown.OfType<FlyoutPage>().FirstOrDefault();
                    if (dialog != null || flyout == null)
                        throw new Refused("no menu on this screen");
                    flyout.SetValueFromRenderer(FlyoutPage.IsPresentedProperty, !flyout.IsPresented);
                    break;
                case "sleep":
                    // The app switch, as Android's activity and Forms pass it on: the page shown disappears
                    // (paused), then the app sleeps (stopped); on return the app resumes, then the page appears.
                    ShownPage().SendDisappearing();
                    app.SendSleep();
                    break;
                case "resume":
                    app.SendResume();
                    ShownPage().SendAppearing();
                    break;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) || seconds < 0)
                        throw new Refused("wait takes seconds, e.g. wait 1.5");
                    return TimeSpan.FromSeconds(seconds);
                case "quit":
                    quitting = true;
                    break;
                default:
                    if (!World(words[0].ToLowerInvariant(), rest))
                        throw new Refused($"unknown command {Q(words[0])}; commands: {Commands}; {WorldCommands}");
                    break;
            }
            return Grace;
        }

        /// <summary>
        /// The element numbered by the first word of words; the words after it go to rest.
        /// </summary>
        object Target(string words, out string rest)
        {
            string[] parts = words.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !int.TryParse(parts[0], out int number) || number < 1 || number > targets.Count)
                throw new Refused($"no element {Q(parts.FirstOrDefault())} on the screen; the numbers are 1 to {targets.Count}");
            rest = parts.Length > 1 ? parts[1].Trim() : "";
            object target = targets[number - 1];
            // Only the target's own IsEnabled is checked; InputTransparent is not, so an element
            // that the phone would let touches pass through still takes commands here.
            bool enabled = target is VisualElement visual ? visual.IsEnabled
                : target is MenuItem item ? item.IsEnabled
                : !(target is Row row) || row.Cell.IsEnabled;
            if (!enabled)
                throw new Refused($"{number} is disabled");
            return target;
        }

        /// <summary>
        /// The page Android's lifecycle events go to: the flyout's detail or the navigation's current page.
        /// </summary>
        Page ShownPage() => app.MainPage is FlyoutPage flyout ? flyout.Detail
            : app.MainPage is IPageContainer<Page> container ? container.CurrentPage : app.MainPage;

        static string Kind(object target) => "the " + (target is Row ? "row" : target is Item ? "item" : target is Action ? "dialog button" : target.GetType().Name);

        static View TappableParent(Element element)
        {
            for (Element parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    return view;
            return null;
        }

        /// <summary>
        /// The time dialog takes the focus until a time is picked or it is cancelled.
        /// </summary>
        void OpenTimeDialog(object sender, VisualElement.FocusRequestArgs request)
        {
            var picker = (TimePicker)sender;
            if (!request.Focus || dialogs.Contains(picker))
                return;
            request.Result = true;
            picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            dialogs.Add(picker);
        }

        /// <summary>
        /// The row on the screen that target is, or that shows target.
        /// </summary>
        Row RowOf(object target)
        {
            if (target is Row row)
                return row;
            for (Element element = target as Element; element != null; element = element.Parent)
                if (element is Cell cell)
                    return targets.OfType<Row>().FirstOrDefault(r => r.Cell == cell);
            return null;
        }

        void Tap(object target)
        {
            switch (target)
            {
                case Action answer:
                    answer();
                    break;
                case Button button:
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    break;
                case ImageButton button:
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    break;
                case Switch _:
                case CheckBox _:
                    Toggle(target);
                    break;
                case MenuItem item:
                    ((IMenuItemController)item).Activate();
                    break;
                case Row row:
                    row.List.NotifyRowTapped(row.Group, row.Index, row.Cell);
                    break;
                case Item item:
                    var selectable = item.View as SelectableItemsView;
                    if (selectable == null || selectable.SelectionMode == SelectionMode.None)
                        throw new Refused("the items of this list cannot be selected");
                    if (selectable.SelectionMode == SelectionMode.Single)
                        selectable.SelectedItem = item.Value;
                    else if (!selectable.SelectedItems.Remove(item.Value))
                        selectable.SelectedItems.Add(item.Value);
                    break;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    break;
                case View view when TappableParent(view) is View parent:
                    // A touch on a label lands on the tappable frame or row around it.
                    Tap(parent);
                    break;
                case View view when RowOf(view) is Row row:
                    Tap(row);
                    break;
                default:
                    throw new Refused(Kind(target) + " cannot be tapped");
            }
        }

        /// <summary>
        /// Typing as on the phone: focus, the text, the keyboard's done key.
        /// </summary>
        void Type(object target, string text)
        {
            switch (target)
            {
                case InputView input when !input.IsReadOnly:
                    input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    // The whole text arrives in one change, so TextChanged fires once, where a
                    // phone keyboard changes the text key by key.
                    input.SetValueFromRenderer(InputView.TextProperty, text);
                    input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    if (input is Entry entry)
                        entry.SendCompleted();
                    else if (input is Editor editor)
                        editor.SendCompleted();
                    else
                        ((SearchBar)input).OnSearchButtonPressed();
                    break;
                case Row row when row.Cell is EntryCell cell:
                    cell.Text = text;
                    cell.SendCompleted();
                    break;
                default:
                    throw new Refused(Kind(target) + " takes no text");
            }
        }

        /// <summary>
        /// Choosing a value: a picker's item by its text or number, a date, a time, a number.
        /// </summary>
        void Pick(object target, string value)
        {
            var invariant = CultureInfo.InvariantCulture;
            switch (target)
            {
                case Picker picker:
                    int index = picker.Items.IndexOf(value);
                    if (index < 0 && int.TryParse(value, out int place) && place >= 1 && place <= picker.Items.Count)
                        index = place - 1;
                    if (index < 0)
                        throw new Refused($"the picker has no item {Q(value)}");
                    picker.SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                    break;
                case DatePicker date when DateTime.TryParseExact(value, "yyyy-MM-dd", invariant, DateTimeStyles.None, out DateTime day):
                    date.SetValueFromRenderer(DatePicker.DateProperty, day);
                    break;
                case TimePicker time when TimeSpan.TryParseExact(value, @"h\:mm", invariant, out TimeSpan clock):
                    time.SetValueFromRenderer(TimePicker.TimeProperty, clock);
                    if (dialogs.Remove(time))
                        time.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    break;
                case Calendar.SfCalendar calendar when DateTime.TryParseExact(value.Split(' ')[0], "yyyy-MM-dd", invariant, DateTimeStyles.None, out DateTime first)
                    && DateTime.TryParseExact(value.Split(' ').Last(), "yyyy-MM-dd", invariant, DateTimeStyles.None, out DateTime last):
                    // The days tapped on the calendar: a range runs from the first to the last.
                    if (calendar.SelectionMode == Calendar.SelectionMode.RangeSelection)
                        calendar.SetValueFromRenderer(Calendar.SfCalendar.SelectedRangeProperty, new Calendar.SelectionRange { StartDate = first, EndDate = last });
                    else
                        calendar.SetValueFromRenderer(Calendar.SfCalendar.SelectedDateProperty, first);
                    break;
                case Slider slider when double.TryParse(value, NumberStyles.Float, invariant, out double number):
                    slider.SetValueFromRenderer(Slider.ValueProperty, number);
                    break;
                case Stepper stepper when double.TryParse(value, NumberStyles.Float, invariant, out double number):
                    stepper.SetValueFromRenderer(Stepper.ValueProperty, number);
                    break;
                default:
                    throw new Refused($"cannot pick {Q(value)} on {Kind(target)} (a Picker takes an item or its number, a DatePicker 2024-12-31, a calendar 2024-12-31 or a range 2024-12-31 2025-01-06, a TimePicker 14:30, a Slider or Stepper a number)");
            }
        }

        void Toggle(object target)
        {
            switch (target)
            {
                case Switch toggle:
                    toggle.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
                    break;
                case CheckBox box:
                    box.SetValueFromRenderer(CheckBox.IsCheckedProperty, !box.IsChecked);
                    break;
                case Row row when row.Cell is SwitchCell cell:
                    cell.On = !cell.On;
                    break;
                default:
                    throw new Refused(Kind(target) + " cannot be toggled");
            }
        }

        /// <summary>
        /// The hardware back key: cancels an open dialog; else the top popup takes it and closes
        /// unless it says it handled it; else the page on top takes it.
        /// </summary>
        void Back(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    Answer(alert, () => alert.SetResult(false))();
                    return;
                case ActionSheetArguments sheet:
                    Answer(sheet, () => sheet.SetResult(null))();
                    return;
                case PromptArguments prompt:
                    Answer(prompt, () => prompt.SetResult(null))();
                    return;
                case TimePicker picker:
                    dialogs.Remove(picker);
                    picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    return;
            }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
                return;
            }
            var modals = app.NavigationProxy.ModalStack;
            if (!(modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage).SendBackButtonPressed())
                output.WriteLine("(the app did not take the back key: Android would close it)");
        }
    }
}
