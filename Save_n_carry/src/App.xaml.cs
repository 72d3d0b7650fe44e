/*
 * Acts as the Xamarin.Forms application root: it loads the XAML resources, builds the root
 * navigation page and then applies per-OEM styles on top of those resources. The constructor
 * builds the first page and subscribes to two static events: brand colour changes go to
 * MasterHomePage_ColorChanged, and language changes go to SetMasterPage. SetMasterPage always ends
 * in InitGlobals, which rewrites margin, font and colour resources, so every language switch
 * rebuilds the page and re-applies the styling. OnStart creates storage paths, restores the saved
 * language, schedules a one-time DFU folder reset and download, and prunes stored Bluetooth
 * devices before reconnecting. Sleep and resume are forwarded to the static MDPage.currentMDPage,
 * so that page must exist by then.
 */
using Plugin.BLE_ProductDefines;
using Plugin.OS_Version;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.MasterDetailPages;
using Syncfusion.Licensing;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FileSystem;
using Plugin.FileSystem.Abstractions;
using System.IO;
using Save_n_carry.Models;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using static Plugin.OS_Version.OSEnumClass;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Helper;

namespace Save_n_carry
{
    public partial class App : Application
    {
        /// <summary>
        /// Static, so subscribers do not depend on any page instance; OnResume raises it with the
        /// boxed value true as sender.
        /// </summary>
        public static event EventHandler AppResumesEvent;
        /// <summary>
        /// Assigned as the last step of the constructor, so it stays null while the constructor
        /// runs.
        /// </summary>
        public static App currentApplication { get; set; }

        public App()
        {
            // Registered before InitializeComponent so it precedes any Syncfusion control created
            // from XAML or from the pages built below.
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            // Loads the App.xaml resources, which must exist before SetMasterPage because
            // InitGlobals and the colour mapping look up keys such as PrimaryColor and
            // InterStateFontRegular.
            this.InitializeComponent();
            // Makes the Android window resize when the soft keyboard opens; this platform-specific
            // setting does not apply on other platforms.
            Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            SetMasterPage();
            OEMModel.AppOs = CrossOS_Version.Current.OS;
            // ColorChanged is static, so this handler keeps this App instance referenced for as
            // long as MasterHomePage raises the event.
            Views.MasterDetailPages.MasterHomePage.ColorChanged += MasterHomePage_ColorChanged;
            // LanguageChanged is static, and this subscription is what makes every SetLanguage
            // call rebuild this instance's MainPage.
            LanguageChanged += App_LanguageChanged;
            currentApplication = this;

        }

        /// <summary>
        /// Rebuilding replaces MainPage with a fresh NavigationPage, so views are recreated under
        /// the new culture and the previous navigation stack is dropped.
        /// </summary>
        private void App_LanguageChanged(object sender, EventArgs e)
        {
            this.SetMasterPage();
        }

        static event EventHandler LanguageChanged;

        /// <summary>
        /// A null argument falls back to en-US. The method sets the default cultures, notifies
        /// subscribers and then persists the culture name, for example "en-US".
        /// </summary>
        public static void SetLanguage(CultureInfo languageInfo)
        {
            if(languageInfo == null)
                languageInfo = new CultureInfo("en-US");

            // These defaults apply to new threads and to threads whose culture was not set
            // explicitly.
            CultureInfo.DefaultThreadCurrentCulture = languageInfo;
            CultureInfo.DefaultThreadCurrentUICulture = languageInfo;
            // Raised with a null sender before saving, so the page rebuild happens even if writing
            // the config fails.
            LanguageChanged?.Invoke(null, EventArgs.Empty);

            SaveNLoad.SaveConfig("Config.txt", languageInfo.Name);
        }

        private CultureInfo LoadLanguage()
        {

            // Fallback returned when nothing is stored; it is a fresh CultureInfo built from the
            // current culture's name.
            CultureInfo retVal = new CultureInfo(CultureInfo.CurrentCulture.Name);

            string Language = new Localization().LoadLanguage();

            if (Language == null)
                return retVal;

            // Stored text may end with a line break, for example "de-DE" plus a newline, which
            // this step and Trim reduce to "de-DE".
            Language = Language.Replace(Environment.NewLine, "");
            Language = Language.Trim();

            // A name that .NET does not recognise makes this constructor throw
            // CultureNotFoundException, and an empty string gives the invariant culture.
            retVal = new CultureInfo(Language);
            return retVal;
        }

