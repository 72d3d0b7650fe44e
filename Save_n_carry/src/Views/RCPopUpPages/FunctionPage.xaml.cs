/*
 * Shows a popup list of remote-control function entries, lets the user pick one and reports the
 * choice through the FunctionChanged event. A constructor pushes the page onto the popup stack,
 * fills the list where it is given one, and preselects an entry. Tapping a row moves the
 * light-blue highlight and remembers that row's text. OK raises the event with that text as
 * sender, and Cancel raises it with a null sender. Neither button closes the popup, so the owner
 * calls ClosePage or Dispose to pop it.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Save_n_carry.Models;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.RCHelper;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.RCPopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionPage : PopupPage, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The result travels in the sender argument rather than in the event args. It is the
        /// chosen entry's RCFunctionText after OK, or null after Cancel, so a subscriber must check
        /// for null before using it.
        /// </summary>
        public event EventHandler FunctionChanged;
        public delegate void ChangedEventHandler(object sender, EventArgs args);
        /// <summary>
        /// One row of the list: display text, icon file name, icon scale and a background highlight
        /// colour.
        /// </summary>
        public class RCFunctionClass : INotifyPropertyChanged
        {
            string _RCFunctionText;
            Color _ItemHighlightColor = Color.Transparent;
            string _RCFunctionImage;
            double _RCFuncfionImage_Scale;
            public string RCFunctionText
            {
                get => _RCFunctionText;
                set
                {
                    _RCFunctionText = value;
                }
            }
            /// <summary>
            /// This is the only property of the row that raises PropertyChanged, so only highlight
            /// changes reach a row that is already shown; text, image and scale must be set before
            /// the row is bound.
            /// </summary>
            public Color ItemHighlightColor 
            {
                get => _ItemHighlightColor; 
                set 
                { 
                    _ItemHighlightColor = value;
                    OnPropertyChanged();
                }
            }
            public string RCFunctionImage 
            { 
                get => _RCFunctionImage; 
                set 
                {
                    _RCFunctionImage = value;
                } 
            }
            public double RCFunctionImage_Scale 
            { 
                get => _RCFuncfionImage_Scale; 
                set 
                {
                    _RCFuncfionImage_Scale = value;
                } 
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The caller's member name fills propertyName, so the setter above reports
            /// "ItemHighlightColor" without naming it.
            /// </summary>
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        string _Titel;
        public string Titel
        {
            get => _Titel;
            set
            {
                _Titel = value;
                // OnPropertyChanged here resolves to the Xamarin.Forms base page's method, which
                // notifies the XAML bindings of this page.
                OnPropertyChanged();
            }
        }
        string _Cancel;
        public string Cancel
        {
            get => _Cancel;
            set
            {
                
                _Cancel = value;
                OnPropertyChanged();
            }
        }

        string _Save;
        public string Save
        {
            get => _Save;
            set
            {
                _Save = value;
                OnPropertyChanged();
            }
        }
       
        /// <summary>
        /// Together these cap the list height at 10 rows of 55 units each, which is 550.
        /// </summary>
        int MaxValuesVisibleInListeView = 10;
        int ItemHeightDefine = 55;
        public double ListViewHeightRequest { get; set; }
        double IconScale = 0.5;
        public ObservableCollection<RCFunctionClass> RCFunktionList { get; set; }//Wird von der ListView benutzt

        RCListStruct currentItem;
        /// <summary>
        /// Holds the chosen entry's display text, not the entry itself. It stays null until
        /// FindItemInListAndHighlight runs with Save set and finds a match, and until then OK
        /// raises nothing.
        /// </summary>
        string SelectedItemToSave;
        public RelayCommand Command_CancelClicked { get; set; }
        public RelayCommand Command_SaveClicked { get; set; }
        string ReturnValue;
        Defines.UpDown ID;
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

        
        /// <summary>
        /// The order matters: Init fills RCFunktionList, and FindItemInListAndHighlight then
        /// searches that list. ListViewHeightRequest raises no change notification, so it must be
        /// computed before BindingContext is assigned for the binding to read the right value.
        /// </summary>
        public FunctionPage(IEnumerable<RCFunctionClass> AvailableFunctions, RCFunctionClass ItemToHighlight)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
            Init_Commands();
            SetTexts();
            Init(AvailableFunctions);
            OpenPage();
            // Highlighting with Save set means pressing OK without tapping a row returns the
            // preselected entry's text. If no list entry has the same text, nothing is highlighted
            // or saved.
            FindItemInListAndHighlight(ItemToHighlight, true, true);
            Animation = MyPopupAnimations.GetMyScaleAnimation();
            BindingContext = this;//Interpretiert die Bindings im XAML für diese Klasse
        }
        /// <summary>
        /// This overload derives the entry to preselect from the clicked list item and the Up/Down
        /// value, and keeps both in fields.
        /// </summary>
        public FunctionPage(RCListStruct ClickedItem, Defines.UpDown ID)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
            currentItem = ClickedItem;
            this.ID = ID;
            Init_Commands();
            SetTexts();
            OpenPage();
            FindItemInListAndHighlight(ConvertRCListStructToRCFunctionClass(ClickedItem, ID), true, true);
            BindingContext = this;
        }
        void Init_Commands()
        {
            Command_SaveClicked = new RelayCommand(Save_Clicked);
            Command_CancelClicked = new RelayCommand(Cancel_Clicked);
        }
        void CalculateAndSetListViewHeight()
        {
            // The list is as tall as its rows up to the cap. For example, 4 entries give 4 * 55 =
            // 220, while 14 entries give 770, which is cut to 550.
            double heightRequest = RCFunktionList.Count * ItemHeightDefine;
            if (heightRequest > MaxValuesVisibleInListeView * ItemHeightDefine)//Prüfung, ist der Listview höher als die maximal sichtbaren Einträge
                heightRequest = MaxValuesVisibleInListeView * ItemHeightDefine;
            ListViewHeightRequest = heightRequest;
        }
        void SetTexts()
        {
            Titel = AppLanguages.AppResources.RC_Localization.Localization.Funktion;
            Save = "Ok";
            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;
        }

        void Init(IEnumerable<RCFunctionClass> ListOfAvailableItemsToChooseFrom)
        {
            RCFunktionList = new ObservableCollection<RCFunctionClass>();
            // The given sequence is copied into a new collection, so later changes to the caller's
            // sequence do not reach the list.
            ListOfAvailableItemsToChooseFrom.ToList().ForEach(x =>
            {
                RCFunktionList.Add(x);
            });

            CalculateAndSetListViewHeight();
            ListViewEinträge.ItemsSource = RCFunktionList;

            // Removing the handler before adding it keeps a second call to Init from subscribing
            // twice.
            ListViewEinträge.ItemSelected -= ListViewEinträge_ItemSelected;
            ListViewEinträge.ItemSelected += ListViewEinträge_ItemSelected;

        }

        /// <summary>
        /// Maps an item's first graphic file name to a row with localised text, the same icon and
        /// IconScale. The Up and Down branches map the same way. For any other file name the
        /// returned row keeps null text and image and a scale of 0.
        /// </summary>
        private RCFunctionClass ConvertRCListStructToRCFunctionClass(RCListStruct ListItem, Defines.UpDown UpOrDown)
        {
            RCFunctionClass functionClass = new RCFunctionClass();
            switch(UpOrDown)
            {
                case Defines.UpDown.Up:

                    switch (ListItem.FunctionGrafic_FirstEntry)
                    {
                        case "ic_auto_black.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Uhrzeit;
                            functionClass.RCFunctionImage = "ic_auto_black.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                        case "ic_astro.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                            functionClass.RCFunctionImage = "ic_astro.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                        case "ic_manual_invisible.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Off;
                            functionClass.RCFunctionImage = "ic_manual_invisible.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                    }

                    break;
                case Defines.UpDown.Down:

                    switch (ListItem.FunctionGrafic_FirstEntry)
                    {
                        case "ic_auto_black.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Uhrzeit;
                            functionClass.RCFunctionImage = "ic_auto_black.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                        case "ic_astro.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                            functionClass.RCFunctionImage = "ic_astro.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                        case "ic_manual_invisible.png":
                            functionClass.RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Off;
                            functionClass.RCFunctionImage = "ic_manual_invisible.png";
                            functionClass.RCFunctionImage_Scale = IconScale;
                            break;
                    }
                    break;
            }
            
            return functionClass;
        }


        //Alle farben zurücksetzen . Gewählter Eintrag wird hellblau dargestellt
        void ListViewEinträge_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
           
            // Every row is cleared first, so only the newly tapped row stays light blue. Its text
            // then becomes the value OK will return.
            RCFunctionClass ClickedItem = (RCFunctionClass)e.SelectedItem;
            foreach (RCFunctionClass _item in RCFunktionList)
            {
                _item.ItemHighlightColor = Color.Transparent;
            }
            FindItemInListAndHighlight(ClickedItem, true, true);
        }
        void SaveSelectedItem(RCFunctionClass Item)
        {
            SelectedItemToSave = Item.RCFunctionText;
        }
        void FindItemInListAndHighlight(RCFunctionClass SelectedFunction, bool Highlight, bool Save)
        {
            // Rows are matched by text, not by reference. That lets a freshly built
            // RCFunctionClass, as the second constructor makes, find its counterpart in the list.
            // When texts repeat, the first row with that text wins.
            RCFunctionClass item = RCFunktionList.FirstOrDefault(x=>x.RCFunctionText.Equals( SelectedFunction.RCFunctionText));
            if (item == null)
                return;

            if (Highlight)
                item.ItemHighlightColor = Color.LightBlue;
            else
                item.ItemHighlightColor = Color.Transparent;

            if (Save)
                SaveSelectedItem(item);
        }
        private void Cancel_Clicked()
        {
            // A null sender tells the subscriber that the dialog was cancelled.
            if (FunctionChanged != null)
                FunctionChanged(null, EventArgs.Empty);
        }
        private void Save_Clicked()
        {
           
            // With nothing selected, OK does nothing at all, and the page stays open.
            if(SelectedItemToSave != null && FunctionChanged != null)
                FunctionChanged(SelectedItemToSave, EventArgs.Empty);
        }
        async void OpenPage()
        {

            // async void: the constructor does not wait for the push, so the code after OpenPage
            // runs while the push may still be in progress.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Application.Current.MainPage.Navigation, this);
        }
        public async Task<bool> ClosePage()
        {
            try
            {
                // PopPopupAsync removes the topmost popup. Any exception is swallowed, so callers
                // always get true, whether or not a popup was removed.
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
            }
            catch
            { 

            }
            return true;
        }

        #region IDisposable Support
        private bool disposedValue = false;
        /// <summary>
        /// The first call closes the popup and then marks the page disposed, so later calls do
        /// nothing. Being async void, this returns to Dispose() before the close has finished.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                await ClosePage();
                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
            Dispose(true);
        }
        #endregion
    }
}
