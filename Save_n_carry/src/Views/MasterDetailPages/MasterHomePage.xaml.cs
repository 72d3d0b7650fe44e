/*
 * Code-behind for the home menu page: it binds to itself and exposes the app name, partner label,
 * headline and remote label as properties that raise change notifications. The constructor fills
 * these from OEMModel and builds the tap and test commands. A tapped home item either opens the
 * project menu or, if a remote is available for the clock list, checks GPS and opens the Bluetooth
 * remote page. The page also asks for Android permissions each time it appears, and turns the
 * hardware back button into a close-app confirmation.
 */
using System;
using System.Windows.Input;
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Plugin.OS_Version;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.ScreenSize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterHomePage : ContentPage
    {
        /// <summary>
        /// Updated on every SizeChanged and copied into the static ScreenSize, so other code can
        /// read the page's size in device-independent units.
        /// </summary>
        double ScreenWidth;
        double ScreenHeight;
        bool _IsRemoteVisible = false;
        string _ByOEMPartnerLabel;
        string _AppName;
        bool _IsOEMApp = false;

        /// <summary>
        /// Static, so handlers subscribe once for all instances; TestWasClicked raises it with the
        /// newly chosen style after OEMModel.OEMColorStyle has been updated.
        /// </summary>
        public static event CustomEventHandler ColorChanged;
        public delegate void CustomEventHandler(OEMModel.StyleColors Name);

        public ICommand ItemTapped { get; set; }
        public ICommand TestCMD { get; set; }

        bool _IsProjectVisible = true;
        public bool IsProjectVisible
        {
            set { _IsProjectVisible = value; OnPropertyChanged(nameof(IsProjectVisible)); }
            get { return _IsProjectVisible; }
        }

        public bool IsRemoteVisible
        {
            set { _IsRemoteVisible = value; OnPropertyChanged(nameof(IsRemoteVisible)); }
            get { return _IsRemoteVisible; }
        }
        public string ByOEMPartnerLabel
        {
            set { _ByOEMPartnerLabel = value; OnPropertyChanged(nameof(ByOEMPartnerLabel)); }
            get { return _ByOEMPartnerLabel; }

        }
        string _ProjectHeadline = AppLanguages.AppResources.Notifications.Localization.Projekt_Headline;
        public string ProjectHeadline
        {
            set { _ProjectHeadline = value; OnPropertyChanged(nameof(ProjectHeadline)); }
            get { return _ProjectHeadline; }
        }

        /// <summary>
        /// A null resource string falls back to empty, so the bound label never receives null.
        /// </summary>
        string _RemoteLabel = AppLanguages.AppResources.RC_Localization.Localization.Remote_Label ?? "";
        public string RemoteLabel
        {
            set { _RemoteLabel = value; OnPropertyChanged(nameof(RemoteLabel)); }
            get { return _RemoteLabel; }
        }

        public string AppName
        {
            
            set { _AppName = value; OnPropertyChanged(nameof(AppName)); }
            get { return _AppName; }
        }


        /// <summary>
        /// Both grid lengths start at zero size.
        /// </summary>
        ButtonBarClass _ButtonBar = new ButtonBarClass() { GridSettingsSize = new GridLength(0), HomeGridSettingSize = new GridLength(0) };
        public ButtonBarClass ButtonBar
        {
            set { _ButtonBar = value; OnPropertyChanged(nameof(ButtonBar)); }
            get { return _ButtonBar; }
        }

        public bool IsOEMApp
        {
            set { _IsOEMApp = value; OnPropertyChanged(nameof(IsOEMApp)); }
            get { return _IsOEMApp; }
        }

        public MasterHomePage()
        {
            InitializeComponent();
            IsRemoteVisible = OEMModel.IsRemoteVisible;
            ItemTapped = new Command(ItemWasTapped);
            TestCMD = new Command(TestWasClicked);

            SizeChanged += (s, e) =>
            {
                ScreenWidth = Width;
                ScreenHeight = Height;
                ScreenSize.WidthInDPI = ScreenWidth;
                ScreenSize.HeightInDPI = ScreenHeight;
            };

            // Runs before BindingContext is assigned, so the bindings find AppName and
            // ByOEMPartnerLabel already set when they first read them.
            SetOEMAppValues();

            // True for every OEM value except the one matched by the first case label in
            // SetOEMAppValues, including unknown and unlisted values.
            IsOEMApp = OEMModel.OEMApp != BLEProductDefines.en_oem_id.OEM_HUGO_MUELLER;
            BindingContext = this;
        }

        /// <summary>
        /// Async void, started from OnAppearing without being awaited, so it runs again on each
        /// appearance; the two requests are awaited in turn, Bluetooth first, and only on Android.
        /// </summary>
        async void RequestPermissions()
        {
            if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
            {
                await PermissionClass.RequestBluetoothPermission();
                await PermissionClass.RequestStorageLocation();
            }
        }

        private void IsGPSEnabled()
        {
            // Does not wait for the user: if GPS is off it only opens the settings screen, and the
            // caller goes on to navigate regardless.
            if (Plugin.GPSChecker.CrossGPSChecker.Current.IsGPSEnabled() == false)
            {
                Plugin.GPSChecker.CrossGPSChecker.Current.OpenGPSSettings();
            }
        }

        /// <summary>
        /// Steps the color style to the next enum value and wraps around after the last. For
        /// example, with four style names a current value of 3 becomes 4, which is greater than 3,
        /// so the style is set to en_VelteNix; a current value of 1 becomes 2 and is used directly.
        /// </summary>
        private void TestWasClicked(object obj)
        {
            int cntValue = (int)OEMModel.OEMColorStyle;
            cntValue++;

            if (cntValue > Enum.GetNames(typeof(OEMModel.StyleColors)).Length - 1)
            {
                OEMModel.OEMColorStyle = OEMModel.StyleColors.en_VelteNix;
            }
            else
            {
                OEMModel.OEMColorStyle = (OEMModel.StyleColors)cntValue;
            }
            ColorChanged?.Invoke(OEMModel.OEMColorStyle);
        }

        void ItemWasTapped(Object obj)
        {

            // A null parameter is ignored; any other non-enum object would make the cast below
            // throw, and HomePageItems values other than the two handled fall through with no
            // action.
            if (obj == null)
                return;

            HomePageItems homePageItems = (HomePageItems)obj;
            switch (homePageItems)
            {
                case HomePageItems.Project:
                    {
                        MDPage.currentMDPage.ShowStaticNavigationPage(MDPage.en_Navigations.PROJECTMENU);
                        break;
                    }
                case HomePageItems.Remote:
                    {
                        Do_BT_Remote_Action();
                        break;
                    }
            }
        }

        private bool CheckIfRemoteIsAvailable()
        {
            return HelperClass<bool>.CheckIfRemoteIsAvailableForClockList();
        }

        private async void ShowNotAvailableMessage()
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppLanguages.AppResources.Localization.Not_Available ?? "", 
                                                                          AppLanguages.AppResources.Localization.Remote_Not_Available ?? "", "Ok");
        }

        private void Do_BT_Remote_Action()
        {
            // Availability is worked out from the clock list; when false, the user gets an alert
            // instead of the remote page.
            if (CheckIfRemoteIsAvailable() == true)
            {
                IsGPSEnabled();
                MDPage.currentMDPage.ShowStaticNavigationPage(MDPage.en_Navigations.BT_REMOTE);
            }
            else
            {
                ShowNotAvailableMessage();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true tells Xamarin.Forms the press was handled, so the default back
            // navigation is skipped and only the confirmation dialog appears.
            base.OnBackButtonPressed();
            ShowCloseDialog();
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RequestPermissions();
        }

        async void ShowCloseDialog()
        {
            // DisplayAlert returns true for the accept button, the localized close text, and false
            // for the cancel button.
            if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppLanguages.AppResources.Notifications.Localization.Close_App_Headline,
                                                                              AppLanguages.AppResources.Notifications.Localization.Close_App_Descr,
                                                                              AppLanguages.AppResources.Notifications.Localization.close,
                                                                              AppLanguages.AppResources.Notifications.Localization.Transceive_Error_Abort))
            {
                // Closing application
                ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                // Closing depends on a platform implementation registered with DependencyService;
                // if none is registered, nothing happens.
                if (closer != null)
                    closer.closeApplication();
            }

        }

        void SetOEMAppValues()
        {
            // Sets only the values each case names, so a case that leaves AppName or
            // ByOEMPartnerLabel unset keeps whatever they held before (null on first call). The
            // customized case takes the name from OEMModel.AppName.
            switch (OEMModel.OEMApp)
            {
                case BLEProductDefines.en_oem_id.OEM_HUGO_MUELLER:
                case BLEProductDefines.en_oem_id.OEM_UNKNOWN:
                    {
                        AppName = "Save'n carry";
                        ByOEMPartnerLabel = "by LorleVia";
                        break;
                    }
                case BLEProductDefines.en_oem_id.OEM_BRILANIA:
                    {
                        AppName = "IH Programmer - BT/NFC";
                        ByOEMPartnerLabel = "by Zalmevex";
                        break;
                    }
                case BLEProductDefines.en_oem_id.OEM_DALTATOR:
                    {
                        ByOEMPartnerLabel = "by Daltator";
                        break;
                    }
                case BLEProductDefines.en_oem_id.OEM_CUSTOMIZED_SAVE_AND_CARRY:
                    {
                        AppName = OEMModel.AppName;
                        break;
                    }
                // These three numeric values are matched explicitly so that they skip the default
                // branch and change neither property.
                case (BLEProductDefines.en_oem_id)1:
                case (BLEProductDefines.en_oem_id)99:
                case (BLEProductDefines.en_oem_id)100:
                    {
                        break;
                    }
                default:
                    {
                        AppName = "Save'n carry";
                        break;
                    }
            }
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            

        }
    }
}
