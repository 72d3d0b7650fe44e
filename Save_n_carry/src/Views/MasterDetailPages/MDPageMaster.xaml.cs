/*
 * Builds the navigation menu of a master-detail layout. The constructor runs InitializeComponent,
 * fills the app name, the version line, the OEM colour and the localized menu texts, and hides
 * entries that should not show. It then copies the XAML-named labels and tappable StackLayouts
 * into public members so other code can reach them. BindingContext is set to the page itself last.
 * The debug button does not change any state; it raises a static event carrying the requested
 * visibility.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Project;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.BLE_ProductDefines;
using Plugin.GPSChecker;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MDPageMaster : ContentPage, INotifyPropertyChanged
    {
        #region Properties
        public RelayCommand DeveloperAccesClicked { get; set; }

        private string _AppName;
        /// <summary>
        /// The setter always raises PropertyChanged, even when the new value equals the old one, so
        /// bound views refresh on every assignment.
        /// </summary>
        public string AppName
        {
            get { return _AppName; }
            set
            {
                _AppName = value;
                OnPropertyChanged("AppName");
            }
        }
        private string _AppVersion;
        public string AppVersion
        {
            get { return _AppVersion; }
            set
            {
                _AppVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }
        /// <summary>
        /// These two colours do not notify on change, so bindings only pick up values assigned
        /// before BindingContext is set at the end of the constructor.
        /// </summary>
        public Color OEMBackgroundColor { get; set; }
        public Color OEMTextColor { get; set; }

        public StackLayout StartseiteLayout { get; set; }
        public StackLayout ProjektLayout { get; set; }
        public StackLayout ProjektNeuLayout { get; set; }
        public StackLayout ProjektOffnenLayout { get; set; }
        public StackLayout ProjektLesenLayout { get; set; }
        public StackLayout ProjektLoeschenLayout { get; set; }
        public StackLayout ProjektTeilenLayout { get; set; }
        public StackLayout HilfeLayout { get; set; }
        public StackLayout ImpressumLayout { get; set; }
        public StackLayout EinstellungenLayout { get; set; }
        public StackLayout RemoteLayout { get; set; }
        public StackLayout PDFLayout { get; set; }
        public StackLayout DatenschutzLayout { get; set; }
        public StackLayout BTRemoteLayout { get; set; }

        /// <summary>
        /// Unlike the other layout properties, this one raises PropertyChanged, so bindings on it
        /// update after construction.
        /// </summary>
        public StackLayout FirmwareUpdateLayout
        {
            get
            {
                return _FirmwareUpdateLayout;
            }
            set
            {
                _FirmwareUpdateLayout = value;
                OnPropertyChanged("FirmwareUpdateLayout");
            }
        }

        /// <summary>
        /// Public aliases of the XAML-named labels, filled in the constructor; they stay null until
        /// the constructor runs.
        /// </summary>
        public Label StartSeiteLabel;
        public Label ProjektLabel;
        public Label ProjektNeuLabel;
        public Label ProjektOeffnenLabel;
        public Label ProjektLesenLabel;
        public Label ProjektLoeschenLabel;
        public Label HilfeLabel;
        public Label ImpressumLabel;
        public Label ProjektTeilenLabel;
        public Label EinstellungenLabel;
        public Label RemoteLabel;
        public Label ProjektDruckenLabel;
        public Label DeveloperVersionLabel;
        public Label DatenschutzLabel;
        public Label FirmwareUpdateLabel;
        public Label BTRemoteLabel;

        private StackLayout _FirmwareUpdateLayout;

        private bool _FirmwareupdateVisible;

        /// <summary>
        /// Notifies bindings when set; in this code it is a separate value from
        /// FirmwareUpdateLayout.IsVisible, which the constructor sets on its own.
        /// </summary>
        public bool FirmwareupdateVisible
        {
            get
            {
                return _FirmwareupdateVisible;
            }
            set
            {
                _FirmwareupdateVisible = value;
                OnPropertyChanged(nameof(FirmwareupdateVisible));
            }
        }

        private bool _DebugVisible;

        public bool DebugVisible
        {
            get
            {
                return _DebugVisible;
            }
            set
            {
                _DebugVisible = value;
                OnPropertyChanged(nameof(DebugVisible));
            }
        }
        #endregion
       
        #region Constructor
        public MDPageMaster()
        {
            // Must come first: the XAML-named elements used below are only created here.
            InitializeComponent();

            AppName = OEMModel.AppName;
            // The version line is the localized version prefix, a single space, then the
            // OS-reported version name.
            AppVersion = AppLanguages.AppResources.Localization.VersionsText + " " + Plugin.OS_Version.CrossOS_Version.Current.GetVersionName;
            // The OEM colour string is turned into a Color once, at construction; later changes to
            // the OEM setting do not reach this page.
            OEMBackgroundColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
            OEMTextColor = Color.White;        

            Startseite.Text = AppLanguages.AppResources.Localization.Button_Home;
            Projekt.Text = AppLanguages.AppResources.Notifications.Localization.Projekt_Headline;
            ProjektNeu.Text = AppLanguages.AppResources.Localization.Button_New;
            ProjektOeffnen.Text = AppLanguages.AppResources.Localization.Button_Open;
            ProjektLesen.Text = AppLanguages.AppResources.Localization.Read;
            ProjektLoeschen.Text = AppLanguages.AppResources.Localization.deleteText;
            ProjektTeilen.Text = AppLanguages.AppResources.Localization.Button_Share;
            Hilfe.Text = AppLanguages.AppResources.Localization.Button_Help;
            ProjektDrucken.Text = AppLanguages.AppResources.Localization.Create_PDF_Label;
            Datenschutz.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Headline;

            ProjektDrucken.IsVisible = true; 
            
            // The help entry gets no text here and stays hidden; the PDF entry above is explicitly
            // shown.
            Hilfe.IsVisible = false;
            Impressum.Text = AppLanguages.AppResources.Localization.Button_Impressum;

            // Replace removes every colon, so a label text ending in ":" shows in the menu without
            // it.
            Einstellungen.Text = AppLanguages.AppResources.Options.Localization.Options_TextUhrensprache.Replace(":", "");

            // For the two listed OEM ids the puck label is appended in parentheses: a remote label
            // "Remote" with puck label "P" gives "Remote (P)".
            switch (OEMModel.OEMApp)
            {
                case BLEProductDefines.en_oem_id.en_boc_begleitpuck:
                case BLEProductDefines.en_oem_id.en_boc_2t:
                    {                        
                        BTRemote.Text = AppLanguages.AppResources.RC_Localization.Localization.Remote_Label + " (" + OEMModel.MiPuckLabel + ")";
                    }
                    break;
                default:
                    {
                        // The null-coalescing fallback keeps the label text from being null when
                        // no localized remote label is found.
                        BTRemote.Text = AppLanguages.AppResources.RC_Localization.Localization.Remote_Label ?? "";
                    }
                    break;
            }
            
            // Fixed, unlocalized text; the entry is hidden straight away, as is the privacy entry.
            Remote.Text = "Remote";
            Remote.IsVisible = false;
            Datenschutz.IsVisible = false;

            #region Labels
            StartSeiteLabel = Startseite;
            ProjektLabel = Projekt;
            ProjektNeuLabel = ProjektNeu;
            ProjektOeffnenLabel = ProjektOeffnen;
            ProjektLesenLabel = ProjektLesen;
            ProjektLoeschenLabel = ProjektLoeschen;
            ProjektTeilenLabel = ProjektTeilen;
            HilfeLabel = Hilfe;
            ImpressumLabel = Impressum;
            EinstellungenLabel = Einstellungen;
            RemoteLabel = Remote;
            DeveloperVersionLabel = DeveloperVersion;
            ProjektDruckenLabel = ProjektDrucken;
            DatenschutzLabel = Datenschutz;
            FirmwareUpdateLabel = FirmwareUpdate;
            BTRemoteLabel = BTRemote;
            #endregion

            #region Layouts
            // The StackLayouts are the tappable menu rows; exposing them lets other code attach
            // handlers or change visibility.
            StartseiteLayout = Startseite_Clicked;
            ProjektLayout = ProjektHeadline_Clicked;
            ProjektNeuLayout = Neu_Clicked;
            ProjektOffnenLayout = Oeffnen_Clicked;
            ProjektLesenLayout = Lesen_Clicked;
            ProjektLoeschenLayout = Loeschen_Clicked;
            ProjektTeilenLayout = Teilen_Clicked;
            HilfeLayout = Hilfe_Clicked;
            ImpressumLayout = Impressum_Clicked;
            EinstellungenLayout = Einstellungen_Clicked;
            RemoteLayout = Remote_Clicked;
            PDFLayout = PDF_Clicked;
            DatenschutzLayout = Datenschutz_Clicked;
            FirmwareUpdateLayout = FirmwareUpdate_Clicked;
            // Assigned through the notifying property first, then hidden, so firmware update
            // always starts invisible whatever the XAML says.
            FirmwareUpdateLayout.IsVisible = false;
            BTRemoteLayout = BT_Remote_Clicked;
            // Visibility of the Bluetooth remote row comes from the OEM setting, read once at
            // construction.
            BTRemoteLayout.IsVisible = OEMModel.IsRemoteVisible;
            #endregion
            // Set last, so bindings read the colours and texts already assigned above.
            BindingContext = this;
        }

        /// <summary>
        /// Static, so handlers stay attached independently of any one page instance and get events
        /// from every instance.
        /// </summary>
        public static event EventHandler DebugWindowToggleEvent;

        /// <summary>
        /// Reads the current debug-output flag and inverts it, then passes the new value as the
        /// boxed bool sender, so handlers must cast sender to bool. The flag itself is not written
        /// here; applying it is left to the subscribers.
        /// </summary>
        private void DebugWindowButtonToggle_Clicked(object sender, EventArgs e)
        {
            bool debugViewable = DebugHelper.DebugOutputVisible;
            debugViewable = !debugViewable;

            DebugWindowToggleEvent?.Invoke(debugViewable, EventArgs.Empty);
        }
        #endregion
    }
}
