/*
 * Shows a popup page for choosing weekdays and pushes itself onto the popup stack while it is
 * being constructed. The constructor takes one flag per day and builds seven CheckItem entries
 * with IDs 0 to 6. The entries are kept in the item list and copied into the bound Items array, so
 * both hold the same objects. List taps and the three range buttons change those entries' Checked
 * flags, and Ok and Cancel report the outcome through WeekdaysChanged. Neither handler closes the
 * page; ClosePage or Dispose does that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;

namespace Save_n_carry.Views.RCPopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RCWeekdayPopUpPage : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        string _Mo_So;
        /// <summary>
        /// Like the other bound string and flag properties here, the setter calls
        /// OnPropertyChanged(null), and a null name tells bindings that every property changed, so
        /// one assignment refreshes the whole page.
        /// </summary>
        public string Mo_So
        {
            get
            {
                return _Mo_So;
            }
            set
            {
                _Mo_So = value;
                this.OnPropertyChanged(null);
            }
        }

        string _Mo_Fr;
        public string Mo_Fr
        {
            get
            {
                return _Mo_Fr;
            }
            set
            {
                _Mo_Fr = value;
                this.OnPropertyChanged(null);
            }
        }

        string _Sa_So;
        public string Sa_So
        {
            get
            {
                return _Sa_So;
            }
            set
            {
                _Sa_So = value;
                this.OnPropertyChanged(null);
            }
        }

        string _Save;
        public string Save
        {
            get
            {
                return _Save;
            }
            set
            {
                _Save = value;
                this.OnPropertyChanged(null);
            }
        }
        string _Cancel;
        public string Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
                this.OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Read once when the page is created; as a plain auto-property it raises no change
        /// notification if it is reassigned later.
        /// </summary>
        public Color ButtonTextColor { get; set; } = Models.Project.OEMModel.GetColorFromString(Models.Project.OEMModel.ButtonTextOEMColor);

        /// <summary>
        /// Created in Init and bound from the XAML; each one runs one of the private button
        /// handlers below.
        /// </summary>
        public RelayCommand Command_Mo_So_Clicked { get; set; }
        public RelayCommand Command_Mo_Fr_Clicked { get; set; }
        public RelayCommand Command_Sa_So_Clicked { get; set; }
        public RelayCommand Command_Save_Clicked { get; set; }
        public RelayCommand Command_Cancel_Clicked { get; set; }

        string _DescriptionLabel;
        public string DescriptionLabel
        {
            get
            {
                return _DescriptionLabel;
            }
            set
            {
                _DescriptionLabel = value;
                this.OnPropertyChanged(null);
            }
        }

        Models.CheckItem[] _Items;
        /// <summary>
        /// Array copy of item holding the same CheckItem objects, so a change to an entry's Checked
        /// flag shows up in both.
        /// </summary>
        public Models.CheckItem[] Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                this.OnPropertyChanged(null);
            }
        }

        string _LabelText;
        public string LabelText
        {
            get
            {
                return _LabelText;
            }
            set
            {
                _LabelText = value;
                this.OnPropertyChanged(null);
            }
        }

        bool _itemChecked;
        public bool itemChecked
        {
            get
            {
                return _itemChecked;
            }
            set
            {
                _itemChecked = value;
                this.OnPropertyChanged(null);
            }
        }

        bool _VisibleState;

        bool _SaveVisible;

        bool _TransferItemsVisible;

        bool _WeekdaysVisible;

        bool _TransferVisible;

        /// <summary>
        /// Raised with the item list as sender on a valid Ok and with a null sender on Cancel, so a
        /// subscriber can tell the two apart by checking sender for null.
        /// </summary>
        public event EventHandler WeekdaysChanged;

        List<CheckItem> _item;
        /// <summary>
        /// Created on first access, so Init can add to it without a separate allocation.
        /// </summary>
        public List<CheckItem> item
        {
            get
            {
                if (_item == null)
                {
                    _item = new List<CheckItem>();
                }
                return _item;
            }
            set { _item = value; }
        }

        /// <summary>
        /// Defines how many Values are visible in a popover, before scrolling
        /// </summary>
        public int MaxValuesVisibleInListeView { get; set; } = 7;

        /// <summary>
        /// Will be used to calculate the height of the List View, if more items than MaxValuesVisibleInListeView available
        /// </summary>
        int ItemHeightDefine { get; set; } = 50;

        /// <summary>
        /// isChecked must hold at least seven values, in the order of IDs 0 to 6. With fewer
        /// values, indexing in Init throws IndexOutOfRangeException. Init also calls ShowPage, so
        /// the push starts before the Animation and BindingContext assignments below run.
        /// </summary>
        public RCWeekdayPopUpPage(params bool[] isChecked)
        {
            InitializeComponent();

            CloseWhenBackgroundIsClicked = false;

            Init(isChecked);

            this.Animation = Models.PopupAnimations.MyPopupAnimations.GetMyScaleAnimation();

            //Define Properties binding
            BindingContext = this;

        }

        Models.CheckItem _SelectedItem;
        /// <summary>
        /// Any non-null value is cleared at once by the recursive assignment, which sets the field
        /// to null and then returns on the null check. No change notification is raised, and tapped
        /// entries are handled in ListView_ItemTapped instead.
        /// </summary>
        public Models.CheckItem SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                if (_SelectedItem == null)
                {
                    return;
                }

                SelectedItem = null;
            }
        }

        /// <summary>
        /// Order matters here: the item entries must exist before Items is copied from them, and
        /// Items must be set before the height is calculated from it.
        /// </summary>
        void Init(params bool[] isChecked)
        {
            Command_Mo_So_Clicked = new RelayCommand(Button_Mo_So_Clicked);
            Command_Mo_Fr_Clicked = new RelayCommand(Button_Mo_Fr_Clicked);
            Command_Sa_So_Clicked = new RelayCommand(Button_Sa_So_Clicked);

            Command_Save_Clicked = new RelayCommand(Button_Save_Clicked);
            Command_Cancel_Clicked = new RelayCommand(Button_Cancel_Clicked);

            DescriptionLabel = AppLanguages.AppResources.Localization.Wochentag;

            // IDs equal the list positions, and both ListView_ItemTapped and the range buttons
            // rely on that when they look up or index entries.
            item.Add(new CheckItem() { ID = 0, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Montag, Checked = isChecked[0] });
            item.Add(new CheckItem() { ID = 1, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Dienstag, Checked = isChecked[1] });
            item.Add(new CheckItem() { ID = 2, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Mittwoch, Checked = isChecked[2] });
            item.Add(new CheckItem() { ID = 3, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Donnerstag, Checked = isChecked[3] });
            item.Add(new CheckItem() { ID = 4, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Freitag, Checked = isChecked[4] });
            item.Add(new CheckItem() { ID = 5, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Samstag, Checked = isChecked[5] });
            item.Add(new CheckItem() { ID = 6, Auswahltyp = CheckItem.enumTyp.Wochentage, Name = AppLanguages.AppResources.Localization.Wochentage_Sonntag, Checked = isChecked[6] });

            Mo_Fr = AppLanguages.AppResources.Localization.Wochentage_kurz_Montag + " - " + AppLanguages.AppResources.Localization.Wochentage_kurz_Freitag;
            Mo_So = AppLanguages.AppResources.Localization.Wochentage_kurz_Montag + " - " + AppLanguages.AppResources.Localization.Wochentage_kurz_Sonntag;
            Sa_So = AppLanguages.AppResources.Localization.Wochentage_kurz_Samstag + " - " + AppLanguages.AppResources.Localization.Wochentage_kurz_Sonntag;

            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;
            Save = "Ok";

            Items = item.ToArray();

            // With the seven entries here, the calculated height is capped at 350.
            ListViewHeightRequest = CalculateListViewHeight(Items.ToList());

            ShowPage();
        }

        /// <summary>
        /// Only raises the event; nothing is unchecked or reset.
        /// </summary>
        private void Button_Cancel_Clicked()
        {
            if (WeekdaysChanged != null)
                WeekdaysChanged(null, EventArgs.Empty);
        }

        private async void Button_Save_Clicked()
        {
            // With every flag false, only the alert is shown and no event is raised, so the page
            // stays open.
            if (item.All(x => x.Checked == false))
            {
                await Application.Current.MainPage.DisplayAlert("No Day selected", "You have to select at least one Day", "Ok");
                return;
            }

            if (WeekdaysChanged != null)
                WeekdaysChanged(item, EventArgs.Empty);
        }

        /// <summary>
        /// Errors from the push are swallowed. Because the method is async void, callers cannot
        /// await the push or see it fail.
        /// </summary>
        public async void ShowPage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PushPopupAsync(this, true);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Always returns true, even when the pop threw and was caught.
        /// </summary>
        public async Task<bool> ClosePage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync(true);
            }
            catch (Exception ex)
            {

            }
            return true;
        }

        public delegate void ChangedEventHandler(object sender, EventArgs args);

        /// <summary>
        /// Assigning a new array holding the same objects raises the all-properties notification,
        /// which prompts the list to redraw the changed flags.
        /// </summary>
        void Update_View()
        {
            Items = item.ToArray();
        }
        /// <summary>
        /// Indexes 0 to 6 match IDs 0 to 6, so this checks all seven days; the two buttons below
        /// split them into 0 to 4 and 5 to 6.
        /// </summary>
        void Button_Mo_So_Clicked()
        {
            item.ElementAt(0).Checked = true;
            item.ElementAt(1).Checked = true;
            item.ElementAt(2).Checked = true;
            item.ElementAt(3).Checked = true;
            item.ElementAt(4).Checked = true;
            item.ElementAt(5).Checked = true;
            item.ElementAt(6).Checked = true;

            Update_View();
        }
        void Button_Mo_Fr_Clicked()
        {
            item.ElementAt(0).Checked = true;
            item.ElementAt(1).Checked = true;
            item.ElementAt(2).Checked = true;
            item.ElementAt(3).Checked = true;
            item.ElementAt(4).Checked = true;
            item.ElementAt(5).Checked = false;
            item.ElementAt(6).Checked = false;

            Update_View();
        }
        void Button_Sa_So_Clicked()
        {
            item.ElementAt(0).Checked = false;
            item.ElementAt(1).Checked = false;
            item.ElementAt(2).Checked = false;
            item.ElementAt(3).Checked = false;
            item.ElementAt(4).Checked = false;
            item.ElementAt(5).Checked = true;
            item.ElementAt(6).Checked = true;

            Update_View();
        }

        /// <summary>
        /// The local SelectedItem and _item hide the property and field of the same names.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var SelectedItem = (Models.CheckItem)e.Item;

            if (SelectedItem == null)
            {
                return;
            }

            if (SelectedItem.ID < 0)
            {
                return;
            }

            // Items.Count() is 7, so IDs 0 to 7 pass these checks. ID 7 then matches no entry,
            // FirstOrDefault returns null, and the tap does nothing.
            if (SelectedItem.ID > Items.Count())
            {
                return;
            }

            CheckItem _item = Items.FirstOrDefault(x => x.ID == SelectedItem.ID);

            if (_item != null)
            {
                // The toggle changes the same object that item holds, so Save sees it. Update_View
                // is not called, so no page-wide notification is raised here.
                _item.Checked = !_item.Checked;
            }
        }

        public double ListViewHeightRequest
        {
            get { return _ListViewHeightRequest; }
            set
            {
                _ListViewHeightRequest = value;
                this.OnPropertyChanged(null);
            }
        }
        double _ListViewHeightRequest;

        /// <summary>
        /// Adds 100 per entry and caps the total at MaxValuesVisibleInListeView times
        /// ItemHeightDefine. For example, 7 entries give 700, which is capped to 7 × 50 = 350; 3
        /// entries give 300, which stays under the cap; an empty list gives 0.
        /// </summary>
        double CalculateListViewHeight(List<CheckItem> collection)
        {
            double max = 0;
            foreach (var item in collection)
            {
                max = max + 100;
            }

            // The cap uses MaxValuesVisibleInListeView as it stands when Init runs inside the
            // constructor, so a value set later through an object initializer doesn't change the
            // height.
            if (max > MaxValuesVisibleInListeView * ItemHeightDefine)
            {
                max = MaxValuesVisibleInListeView * ItemHeightDefine;
            }

            return max;
        }

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// Closes the page only on the first call; the disposedValue flag turns later calls into
        /// no-ops. The disposing argument is not read.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                await ClosePage();
                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose(true) is async void, so this returns before the popup has finished closing.
        /// </summary>
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht.Den Bereinigungscode in Dispose(bool disposing) weiter oben einfügen.
            Dispose(true);
        }
        #endregion
    }
}
