/*
 * Shows a popup page that lists choices built from CustomDisplayActionList entries, with an
 * optional text entry, and lets the user pick one item or tick several. The page is its own
 * binding context. The constructor fills Collection and sizes the list. OnAppearing focuses the
 * entry and highlights and scrolls to ItemToScrollTo, while taps and typed text update ChosenItem
 * or ChosenMultipleItems and the Ok button's label and visibility. OK raises OkClickedEvent and
 * Cancel or the back key raises CancelClickedEvent, each before the topmost popup is popped, so
 * callers subscribe before calling OpenCustomDisplayAction.
 */
using AppLanguages;
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.ContentViews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomDisplayAction : Rg.Plugins.Popup.Pages.PopupPage, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Raised before the popup closes, with en_PopUpResult set to SAVE_CLICKED and empty
        /// EventArgs. The sender is an Item in single-selection mode and a List&lt;Item&gt; in
        /// multi-selection mode.
        /// </summary>
        public event EventHandler OkClickedEvent;
        public event EventHandler CancelClickedEvent;
        public string Headline { get; set; }
        /// <summary>
        /// Row cap for the list height. The constructor overwrites the default of 10, and
        /// CalculateListViewHeight multiplies it by ItemHeightDefine.
        /// </summary>
        public int MaxValuesVisibleInListeView { get; set; } = 10;
        public System.Collections.ObjectModel.ObservableCollection<Item> Collection { get; set; }
        public enum ScrollEnum
        {
            SelectDefault = 0,
            ScrollToSelectedItem = 1,
        }
        /// <summary>
        /// Current single selection. It starts as an empty Item, and OK returns without closing
        /// while both its ItemText and ObjectOfItem are null.
        /// </summary>
        Item ChosenItem { get; set; } = new Item();
        /// <summary>
        /// Ticked rows in multi-selection mode. Every tap rebuilds this list from Collection, so
        /// its order follows the list.
        /// </summary>
        List<Item> ChosenMultipleItems { get; set; } = new List<Item>();

        /// <summary>
        /// Row to preselect on appearing. It is matched by DisplayText, else by DescriptionText,
        /// else by IntEnum against ObjectOfItem.
        /// </summary>
        CustomListClass.CustomDisplayActionList ItemToScrollTo { get; set; }

        private string _SaveLabel;
        public string SaveLabel
        {
            get { return _SaveLabel; }
            set { _SaveLabel = value; OnPropertyChanged(); }
        }
        public string CancelLabel { get; set; } = AppResources.Localization.PopUp_Cancel;


        /// <summary>
        /// Used only for the maximum list height. The rows themselves are counted at 50 or 70.
        /// </summary>
        private int ItemHeightDefine { get; set; } = 35;
        List<CustomListClass.ListWith2Strings> listForUI { get; set; }
        List<CustomListClass.CustomDisplayActionList> listEnumForUI { get; set; }

        private bool _IsFrameAndListVisible = true;
        public bool IsFrameAndListVisible
        {
            get { return _IsFrameAndListVisible; }
            set { _IsFrameAndListVisible = value; OnPropertyChanged(); }
        }

        private double _ListViewHeightRequest;
        public double ListViewHeightRequest
        {
            get { return _ListViewHeightRequest; }
            set { _ListViewHeightRequest = value; OnPropertyChanged(); }
        }

        private bool _IsOkVisible;
        public bool IsOkVisible
        {
            get { return _IsOkVisible; }
            set { _IsOkVisible = value; OnPropertyChanged(); }
        }

        private string _EntryPlaceHolder;
        public string EntryPlaceHolder
        {
            get { return _EntryPlaceHolder; }
            set { _EntryPlaceHolder = value; OnPropertyChanged(); }
        }

        private string _EntryText;
        public string EntryText
        {
            get { return _EntryText; }
            set { _EntryText = value; OnPropertyChanged(); }
        }

        private bool _EntryVisibility;
        public bool EntryVisibility
        {
            get { return _EntryVisibility; }
            set { _EntryVisibility = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Set in the constructor before the items are built, because each Item copies it into
        /// IsCheckBoxEnabeld and the tap handler relies on it to look for a checkbox.
        /// </summary>
        private bool IsMultiSelectionEnabeld;

        public RelayCommand CancelClicked { get; set; }
        public RelayCommand OkClicked { get; set; }
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(  OEMModel.ButtonTextOEMColor );
        public Color HighlightedTextColor { get; set; } =OEMModel.GetColorFromString(  OEMModel.OEMHighlightTextColor);
        /// <summary>
        /// Background of the highlighted row. DisableHighlight resets rows to transparent.
        /// </summary>
        Color HighlightColor = OEMModel.GetColorFromString( OEMModel.BackgroundOEMColor);
        /// <summary>
        /// MaxValuesVisible and ItemHeightDefine only cap the list height. ItemToScrollTo may be
        /// null, in which case nothing is preselected on appearing.
        /// </summary>
        public CustomDisplayAction(string Headline, List<CustomListClass.CustomDisplayActionList> listForUI, int MaxValuesVisible, int ItemHeightDefine, CustomListClass.CustomDisplayActionList ItemToScrollTo, bool EntryVisible = false, string EntryPlaceholder = null, string EntryText = null, bool MultiSelection = false)
        {
            InitializeComponent();
            this.Animation = MyPopupAnimations.GetMyScaleAnimation();
            CancelClicked = new RelayCommand(CancelButton_Clicked);
            OkClicked = new RelayCommand(OKButton_Clicked);
            CloseWhenBackgroundIsClicked = false;

            this.listEnumForUI = listForUI;
            this.ItemToScrollTo = ItemToScrollTo;
            this.MaxValuesVisibleInListeView = MaxValuesVisible;
            this.ItemHeightDefine = ItemHeightDefine;
            this.EntryVisibility = EntryVisible;
            this.EntryPlaceHolder = EntryPlaceholder;
            this.EntryText = EntryText;
            this.IsMultiSelectionEnabeld = MultiSelection;

            // An empty list sets IsFrameAndListVisible to false so the list area can be hidden.
            if (listForUI.Count == 0)
            {
                IsFrameAndListVisible = false;
            }

            if (EntryVisibility)
            {
                // Removing the handler before adding it keeps it subscribed at most once.
                ProjektNameEntry.TextChanged -= TextInEntryChanged;
                ProjektNameEntry.TextChanged += TextInEntryChanged;
                // Seeds the selection with the preset entry text so it can be confirmed without
                // typing.
                ChosenItem.ItemText = EntryText;
            }

            // Starting label. TextInEntryChanged switches it to the overwrite text when the typed
            // text matches a row, and back to Ok otherwise.
            SaveLabel = "Ok";

            this.Headline = Headline;
            Collection = new System.Collections.ObjectModel.ObservableCollection<Item>();
            FillListWithItems(listEnumForUI);

            // Clears the ListView's own selection at once. Row highlighting then comes only from
            // the item colors, and taps are handled by the gesture recognizer.
            CustomDisplayActionList.ItemSelected += (sender, e) => { ((ListView)sender).SelectedItem = null; };

            double listBoxHeight = CalculateListViewHeight(Collection);
            ListViewHeightRequest = listBoxHeight;

            // Set last so the bindings read the values prepared above.
            this.BindingContext = this;

        }

        /// <summary>
        /// Highlights and centers one row and makes that row ChosenItem. ScrollToSelectedItem looks
        /// the row up from ItemToScrollTo, while SelectDefault leaves index at 0 so the first row
        /// is used.
        /// </summary>
        private void ScrollToCurrentItem(ScrollEnum ScrollToSelectedOrSetDefaultItem)
        {
            int index = 0;
            if (ScrollToSelectedOrSetDefaultItem == ScrollEnum.ScrollToSelectedItem)
            {
                try
                {
                    if (ItemToScrollTo.DisplayText != null)
                    {
                        // If no row matches, FirstOrDefault gives null and IndexOf returns -1, so
                        // the check below skips highlighting.
                        index = Collection.IndexOf(Collection.Where(x => x.ItemText == ItemToScrollTo.DisplayText).FirstOrDefault());
                    }
                    else if (ItemToScrollTo.DescriptionText != null)
                    {
                        index = Collection.IndexOf(Collection.Where(x => x.ItemDescription == ItemToScrollTo.DescriptionText).FirstOrDefault());
                    }
                    else
                    {
                        // Last fallback compares the unboxed ObjectOfItem, which FillListWithItems
                        // set from IntEnum.
                        index = Collection.IndexOf(Collection.Where(x => (int)(x.ObjectOfItem) == ItemToScrollTo.IntEnum).FirstOrDefault());

                    }
                }catch(Exception ex)
                {

                }


            }

            if (index >= 0)
            {
                Collection.ElementAt(index).ItemBackgroundColor = HighlightColor;
                Collection.ElementAt(index).ItemTextColor = HighlightedTextColor;
                CustomDisplayActionList.ScrollTo(Collection.ElementAt(index), ScrollToPosition.Center, true);
                ChosenItem = new Item();
                ChosenItem = Collection.ElementAt(index);
                IsOkVisible = true;
            }
        }

        void CreateHeadline()
        {
        }
        /// <summary>
        /// Adds 50 per row, or 70 when the row shows a description, then caps the total at
        /// MaxValuesVisibleInListeView times ItemHeightDefine. Rows of 50, 70 and 50 give 170,
        /// which is under the cap of 10 × 35 = 350, while twelve plain rows give 600, cut to 350.
        /// </summary>
        double CalculateListViewHeight(System.Collections.ObjectModel.ObservableCollection<Item> collection)
        {
            double listBoxHeight = 0;
            foreach (var item in collection)
            {
                if (item.ItemDescriptionIsVisible)
                {
                    listBoxHeight += (50 + 20);
                }
                else
                {
                    listBoxHeight += 50;
                }
            }
            if (listBoxHeight > MaxValuesVisibleInListeView * ItemHeightDefine)
            {
                listBoxHeight = MaxValuesVisibleInListeView * ItemHeightDefine;
            }
            return listBoxHeight;
        }
        /// <summary>
        /// Adds one black-text row per string, without a description.
        /// </summary>
        void FillListWithItems(string[] Items)
        {
            foreach (var str in Items)
            {
                Collection.Add(new Item(str, Color.Black));
            }
        }

        /// <summary>
        /// Item1 becomes the black row text and Item2 its gray description.
        /// </summary>
        void FillListWithItems(List<CustomListClass.ListWith2Strings> ItemsList)
        {
            foreach (var str in ItemsList)
            {
                Collection.Add(new Item(str.Item1, Color.Black, str.Item2, Color.Gray));
            }
        }

        /// <summary>
        /// The overload the constructor calls. A null DescriptionText hides the description, but an
        /// empty string still counts as visible. IntEnum goes into ObjectOfItem, which
        /// ScrollToCurrentItem later casts back to int.
        /// </summary>
        void FillListWithItems(List<CustomListClass.CustomDisplayActionList> ItemsList)
        {
            foreach (var str in ItemsList)
            {
                Collection.Add(new Item
                {
                    ItemText = str.DisplayText,
                    ItemTextColor = Color.Black,
                    ItemDescription = str.DescriptionText,
                    ItemDescriptionIsVisible = str.DescriptionText == null ? false : true,
                    ItemDescriptionTextColor = Color.Gray,
                    ObjectOfItem = str.IntEnum,
                    IsCheckBoxEnabeld = IsMultiSelectionEnabeld
                });
            }
        }
        /// <summary>
        /// Keeps ChosenItem in step with the entry. An exact, case-sensitive match to a row's text
        /// selects and scrolls to that row and relabels OK as overwrite. Any other non-empty text
        /// leaves a fresh Item carrying only that text, and empty text hides OK.
        /// </summary>
        private void TextInEntryChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != null)
            {
                ChosenItem = new Item();

                var item = Collection.Where(x => string.Equals(x.ItemText, e.NewTextValue)).FirstOrDefault();
                if (item != null)
                {
                    ItemToScrollTo = new CustomListClass.CustomDisplayActionList { DisplayText = item.ItemText };
                    // This makes ChosenItem the matched row itself, so the assignments below write
                    // into that row.
                    ScrollToCurrentItem(ScrollEnum.ScrollToSelectedItem);
                    SaveLabel = AppResources.Localization.Ueberschreiben;
                    IsOkVisible = true;
                    ChosenItem.ObjectOfItem = item.ObjectOfItem;
                }
                else
                {
                    if (e.NewTextValue.Length > 0)
                    {
                        SaveLabel = "Ok";
                        IsOkVisible = true;
                    }
                    else
                    {
                        IsOkVisible = false;
                    }

                    // Clears any row left highlighted by an earlier match.
                    DisableHighlight();
                }
                ChosenItem.ItemText = e.NewTextValue;
            }
        }


        /// <summary>
        /// Finds the tapped row from the grid's children, expecting the label at 0, the description
        /// at 1 and, in multi-selection mode, the checkbox at 2. Rows are matched by text, plus
        /// description when that is non-empty. With duplicates, the first matching row wins.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Grid grid = (Grid)sender;
            Label description = null;
            Label label = (Label)grid.Children.ElementAt(0);
            if (grid.Children.Count >= 2)
            {
                description = (Label)grid.Children.ElementAt(1);
            }

            CustomCheckbox customCheckbox = null;

            if (IsMultiSelectionEnabeld)
            {
                customCheckbox = (CustomCheckbox)grid.Children.ElementAt(2);
            }

            int index = -1;
            if (description == null)
            {
                index = Collection.IndexOf(Collection.Where(x => string.Equals(x.ItemText, label.Text)).FirstOrDefault());
            }
            else
            {
                if(description.Text == null || description.Text == string.Empty)
                {
                    index = Collection.IndexOf(Collection.Where(x => string.Equals(x.ItemText, label.Text)).FirstOrDefault());
                }
                else
                {
                    index = Collection.IndexOf(Collection.Where(x => string.Equals(x.ItemText, label.Text) && string.Equals(x.ItemDescription, description.Text)).FirstOrDefault());
                }

            }

            // Runs in both modes, so no row stays highlighted in multi-selection mode.
            DisableHighlight();

            if (IsMultiSelectionEnabeld)
            {
                if (index >= 0)
                {
                    var item = Collection.ElementAt(index);
                    item.IsCheckBoxChecked = !item.IsCheckBoxChecked;

                    // Rebuilding from the whole collection keeps the list in list order and
                    // without duplicates. OK shows only while at least one row is ticked.
                    ChosenMultipleItems.Clear();

                    foreach (var i in Collection)
                    {
                        if (i.IsCheckBoxChecked)
                        {
                            ChosenMultipleItems.Add(i);
                        }
                    }

                    if (ChosenMultipleItems.Count > 0)
                    {
                        IsOkVisible = true;
                    }
                    else
                    {
                        IsOkVisible = false;
                    }
                }
            }
            else
            {
                if (index >= 0)
                {
                    HighlightItem(index);
                }

                // Copies the tapped text into the entry so that the typed value and the selection
                // agree.
                if (EntryVisibility)
                {
                    EntryText = label.Text;
                }

            }


        }

        /// <summary>
        /// Does not reset other rows. The tap handler clears them first with DisableHighlight.
        /// ChosenItem becomes the collection element itself.
        /// </summary>
        private void HighlightItem(int index)
        {
            IsOkVisible = true;
            ChosenItem = Collection.ElementAt(index);
            Collection.ElementAt(index).ItemBackgroundColor = HighlightColor;
            Collection.ElementAt(index).ItemTextColor = HighlightedTextColor;

            if (Collection.ElementAt(index).ItemDescriptionIsVisible)
            {
                Collection.ElementAt(index).ItemDescriptionTextColor = Color.White;
            }
        }

        /// <summary>
        /// Resets every row to a transparent background and black text, and resets shown
        /// descriptions to gray.
        /// </summary>
        private void DisableHighlight()
        {
            for (int i = 0; i < Collection.Count(); i++)
            {
                Collection.ElementAt(i).ItemBackgroundColor = Color.Transparent;
                Collection.ElementAt(i).ItemTextColor = Color.Black;

                if (Collection.ElementAt(i).ItemDescriptionIsVisible)
                {
                    Collection.ElementAt(i).ItemDescriptionTextColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Hides the keyboard and waits 200 ms before raising the event and closing. It is async
        /// void, so callers cannot await it.
        /// </summary>
        async private void CancelButton_Clicked()
        {
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            ProjektNameEntry.Unfocus();
            await Task.Delay(200);
            // The sender is a new Item whose only field set here is the CANCEL_CLICKED result.
            CancelClickedEvent?.Invoke(new Item() { en_PopUpResult = DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED }, EventArgs.Empty);
            await CloseCustomDisplayAction();
        }

        /// <summary>
        /// The back key cancels as Cancel does, so whoever awaits the choice is told.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            CancelButton_Clicked();
            // Returning true stops the default back handling, so CancelButton_Clicked closes the
            // page instead.
            return true;
        }

        async private void OKButton_Clicked()
        {
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            ProjektNameEntry.Unfocus();
            await Task.Delay(200);
            // In single-selection mode, OK returns and leaves the popup open when ChosenItem has
            // neither text nor object.
            if (IsMultiSelectionEnabeld == false)
            {
                if (ChosenItem.ItemText == null && ChosenItem.ObjectOfItem == null)
                {
                    return;
                }
                ChosenItem.en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED;
                OkClickedEvent?.Invoke(ChosenItem, EventArgs.Empty);
            }
            else
            {
                // One ticked row lacking both text and object blocks the whole confirmation. An
                // empty list passes this check and is sent as it is.
                if (ChosenMultipleItems.Any(x => x.ItemText == null && x.ObjectOfItem == null))
                {
                    return;
                }
                ChosenMultipleItems.ForEach(x => x.en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED);
                // Subscribers receive the List<Item> itself as sender, not an Item.
                OkClickedEvent?.Invoke(ChosenMultipleItems, EventArgs.Empty);
            }
            await CloseCustomDisplayAction();
        }

        /// <summary>
        /// Pushes this page onto the main page's popup stack. It is async void, so callers cannot
        /// await the push.
        /// </summary>
        async public void OpenCustomDisplayAction()
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }
        /// <summary>
        /// Pops the topmost popup, which is this page unless another popup was pushed above it. Any
        /// exception from the pop is swallowed.
        /// </summary>
        async public Task CloseCustomDisplayAction()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            SetEntryFocus();

            // A lone row is highlighted directly in single-selection mode when a preselection was
            // given. ScrollToCurrentItem then looks up the preselected row and scrolls to it.
            if (Collection.Count == 1)
            {
                if (ItemToScrollTo != null)
                {
                    if (IsMultiSelectionEnabeld == false)
                    {
                        HighlightItem(0);
                    }

                }
            }
            if (ItemToScrollTo != null)
            {
                ScrollToCurrentItem(ScrollEnum.ScrollToSelectedItem);
            }
        }

        /// <summary>
        /// Runs only when the entry is shown. It waits 500 ms, focuses the entry, then puts the
        /// cursor after the last character, or at 0 when the text is null.
        /// </summary>
        async private void SetEntryFocus()
        {
            if (EntryVisibility)
            {
                await Task.Delay(500);
                ProjektNameEntry.Focus();
                ProjektNameEntry.CursorPosition = ProjektNameEntry.Text?.Length ?? 0;
            }
        }
    }
}