        /// <summary>
        /// Maps a brand style to four colour resources. Light and dark variants differ only in the
        /// theme background key. TalbeFen, Zalmevex and MELDANIX use their primary colour for all
        /// three accent slots.
        /// </summary>
        private void MasterHomePage_ColorChanged(OEMModel.StyleColors Name)
        {
            // All four values start null, so a style that matches no case leaves them null and the
            // method returns without touching any resource.
            object CustomBackgroundColor = null,
               LabelTextColor = null,
               CustomSecondaryBackgroundColor = null,
               LightDarkSetThemeBackgroundColor = null;

            switch (Name)
            {
                case OEMModel.StyleColors.en_VelteNix:

                    Resources.TryGetValue("PrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("PrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("SecondaryAccentColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("LightThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_VelteNix_Dark:

                    Resources.TryGetValue("PrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("PrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("SecondaryAccentColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("DarkThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_TalbeFen:

                    Resources.TryGetValue("TalbeFenPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("TalbeFenPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("TalbeFenPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("LightThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_TalbeFen_Dark:

                    Resources.TryGetValue("TalbeFenPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("TalbeFenPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("TalbeFenPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("DarkThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_Zalmevex:

                    Resources.TryGetValue("ZalmevexPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("ZalmevexPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("ZalmevexPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("LightThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_Zalmevex_Dark:

                    Resources.TryGetValue("ZalmevexPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("ZalmevexPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("ZalmevexPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("DarkThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_MELDANIX:

                    Resources.TryGetValue("MELDANIXPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("MELDANIXPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("MELDANIXPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("LightThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

                case OEMModel.StyleColors.en_MELDANIX_Dark:

                    Resources.TryGetValue("MELDANIXPrimaryColor", out CustomBackgroundColor);
                    Resources.TryGetValue("MELDANIXPrimaryColor", out LabelTextColor);
                    Resources.TryGetValue("MELDANIXPrimaryColor", out CustomSecondaryBackgroundColor);
                    Resources.TryGetValue("DarkThemeBackgroundColor", out LightDarkSetThemeBackgroundColor);
                    break;

            }
            // Resources are written in a fixed order, and the first missing lookup ends the
            // method, so earlier keys take the new colour while later keys keep their old values.
            // Each cast throws if the resource is not a Color.
            if(CustomBackgroundColor == null)
                return;
            Resources["OEMCustomBackgroundColor"] = (Color)CustomBackgroundColor;

            if (LabelTextColor == null)
                return;
            Resources["OEMLabelTextColor"] = (Color)LabelTextColor;


            if (CustomSecondaryBackgroundColor == null)
                return;
            Resources["OEMCustomSecondaryBackgroundColor"] = (Color)CustomSecondaryBackgroundColor;

            if (LightDarkSetThemeBackgroundColor == null)
                return;
            // The theme background is assigned to two keys at once, so both always end up with the
            // same value.
            Resources["UserThemBackgroundColor"] = Resources["BackgroundPrimaryColor"] = (Color)LightDarkSetThemeBackgroundColor;

           
        }


        /// <summary>
        /// Each call creates a new MDPage, hides its own navigation bar and wraps it in a
        /// NavigationPage whose bar colours are parsed from OEMModel strings. InitGlobals runs
        /// after MainPage is replaced so the shared resources are re-applied on every rebuild.
        /// </summary>
        private void SetMasterPage()
        {
            MDPage MasterPage = new MDPage();
            NavigationPage.SetHasNavigationBar(MasterPage, false);

            NavigationPage navigationPage = new NavigationPage(MasterPage);

            navigationPage.BarBackgroundColor = OEMModel.GetColorFromString(OEMModel.OEMBarBackgroundColor);
            navigationPage.BarTextColor = OEMModel.GetColorFromString(OEMModel.OEMBarTextColor);

            this.MainPage = navigationPage;
            InitGlobals();
        }


        private void InitGlobals()
        {
            // These default styles are only placeholders; they are replaced per OEM, and for an
            // unmatched OEM they are never stored.
            Style ButtonStyle = new Style(typeof(Button));

            Style LabelStyle = new Style(typeof(Label));

            Style OSBaseMarginStyle = null;

            // iOS and any unmatched OS share one branch. Thickness arguments are left, top, right,
            // bottom, so Android gets a bottom margin of 25 against 10 elsewhere.
            switch (CrossOS_Version.Current.OS)
            {
                case OSEnum.IOS:
                default:
                    OSBaseMarginStyle = new Style(typeof(Grid))
                    {
                        Setters = {
                            new Setter { Property = Grid.MarginProperty, Value = new Thickness(10, 0, 10, 10) }
                        }
                    };
                    break;
                case OSEnum.Android:
                    OSBaseMarginStyle = new Style(typeof(Grid))
                    {
                        Setters = {
                            new Setter { Property = Grid.MarginProperty, Value = new Thickness(10, 0, 10, 25) }
                        }
                    };
                    ;
                    break;

            } // OS
            // Every branch above assigns a style, so this check always passes as the code stands.
            if (null != OSBaseMarginStyle)
                Resources["OSBaseMarginStyle"] = OSBaseMarginStyle;

            // For each known OEM this looks up one font resource, builds Label and Button styles
            // that set FontProperty, stores them under AppFont and ButtonAppFont, and applies the
            // light colour variant. A missing font returns from InitGlobals entirely, which also
            // skips the colours and the random ID below.
            switch (OEMModel.OEMApp)
            {
                case BLEProductDefines.en_oem_id.en_veltenix_watchdog:
                    object BaseFontFamily_Interstate_Regular = null;
                    Resources.TryGetValue("InterStateFontRegular", out BaseFontFamily_Interstate_Regular);
                    if (BaseFontFamily_Interstate_Regular is null)
                        return;

                    LabelStyle = new Style(typeof(Label))
                    {
                        Setters = {
                                                    new Setter { Property = Label.FontProperty, Value = BaseFontFamily_Interstate_Regular  }
                                                }
                    };

                    ButtonStyle = new Style(typeof(Button))
                    {
                        Setters = {
                                                                        new Setter { Property = Button.FontProperty, Value = BaseFontFamily_Interstate_Regular  }
                                                                    }
                    };
                    Resources["AppFont"] = LabelStyle;
                    Resources["ButtonAppFont"] = ButtonStyle;

                    MasterHomePage_ColorChanged(OEMModel.StyleColors.en_VelteNix);
                    break;

                case BLEProductDefines.en_oem_id.en_talbefen:
                    object InterState_Regular = null;
                    Resources.TryGetValue("InterStateFontRegular", out InterState_Regular);
                    if (InterState_Regular is null)
                        return;

                    LabelStyle = new Style(typeof(Label))
                    {
                        Setters = {
                                                    new Setter { Property = Label.FontProperty, Value = InterState_Regular  }
                                                }
                    };

                    ButtonStyle = new Style(typeof(Button))
                    {
                        Setters = {
                                                                        new Setter { Property = Button.FontProperty, Value = InterState_Regular  }
                                                                    }
                    };
                    Resources["AppFont"] = LabelStyle;
                    Resources["ButtonAppFont"] = ButtonStyle;

                    MasterHomePage_ColorChanged(OEMModel.StyleColors.en_TalbeFen);
                    break;

                case BLEProductDefines.en_oem_id.en_zalmevex:
                    object Helvitica = null;
                    Resources.TryGetValue("Helvetica", out Helvitica);
                    if (Helvitica is null)
                        return;

                    LabelStyle = new Style(typeof(Label))
                    {
                        Setters = {
                                                    new Setter { Property = Label.FontProperty, Value = Helvitica  }
                                                }
                    };

                    ButtonStyle = new Style(typeof(Button))
                    {
                        Setters = {
                                                                        new Setter { Property = Button.FontProperty, Value = Helvitica  }
                                                                    }
                    };
                    Resources["AppFont"] = LabelStyle;
                    Resources["ButtonAppFont"] = ButtonStyle;
                    MasterHomePage_ColorChanged(OEMModel.StyleColors.en_Zalmevex);
                    break;

                case BLEProductDefines.en_oem_id.en_meldanix:
                    object MELDANIX_InterState_Regular = null;
                    Resources.TryGetValue("InterStateFontRegular", out MELDANIX_InterState_Regular);
                    if (MELDANIX_InterState_Regular is null)
                        return;

                    LabelStyle = new Style(typeof(Label))
                    {
                        Setters = {
                                                    new Setter { Property = Label.FontProperty, Value = MELDANIX_InterState_Regular  }
                                                }
                    };

                    ButtonStyle = new Style(typeof(Button))
                    {
                        Setters = {
                                                                        new Setter { Property = Button.FontProperty, Value = MELDANIX_InterState_Regular  }
                                                                    }
                    };
                    Resources["AppFont"] = LabelStyle;
                    Resources["ButtonAppFont"] = ButtonStyle;

                    MasterHomePage_ColorChanged(OEMModel.StyleColors.en_MELDANIX);
                    break;

                default:
                    break;

            }
            // Random.Next excludes the upper bound, so the ID falls between 100 and 998. It is
            // drawn again on every SetMasterPage call, which includes each language change.
            Models.BluetoothLE.DFU_RandomHelperClass.RandomID = new Random().Next(100, 999);
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are removed by the compiler unless DEBUG
        /// is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void StartAppcenter()
        {
            Microsoft.AppCenter.AppCenter.Start("android={Your Android App secret here};" +
           "ios={Your iOS App secret here};" +
           "uwp={Your UWP App secret here};",
           typeof(Microsoft.AppCenter.Analytics.Analytics));
        }

        /// <summary>
        /// Because this is async void, exceptions thrown after an await cannot be observed by the
        /// caller. The language is restored only after the one-second delay and path creation, and
        /// SetLanguage rebuilds MainPage, so the page built in the constructor is replaced here.
        /// </summary>
        protected override async void OnStart()
        {
           
            await Task.Delay(1000);
            await StaticPaths.CreatePathsForDevice();
            await Task.Delay(10);
            SetLanguage(LoadLanguage());
            

            Models.BluetoothLE.DebugHelper.ActivateDebugOutput();
            // Chooses the clock list from the OEM identity that InitGlobals also used for styling.
            Models.Project.Clocks.SetClockListForOEM(OEMModel.OEMApp);

            // This is a one-shot timer, because the callback returns false, and it fires after 10
            // seconds. It empties InternalDFU_Path by deleting each file and then the folder
            // itself, which is non-recursive and throws if subfolders exist, then recreates the
            // folder before starting the download on a background task.
            Device.StartTimer(TimeSpan.FromSeconds(10), () =>
            {

                DirectoryInfo di = new DirectoryInfo(StaticPaths.InternalDFU_Path);

                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                Directory.Delete(StaticPaths.InternalDFU_Path);
                Directory.CreateDirectory(StaticPaths.InternalDFU_Path);
                Task.Factory.StartNew(() =>
                {
                    CheckAndDownloadDFUFiles();
                });
                return false;
            });

            // Runs on a background task. It reads the stored devices and starts a separate,
            // unawaited delete task for each entry whose MacAdress is null, then reads the list
            // again.
            Task.Factory.StartNew(async () => {
                var DeviceList = await BT_Device_db.Read_BTDevices_db();
                DeviceList.ToList().FindAll(x => x.MacAdress == null).ForEach(item =>
                {
                    Task.Factory.StartNew(async () =>
                    {
                       return await BT_Device_db.Delete_BTDevice_from_db(item);
                    });    
                });
                DeviceList = await BT_Device_db.Read_BTDevices_db();
                // If any devices remain, a one-shot timer one second later calls BT_Remote_Clicked
                // on the current MDPage.
                if (DeviceList != null && DeviceList.Count() > 0)
                {
                    Device.StartTimer(TimeSpan.FromSeconds(1), () => {
                        MDPage.currentMDPage.BT_Remote_Clicked();
                        return false;
                    });
                }        
            });
        }

        private void CheckAndDownloadDFUFiles()
        {
            string Dist = OEMModel.OEMDownloadFolder;
            // An empty download folder means this OEM has nothing to fetch. The download call
            // below is not awaited, so it runs on without being observed.
            if (Dist == string.Empty)
                return;  
            Models.DownUpload.DownUploadClass.DownloadNewUpdatesAsync(Dist);
        }

        /// <summary>
        /// Marks the page as sleeping before asking it to disconnect, so the disconnect logic can
        /// read the flag.
        /// </summary>
        protected override void OnSleep()
        {
            MDPage.currentMDPage.SetIsAppInSleep(true);
            MDPage.currentMDPage.CreateSleepDisconnect();
        }

        /// <summary>
        /// Order on resume: clear the sleep flag, notify AppResumesEvent subscribers, reconnect the
        /// Bluetooth remote, and finally mark the BLE settings as closed.
        /// </summary>
        protected override void OnResume()
        {
            MDPage.currentMDPage.SetIsAppInSleep(false); ;
            AppResumesEvent?.Invoke(true, EventArgs.Empty);
            MDPage.currentMDPage.CreateBTRemoteResumeConnection();
            Models.BluetoothLE.CoreBLE.SetBLESettingsClosed();
        }
        public void DisplayThePDF(String path)
        {

        }
    }
}
