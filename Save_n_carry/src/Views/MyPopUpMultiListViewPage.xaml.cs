/*
 * Shows a modal popup with one of two checkbox lists, picked by the CheckItem.enumTyp passed to
 * the constructor: the seven weekdays of a SchaltzeitStructClass entry, or two or three transfer
 * options for a UserProject. The constructor fills the Items collection and sets the visibility
 * and height properties for that mode. It then wires the tap handler of the matching list view,
 * pushes the page onto the popup stack and makes the page its own BindingContext. Taps and the
 * weekday preset commands flip CheckItem.Checked. Save raises SaveClickedEvent with a list copy of
 * Items as sender and pops the popup, while Cancel raises CancelClickedEvent and pops it. In
 * weekday mode Save is refused when no day is checked, or when an astro switching function clashes
 * on a checked day with another entry of the project on the same channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Save_n_carry.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Extensions;
using System.Collections.ObjectModel;
using AppLanguages;
using static Save_n_carry.Models.CheckItem;
using ReactiveUI;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using Plugin.Clocks;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPopUpMultiListViewPage : Rg.Plugins.Popup.Pages.PopupPage ,IDisposable
    {
        /// <summary>
        /// Raised by the Cancel command with a null sender just before the popup is popped, so
        /// subscribers get no selection.
        /// </summary>
        public event EventHandler CancelClickedEvent;
        /// <summary>
        /// Raised on a successful Save with a new List&lt;CheckItem&gt; copied from Items as the
        /// sender, so handlers read the checked states from the sender.
        /// </summary>
        public event EventHandler SaveClickedEvent;

        /// <summary>
        /// Text color is read from the OEM color string once, when the page instance is created.
        /// </summary>
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
        /// <summary>
        /// These command properties raise no change notification, so they must be assigned by
        /// Init_RelayCommands before BindingContext is set at the end of the constructor.
        /// </summary>
        public RelayCommand Command_Mo_So_Clicked { get; set; }
        public RelayCommand Command_Mo_Fr_Clicked { get; set; }
        public RelayCommand Command_Sa_So_Clicked { get; set; }
        public RelayCommand Command_Save_Clicked { get; set; }
        public RelayCommand Command_Cancel_Clicked { get; set; }

        /// <summary>
        /// Mode chosen in the constructor. Button_Save_Clicked switches on it to decide whether the
        /// weekday checks run before saving.
        /// </summary>
        CheckItem.enumTyp enumTyp;

        /// <summary>
        /// Entry whose weekdays are edited. It is only set in weekday mode and is read again by
        /// Button_Save_Clicked and CheckIfAstroConflict.
        /// </summary>
        SchaltzeitStructClass SWT { get; set; }
        UserProject project { get; set; }
        /// <summary>
        /// Index of the edited entry in project.UserSWTList, or -1. CheckIfAstroConflict removes
        /// that index from its copy so the entry is not compared with itself.
        /// </summary>
        int clickedPosition { get; set; }
        /// <summary>
        /// Mo_So, Mo_Fr and Sa_So hold the labels of the three preset buttons, built from localized
        /// short day names in SetWeekdayView.
        /// </summary>
        public string Mo_So
        {
            get => _Mo_So;
            set
            {
                _Mo_So = value;
                OnPropertyChanged();
            }
        }
        string _Mo_So;

        public string Mo_Fr
        {
            get => _Mo_Fr;
            set
            {
                _Mo_Fr = value;
                OnPropertyChanged();
            }
        }
        string _Mo_Fr;

        public string Sa_So
        {
            get => _Sa_So;
            set
            {
                _Sa_So = value;
                OnPropertyChanged();
            }
        }
        string _Sa_So;

        public string Save
        {
            get => _Save;
            set
            {
                _Save = value;
                OnPropertyChanged();
            }
        }
        string _Save;

        public string Cancel
        {
            get => _Cancel;
            set
            {
                _Cancel = value;
                OnPropertyChanged();
            }
        }
        string _Cancel;

        public string DescriptionLabel
        {
            get
            {
                return _DescriptionLabel;
            }
            set
            {
                _DescriptionLabel = value;
                OnPropertyChanged();
            }
        }
        string _DescriptionLabel;

        public string LabelText
        {
            get
            {
                return _LabelText;
            }
            set
            {
                _LabelText = value;
                OnPropertyChanged();
            }
        }
        string _LabelText;

        public bool itemChecked
        {
            get
            {
                return _itemChecked;
            }
            set
            {
                _itemChecked = value;
                OnPropertyChanged();
            }
        }
        bool _itemChecked;

        /// <summary>
        /// Only SetWeekdayView sets this, so it stays false in transfer mode.
        /// </summary>
        public bool VisibleState
        {
            get
            {
                return _VisibleState;
            }
            set
            {
                _VisibleState = value;
                OnPropertyChanged();
            }
        }
        bool _VisibleState;
        
        /// <summary>
        /// SaveVisible is true only in weekday mode and TransferVisible only in transfer mode; the
        /// two setup methods always set them as opposites.
        /// </summary>
        public bool SaveVisible
        {
            get
            {
                return _SaveVisible;
            }
            set
            {
                _SaveVisible = value;
                OnPropertyChanged();
            }
        }
        bool _SaveVisible;

        public bool TransferVisible
        {
            get
            {
                return _TransferVisible;
            }
            set
            {
                _TransferVisible = value;
                OnPropertyChanged();
            }
        }
        bool _TransferVisible;

        public bool TransferItemsVisible
        {
            get
            {
                return _TransferItemsVisible;
            }
            set
            {
                _TransferItemsVisible = value;
                OnPropertyChanged();
            }
        }
        bool _TransferItemsVisible;

        public bool WeekdaysVisible
        {
            get => _WeekdaysVisible;
            set
            {
                _WeekdaysVisible = value;
                OnPropertyChanged();
            }
        }
        bool _WeekdaysVisible;

        /// <summary>
        /// Height of the transfer list: 0 in weekday mode, and Items.Count times 50 in transfer
        /// mode.
        /// </summary>
        public int TransferItemsHeightRequest { get=>_TransferItemsHeightRequest;
            set
            {
                _TransferItemsHeightRequest = value;
                OnPropertyChanged();
            }
        }
        int _TransferItemsHeightRequest;

        /// <summary>
        /// Bound enabled state of Save. It starts true and is recomputed by
        /// CheckIfSaveShouldBeEnabeld after weekday changes.
        /// </summary>
        public bool SaveEnabeld
        {
            get
            {
                return _SaveEnabeld;
            }
            set
            {
                _SaveEnabeld = value;
                OnPropertyChanged();
            }
        }
        bool _SaveEnabeld = true;

        


        
        /// <summary>
        /// SelectedItemChanged wird immer aufgerufen nach dem Initialisieren.
        /// Eine Lösung ist SelectedItem auf Null zu Zeigen.
        /// Ist SelectedItem schon null will der nächste Aufruf der Methode nicht gehandelt werden
        /// </summary>
        public CheckItem SelectedItem {
            get => _SelectedItem;
            // Any non-null value is replaced by null through a recursive set, so a tapped row
            // never stays selected. The inner call sees null and stops at the early return.
            set
            {
                _SelectedItem = value;
                if (_SelectedItem == null) return;
                SelectedItem = null;
            }
        }
        /// <summary>
        /// Static, so the backing value is shared by every instance of this page; because of the
        /// reset above it is null after each set.
        /// </summary>
        static CheckItem _SelectedItem;


        /// <summary>
        /// Together with ItemHeightDefine this caps the weekday list height at 7 * 50 = 350 in
        /// CalculateListViewHeight.
        /// </summary>
        public int MaxValuesVisibleInListeView { get; set; } = 7;

        private int ItemHeightDefine { get; set; } = 50;

        /// <summary>
        /// Each command wraps one private handler below; the XAML buttons bind to these properties.
        /// </summary>
        private void Init_RelayCommands()
        {
            Command_Mo_So_Clicked = new RelayCommand(Button_Mo_So_Clicked);
            Command_Mo_Fr_Clicked = new RelayCommand(Button_Mo_Fr_Clicked);
            Command_Sa_So_Clicked = new RelayCommand(Button_Sa_So_Clicked);
            Command_Save_Clicked = new RelayCommand(Button_Save_Clicked);
            Command_Cancel_Clicked = new RelayCommand(Button_Cancel_Clicked);
        }

        /// <summary>
        /// interne Listview
        /// </summary>
        public ObservableCollection<CheckItem> Items { get; set; } = new ObservableCollection<CheckItem>();

        /// <summary>
        /// Puts the page into weekday mode: localized labels for the three preset buttons, Save
        /// visible, and the transfer controls hidden with zero height.
        /// </summary>
        private void SetWeekdayView()
        {
            DescriptionLabel = AppResources.Localization.Wochentag;
            VisibleState = true;

            Mo_Fr = AppResources.Localization.Wochentage_kurz_Montag +" - "+ AppResources.Localization.Wochentage_kurz_Freitag;
            Mo_So = AppResources.Localization.Wochentage_kurz_Montag + " - " + AppResources.Localization.Wochentage_kurz_Sonntag;
            Sa_So = AppResources.Localization.Wochentage_kurz_Samstag + " - " + AppResources.Localization.Wochentage_kurz_Sonntag;
            // The Save text is assigned only in weekday mode.
            Save = "Ok";
            TransferVisible = false;
            SaveVisible = true;
            WeekdaysVisible = true;
            TransferItemsHeightRequest = 0;
            TransferItemsVisible = false;
        }
        /// <summary>
        /// Builds one CheckItem per day, Monday first, with an ID equal to its position 0..6 and
        /// checked from SWT.Wochentage at the same index; SWT must be non-null with at least seven
        /// entries. ItemTappedByUser and the preset buttons rely on IDs being equal to positions.
        /// </summary>
        private void CreateWeekdayItemList(SchaltzeitStructClass SWT)
        {
            // Each weekday item gets a CheckItemChangedstate handler so that a change re-evaluates
            // SaveEnabeld; transfer items get none.
            CheckItem NewItem = new CheckItem() { ID = 0, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Montag, Checked = SWT.Wochentage[0] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 1, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Dienstag, Checked = SWT.Wochentage[1] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 2, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Mittwoch, Checked = SWT.Wochentage[2] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 3, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Donnerstag, Checked = SWT.Wochentage[3] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 4, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Freitag, Checked = SWT.Wochentage[4] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 5, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Samstag, Checked = SWT.Wochentage[5] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            NewItem = new CheckItem() { ID = 6, Auswahltyp = enumTyp.Wochentage, Name = AppResources.Localization.Wochentage_Sonntag, Checked = SWT.Wochentage[6] };
            NewItem.CheckItemChangedstate += MyCheckItem_CheckItemChangedstate;
            Items.Add(NewItem);
            // The XAML binds ItemsSource to Items too (TwoWay, so the binding stays), hence Items is public.
            WeekdayListView.ItemsSource = Items;
        }

        /// <summary>
        /// Only weekday items are subscribed, so changes in transfer mode never reach this handler.
        /// </summary>
        private void MyCheckItem_CheckItemChangedstate(object sender, EventArgs e)
        {
            /// Hier ist die Möglichkeit abzufangen ob Save erlaubt ist.
            CheckIfSaveShouldBeEnabeld();
        }

        /// <summary>
        /// Adds transfer options with IDs 0 and 1, and also ID 2 for projects that are not remote.
        /// Option 0 starts checked and option 1 unchecked, and option 2 starts checked only when
        /// the clock function type is HotelClock. This must run before SetTransferView, which sizes
        /// the list from Items.Count.
        /// </summary>
        private void CreateTransferItemList(UserProject project)
        {
            /// die erste für den Kommentar, kanners wir schon
            Items.Add(new CheckItem() { 
                ID = 0, 
                Auswahltyp = enumTyp.Transfer, 
                Name = AppResources.Options.Localization.Options_TextSWT, 
                Checked = true });

            /// die zweite für den Kommentar, kanners wir schon
            Items.Add(new CheckItem()
            {
                ID = 1,
                Auswahltyp = enumTyp.Transfer,
                Name = AppResources.Options.Localization.Options_TextZeitUebertragen,
                Checked = false
            });
            /// Nur bei Projekten, die nicht ferngesteuert sind, erscheint eine Checkbox für die Übertragung von Einstellungen
            if (!project.IsRemoteProject)
            {
                /// die dritte für den Kommentar, kanners wir schon
                Items.Add(new CheckItem()
                {
                    ID = 2,
                    Auswahltyp = enumTyp.Transfer,
                    Name = AppResources.Localization.Settings + ":",
                    Checked = project.ClockSettings.clockFunctions.ClockFunctionType == ClockFunctions.en_ClockfunctionType.HotelClock
                });
            }

            // Each page instance fills Items for only one mode, so this list view sees only
            // transfer options.
            TransferListView.ItemsSource = Items;
        }

        /// <summary>
        /// Switches to transfer mode and sizes the list at Items.Count * 50. For example, three
        /// options give 150, and a remote project with two options gives 100.
        /// </summary>
        private void SetTransferView()
        {
            DescriptionLabel = AppResources.Notifications.Localization.Send_Label;
            TransferVisible = true;
            SaveVisible = false;
            WeekdaysVisible = false;

            // Anzahl Items mal Faktor:50 ergibt die Höhe der Listview die einstellbar sein muss
            TransferItemsHeightRequest = Items.Count() * 50;
            TransferItemsVisible = true;
        }
               
        /// <summary>
        /// The preset buttons only act when Items holds exactly seven entries, which only the
        /// weekday list has; indexes 0..6 are Monday to Sunday as built by CreateWeekdayItemList.
        /// </summary>
        private void Button_Mo_So_Clicked()
        {
            if(Items.Count == 7)
            {
                Items.ElementAt(0).Checked = true;
                Items.ElementAt(1).Checked = true;
                Items.ElementAt(2).Checked = true;
                Items.ElementAt(3).Checked = true;
                Items.ElementAt(4).Checked = true;
                Items.ElementAt(5).Checked = true;
                Items.ElementAt(6).Checked = true;
            }
        }
        /// <summary>
        /// Checks Monday to Friday and clears Saturday and Sunday.
        /// </summary>
        private void Button_Mo_Fr_Clicked()
        {
            if (Items.Count == 7)
            {
                Items.ElementAt(0).Checked = true;
                Items.ElementAt(1).Checked = true;
                Items.ElementAt(2).Checked = true;
                Items.ElementAt(3).Checked = true;
                Items.ElementAt(4).Checked = true;
                Items.ElementAt(5).Checked = false;
                Items.ElementAt(6).Checked = false;
            }
        }
        /// <summary>
        /// Checks only Saturday and Sunday and clears the five working days.
        /// </summary>
        private void Button_Sa_So_Clicked()
        {
            if (Items.Count == 7)
            {
                Items.ElementAt(0).Checked = false;
                Items.ElementAt(1).Checked = false;
                Items.ElementAt(2).Checked = false;
                Items.ElementAt(3).Checked = false;
                Items.ElementAt(4).Checked = false;
                Items.ElementAt(5).Checked = true;
                Items.ElementAt(6).Checked = true;
            }
        }

        /// <summary>
        /// Toggles the tapped item. In weekday mode the ID is used directly as the index into
        /// Items, which works because IDs equal positions, and Save's enabled state is then
        /// recomputed. In transfer mode the first item with a matching ID is toggled and the Save
        /// state is left unchanged.
        /// </summary>
        private void ItemTappedByUser(int selectedItem, enumTyp selectedTyp)
        {
            
            // Negative IDs are ignored.
            if (selectedItem < 0)
                return;
            if (selectedItem > Items.Count)
                return;
            switch (selectedTyp)
            {
                case enumTyp.Wochentage:
                    CheckItem item = Items.ElementAt(selectedItem);
                    item.Checked = !item.Checked;
                    CheckIfSaveShouldBeEnabeld();
                    break;
                
                case enumTyp.Transfer:
                    IEnumerable<CheckItem> items = Items.Where(x => x.ID == selectedItem);
                    if (items != null)
                    {
                        CheckItem tmp = items.ElementAt(0);
                        tmp.Checked = !tmp.Checked;
                    }
                    break;
            }
        }

        /// <summary>
        /// SWT is needed only for enumTyp.Wochentage, and must then be non-null. clickedPosition
        /// defaults to -1, which makes CheckIfAstroConflict compare against every entry of
        /// project.UserSWTList.
        /// </summary>
        public MyPopUpMultiListViewPage(UserProject project, CheckItem.enumTyp typ, SchaltzeitStructClass SWT = null,int clickedPosition = -1)
        {
            this.project = project;
            enumTyp = typ;
            this.clickedPosition = clickedPosition;

            // InitializeComponent must come first so that WeekdayListView and TransferListView
            // exist before the mode setup touches them.
            InitializeComponent();
            Animation = MyPopupAnimations.GetMyScaleAnimation();
            CloseWhenBackgroundIsClicked = false;
            /// RelayCommandos bzw User Interface wird aufgebaut
            Init_RelayCommands();
            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;

            switch (typ)
            {
                case enumTyp.Wochentage:
                     // typ Wochentage, hier wird aufgezapft wenn die Popupseite von Wochentage geoffnet wird.
                    /// weil die klasse ein echtes Property braucht
                    this.SWT = SWT;
                    SetWeekdayView();
                    /// die durchzuführende Funktion, wird als Methode aufgerufen
                    CreateWeekdayItemList(SWT);
                    // Removing the handler before adding it keeps it from being attached twice.
                    WeekdayListView.ItemTapped -= WeekdayItemTapped;
                    WeekdayListView.ItemTapped += WeekdayItemTapped;
                    // Seven weekday items sum to 7 * 100 = 700, which is capped to 350, so this
                    // mode always requests 350.
                    double maxListViewHeight = CalculateListViewHeight(Items);
                    ListViewHeightRequest = maxListViewHeight;
                    break;
                case enumTyp.Transfer:
                    // typ Übernahme(Transfer), hier wird aufgezapft wenn die Popupseite von Transfer geoffnet wird.
                    CreateTransferItemList(project);
                    SetTransferView();
                    TransferListView.ItemTapped -= TransferItemTapped;
                    TransferListView.ItemTapped += TransferItemTapped;
                    break;
            }
            
            // OpenPage is async void and not awaited, so the push starts while the constructor
            // goes on to assign BindingContext.
            OpenPage();

            BindingContext = this;
        }
        private async void OpenPage()
        {
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }
        /// <summary>
        /// Pops the top popup and discards any exception, so a failed close stays silent; only
        /// Dispose calls it.
        /// </summary>
        private async void ClosePage()
        {
            try
            {
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Xamarin.Forms.Application.Current.MainPage.Navigation);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Both tap handlers cast e.Item to CheckItem and forward its ID and type to
        /// ItemTappedByUser.
        /// </summary>
        private void TransferItemTapped(object sender, ItemTappedEventArgs e)
        {
            CheckItem item = (CheckItem)e.Item;
            ItemTappedByUser(item.ID, item.Auswahltyp);
        }
        private void WeekdayItemTapped(object sender, ItemTappedEventArgs e)
        {
            CheckItem item = (CheckItem)e.Item;
            ItemTappedByUser(item.ID, item.Auswahltyp);
        }
        /// <summary>
        /// Subscribers are notified first, then the topmost popup is popped from the main page's
        /// navigation.
        /// </summary>
        private async void Button_Cancel_Clicked()
        {
            CancelClickedEvent?.Invoke(null,EventArgs.Empty);
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
        }

        /// <summary>
        /// Weekday mode checks two conditions in order: at least one checked day, and then no clash
        /// from CheckIfAstroConflict. The clash check runs only when the project lists Astro among
        /// its switching types and SWT uses one of four astro functions. If a check fails, the
        /// method returns without raising the event or closing; an empty selection is silent, while
        /// a clash shows an alert. Transfer mode always raises the event and closes.
        /// </summary>
        private async void Button_Save_Clicked()
        {
            /// Wochentage Einstellungen werden neu gebildet und im Event gemeldet.
            bool flag;
            switch (enumTyp)
            {
                case enumTyp.Wochentage:
                    /// Hier eine Sicherheitsabfrage ob mindestens ein Wochentag ausgewählt wurde.
                    /// wenn nicht bricht die Methode ab.
                    flag = false;
                    // flag becomes true as soon as any day is checked. With none checked the
                    // method returns and the popup stays open.
                    foreach (var item in Items)
                    {
                        if (item.Checked)
                            flag = true;
                    }
                    if (!flag)
                        return;
                    else
                    {
                        /// wenn es Astro-Punkte gibt muss geprüft werden welche Tage ausgewählt wurden
                        /// und ob diese in einer anderen Schalttaste schon belegt sind wenn ja wird das in 
                        /// Prüfung hiermit ausgegeben
                        /// Fehler Wird nur ausgegeben nicht behandelt
                        if(project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
                        {
                            // Only these four Schaltfunktion values are checked for clashes; any
                            // other value saves directly.
                            if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.ImpulsAstro1Impulsbreite ||
                                SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.ImpulsAstro2Impulsbreiten ||
                                SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.DauerlichtAstro1Impulsbreite ||
                                SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.DauerlichtAstro2Impulsbreiten)
                            {
                                if (CheckIfAstroConflict(Items, out List<string> result))
                                {
                                    /// Gibt nur den Fehler aus, wenn ein Fehler vorhanden war.
                                    string weekDayMessageWithStrings = null;
                                    // Joins the clashing day names, one per line after the
                                    // localized description. The same day can appear once for each
                                    // clashing entry.
                                    foreach(var item in result)
                                    {
                                        weekDayMessageWithStrings = weekDayMessageWithStrings + item + "\n";
                                    }
                                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                                        title: "",
                                        message: AppResources.Notifications.Localization.AstroUsedDescription_Days
                                        + "\n" + weekDayMessageWithStrings,
                                        cancel: "Ok");
                                    // Returns after the alert, leaving the popup open so the user
                                    // can change the days.
                                    return;
                                }
                                else
                                {
                                    // Passes a new list so that later changes to the Items
                                    // collection do not change what subscribers received.
                                    SaveClickedEvent?.Invoke(Items.ToList(), EventArgs.Empty);
                                    await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
                                }
                            }
                            else
                            {
                                SaveClickedEvent?.Invoke(Items.ToList(), EventArgs.Empty);
                                await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
                            }
                        }
                        else
                        {
                            SaveClickedEvent?.Invoke(Items.ToList(), EventArgs.Empty);
                            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
                        }
                    }
                    break;
                case enumTyp.Transfer:
                    /// die Transferübertragung wird direkt ohne weitere Abfragen im Event versendet.
                    SaveClickedEvent?.Invoke(Items.ToList(), EventArgs.Empty);
                    await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
                    break;
            }
        }

        /// <summary>
        /// Methode prüft ob in den gewünschten Wochentagen schon gesetzte Astrokanneleinstellungen gibt die dem gleich sind was 
        /// grade für eine Schalttaste definiert werden soll
        /// </summary>
        /// <param name="items"></param>
        /// <param name="WeekdaysWithConflict"></param>
        /// <returns></returns>
        private bool CheckIfAstroConflict(ObservableCollection<CheckItem> items,out List<string> WeekdaysWithConflict)
        {
            // The edited entry's channel and switching function are compared with every other
            // entry of the project.
            var tmpchannel = SWT.Kanal;
            var tmpfunk= SWT.Schaltfunktion;

            bool[] weekdaysXOR = new bool[7];
            // Works on a copy, so removing the edited entry leaves project.UserSWTList unchanged.
            List<SchaltzeitStructClass> WorkingProject = project.UserSWTList.ToList();
            WeekdaysWithConflict = new List<string>();

            /// grade gewählte SWT wird aus der Prüfung genommen
            if (clickedPosition > -1)
            {
                // clickedPosition must be a valid index into UserSWTList here; the entry at that
                // index is the one being edited.
                WorkingProject.RemoveAt(clickedPosition);
            }

            // An entry clashes on day i only when its Kanal sequence equals SWT.Kanal element by
            // element, its Schaltfunktion is the same, and both it and the popup have day i
            // checked. Example: the popup has Monday to Friday checked and another entry has
            // Friday and Saturday on the same channel and function. That adds one name, for Friday
            // (index 4), and returns true.
            foreach(var item in WorkingProject)
            {
                if(item.Kanal.SequenceEqual(tmpchannel))
                {
                    if(item.Schaltfunktion == tmpfunk)
                    {
                        // The loop runs to the length of SWT.Wochentage while the checked state is
                        // read from items by position, so items needs at least that many entries.
                        for (int i = 0; i < SWT.Wochentage.Count(); i++)
                        {
                            if (items.ElementAt(i).Checked && item.Wochentage[i])
                            {
                                switch(i)
                                {
                                    case 0:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Montag);
                                        break;
                                    case 1:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Dienstag);
                                        break;
                                    case 2:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Mittwoch);
                                        break;
                                    case 3:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Donnerstag);
                                        break;
                                    case 4:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Freitag);
                                        break;
                                    case 5:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Samstag);
                                        break;
                                    case 6:
                                        WeekdaysWithConflict.Add(AppResources.Localization.Wochentage_Sonntag);
                                        break;
                                }
                                // weekdaysXOR records which days clashed; the method returns true
                                // when any day was marked.
                                weekdaysXOR[i] = true;
                            }
                        }
                    }
                }
            }
            if (weekdaysXOR.Any(x => x.Equals(true)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums 100 per weekday item and 50 per other item, then caps the total at
        /// MaxValuesVisibleInListeView * ItemHeightDefine, which is 350 with the defaults. An empty
        /// collection gives 0.
        /// </summary>
        private double CalculateListViewHeight(ObservableCollection<CheckItem> collection)
        {
            double listViewHeight = 0;
            foreach(var item in collection)
            {
                if(item.Auswahltyp == enumTyp.Wochentage)
                {
                    listViewHeight += (double)100;
                }
                else
                {
                    listViewHeight += (double)50;
                }
            }
            if(listViewHeight > (MaxValuesVisibleInListeView * ItemHeightDefine))
            {
                listViewHeight = (MaxValuesVisibleInListeView * ItemHeightDefine);
            }
            return listViewHeight;
        }

        /// <summary>
        /// Height request for the weekday list, set once in the constructor from
        /// CalculateListViewHeight.
        /// </summary>
        public double ListViewHeightRequest
        {
            get => _ListViewHeightRequest;
            set
            {
                _ListViewHeightRequest = value;
                OnPropertyChanged();
            }
        }
        double _ListViewHeightRequest;

        /// <summary>
        /// prüft ob "Save" erlaubt sein soll
        /// </summary>
        private void CheckIfSaveShouldBeEnabeld()
        {
            // Save is disabled when no item is checked. An empty Items also counts as none
            // checked, because All returns true on an empty sequence.
            if (Items.All(x => x.Checked == false))
            {
                SaveEnabeld = false;
            }
            else
            {
                SaveEnabeld = true;
            }
        }
        /// <summary>
        /// Guards Dispose so that ClosePage runs at most once per instance.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// schließen soll das Popup bei jedem close Event
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // ClosePage is async void, so Dispose returns before the popup has closed, and it
                // pops whatever popup is on top at that moment.
                ClosePage();
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
