using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Plugin.Permissions.Abstractions;
using Plugin.OS_Version;
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// All members are static, so constructing an instance only fills shared state; a later
    /// construction with another OEM ID overwrites the values it sets but leaves untouched any
    /// value it does not set.
    /// </summary>
    public class OEMModel
    {
        #region Definitions

        /// <summary>
        /// Color Style for Firm
        /// </summary>
        public enum StyleColors
            {
            /// <summary>
            /// HM Blue
            /// </summary>
            en_VelteNix,
            /// <summary>
            /// HM Blue dark
            /// </summary>
            en_VelteNix_Dark,
            /// <summary>
            /// MM
            /// </summary>
            en_TalbeFen,
            /// <summary>
            /// MM dark
            /// </summary>
            en_TalbeFen_Dark,
            /// <summary>
            /// ZALMEVEX
            /// </summary>
            en_Zalmevex,
            /// <summary>
            /// ZALMEVEX dark
            /// </summary>
            en_Zalmevex_Dark,
            /// <summary>
            /// MELDANIX
            /// </summary>
            en_MELDANIX,
            /// <summary>
            /// MELDANIX dark
            /// </summary>
            en_MELDANIX_Dark
            }

        #endregion

        #region Properties

        /// <summary>
        /// Defines the Applicationname
        /// </summary>
        public static string AppName { get; private set; }

        /// <summary>
        /// Defines the interesting background color for OEMs
        /// </summary>
        public static string BackgroundOEMColor { get; private set; }

        /// <summary>
        /// Defines the interesting background color for OEM's Bar
        /// </summary>
        public static string OEMBarBackgroundColor { get; private set; }

        /// <summary>
        /// Defines the interesting button text color for OEMs
        /// </summary>
        public static string ButtonTextOEMColor { get; private set; }

        /// <summary>
        /// Defines the interesting text color for OEM's Bar
        /// </summary>
        public static string OEMBarTextColor { get; private set; }



        /// <summary>
        /// Defines the Email Address in Impressum for the Firm
        /// </summary>
        public static string ImpressumEmail { get; private set; }

        /// <summary>
        /// Defines the Link for the Homepage in Impressum for the Firm
        /// </summary>
        public static string ImpressumHomePage { get; private set; }

        /// <summary>
        /// Defines the Firm name in Impressum for the Firm
        /// </summary>
        public static string ImpressumFirmName { get; private set; }

        /// <summary>
        /// Defines the Firm adress for the Firm
        /// </summary>
        public static string ImpressumFirmAdress { get; private set; }

        /// <summary>
        /// Defines the Country and City of Firm
        /// </summary>
        public static string ImpressumFirmAdress_Country { get; private set; }

        /// <summary>
        /// Defines the Link for datenschutz
        /// </summary>
        public static string Impressum_DatenschutzLink { get; private set; }


        /// <summary>
        /// Defines the App Context
        /// </summary>
        public static Object myContext { get; set; } = null;

        /// <summary>
        /// Defines the scale factor for OEM Logo
        /// </summary>
        public static float OEMLogoScale { get; set; } = 0.0f;

        /// <summary>
        /// Defines the BundleID for OEM
        /// </summary>
        public static string BundleID { get; private set; }

        /// <summary>
        /// Defines the Application OEM
        /// </summary>
        public static Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id OEMApp { get; private set; } = Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id.VelteNix;

        /// <summary>
        /// true if Developer of Blue
        /// </summary>
        public static bool DeveloperApp { get; set; } = false;

        /// <summary>
        /// Defines the App Host
        /// </summary>
        public static OSEnumClass.OSEnum AppOs { get; set; }


        /// <summary>
        /// Defines the android filePRovider
        /// </summary>
        public static string AndroidFileProvider { get; set; }

        /// <summary>
        /// Application name of Remote App
        /// </summary>
        public static string RemoteAppApplicationName { get; private set; }

        /// <summary>
        /// Text color for highlight
        /// </summary>
        public static string OEMHighlightTextColor { get; private set; } = "Black";

        /// <summary>
        /// Disable color definition
        /// </summary>
        public static Xamarin.Forms.Color DisableColor { get; private set; } = Xamarin.Forms.Color.FromHex("#b4b4b4");

        /// <summary>
        /// Transfer Name for Mi.puck
        /// </summary>
        public static string MiPuckLabel { get; set; } = "";

        /// <summary>
        /// Mobile Apps provides no files
        /// </summary>
        public static bool IsProjectVisible { get; private set; } = true;

        /// <summary>
        /// Controls if Remote is visible
        /// </summary>
        public static bool IsRemoteVisible { get; private set; } = false;

        /// <summary>
        /// Define an special name for import file
        /// </summary>
        public static string ImportFileName { get; set; }

        /// <summary>
        /// Info about more appropriate possibility to transfer config
        /// </summary>
        public static string OEMLabelForEasy { get; private set; }

        /// <summary>
        /// Info about more appropriate possibility to transfer config
        /// </summary>
        public static string OEMLabelForPro4 { get; private set; }

        /// <summary>
        /// Define download folder for OEM export access
        /// </summary>
        public static string OEMDownloadFolder { get; set; } = string.Empty;

        /// <summary>
        /// Define OEM styles
        /// </summary>
        public static StyleColors OEMColorStyle { get; set; } = StyleColors.en_VelteNix;

        /// <summary>
        /// Define margin for master detail configuration
        /// Necessary because of different page crop (MELDANIX - HomeButton)
        /// </summary>
        public static Thickness ConfigurationMargin { get; set; } = new Thickness(0,0,0,0);

        #endregion


        #region Methoden
        /// <summary>
        /// Defines the instance
        /// </summary>
        /// <param name="OEMID">is the OEM ID</param>
        public OEMModel (BLEProductDefines.en_oem_id OEMID)
        {
            // Each case sets only part of the shared properties. Values a case skips keep their
            // initializers or whatever an earlier construction left, so after two constructions
            // with different IDs the result depends on order.
            switch (OEMID)
            {
                // Only the OEM ID and the app name are set here. The imprint strings, bundle ID,
                // file provider, colour keys and transfer labels stay null unless an earlier
                // construction set them.
                case BLEProductDefines.en_oem_id.Garderex_Audax:
                    {
                        // OEMApp is assigned explicitly in every case, because its initializer is
                        // VelteNix and would otherwise report VelteNix for an OEM whose case did
                        // not set it.
                        OEMApp = BLEProductDefines.en_oem_id.Garderex_Audax;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_BJE;
                    }
                    break;
                    /// <summary>
                    /// Running with VelteNix OEM ID
                    /// </summary>
                case BLEProductDefines.en_oem_id.VelteNix:
                    {
                        // OEMColorStyle is not set in this case; it relies on the initializer
                        // en_VelteNix.
                        OEMApp = BLEProductDefines.en_oem_id.VelteNix;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_HM;
                        IsRemoteVisible = true;
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_HM;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_HM;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_HM;
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_HomePage_HM;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_HM;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_DatenschutzLink_HM;
                        // Both this value and the bundle ID are plain identifiers, not resource
                        // strings, so they do not change with the UI language.
                        RemoteAppApplicationName = "de.veltenix.xRemote";
                        BundleID = "de.veltenix.Save_n_Carry";
                        AndroidFileProvider = "de.veltenix.Save_n_Carry.fileprovider";
                        // The colour properties hold keys for GetColorFromString, not colours. A
                        // key that GetColorFromString does not list turns black with no error.
                        BackgroundOEMColor = "OEM_HM_BackgroundColor";
                        ButtonTextOEMColor = "OEM_HM_BackgroundColor";
                        // The bar is white with text in the brand colour, the reverse of the
                        // brands that copy BackgroundOEMColor into the bar background.
                        OEMBarBackgroundColor = "White";
                        OEMBarTextColor = "OEM_HM_BackgroundColor";
                        OEMHighlightTextColor = "White";
                        MiPuckLabel = "mi.puck";
                        // OEMDownloadFolder is set only for VelteNix and MELDANIX; the other cases
                        // keep the empty-string initializer.
                        OEMDownloadFolder = "VelteNix";


                        // Logo scale is 0.8 for VelteNix, Zalmevex, Daltator and MELDANIX and 0.5
                        // for the other brands that set it. The Garderex_Audax case leaves the 0.0
                        // initializer.
                        OEMLogoScale = 0.8f;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_NFC + " - " + AppLanguages.AppResources.OEMNames.OEMValues.NFCLabel;
                        // On Android this only replaces a null label with "", and the
                        // concatenation above never yields null, so both platforms get the same
                        // text. The other brands append " - *" on Android instead.
                        if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                        {
                            // With ?? the label stays unchanged whenever it is not null.
                            OEMLabelForEasy = OEMLabelForEasy ?? "";
                        }

                        // No platform check is made here; the Bluetooth label is the same on
                        // Android and iOS.
                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_BLE + " - " + AppLanguages.AppResources.OEMNames.OEMValues.BluetoothLabel;
                        
                    }
                    break;
                case BLEProductDefines.en_oem_id.TalbeFen:
                    {
                        // The style is set before the other properties so that OEMColorStyle is
                        // already TalbeFen by the time the case finishes.
                        OEMColorStyle = StyleColors.en_TalbeFen;

                        OEMApp = BLEProductDefines.en_oem_id.TalbeFen;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_MM;
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_MM;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_MM;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_MM;
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_HomePage_MM;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_MM;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_DatenschutzLink_MM;
                        BundleID = "no.talbefen.norgeas";
                        AndroidFileProvider = "no.talbefen.norgeas.fileprovider";
                        BackgroundOEMColor = "MM_Red";
                        ButtonTextOEMColor = "MM_Red";
                        // The bar background copies the brand colour key, so it must come after
                        // BackgroundOEMColor is assigned; if the order is swapped, the bar gets
                        // the previous value.
                        OEMBarBackgroundColor = BackgroundOEMColor;
                        OEMBarTextColor = "White";
                        OEMLogoScale = 0.5F;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_MM_NFC;
                        // On Android an asterisk is added to the NFC label. If the resource
                        // returns null, += gives " - *" and not null.
                        if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                        {
                            OEMLabelForEasy += " - *";
                        }

                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_MM_BLE;

                        // RemoteAppApplicationName is not set for TalbeFen, so it stays null or
                        // keeps the value from an earlier construction.
                        IsRemoteVisible = true;
                        // The transfer label is taken from AppName, so AppName must be assigned
                        // first.
                        MiPuckLabel = AppName;
                    }
                    break;
                // Valderix reuses the HM colour keys and HM transfer names, but with the bar in
                // the background colour. Neither IsRemoteVisible nor MiPuckLabel is set here.
                case BLEProductDefines.en_oem_id.Valderix_AB:
                    {
                        OEMApp = BLEProductDefines.en_oem_id.Valderix_AB;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_Valderix;
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_Valderix;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_Valderix;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_Valderix;
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_HomePage_Valderix;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_Valderix;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_DatenschutzLink_Valderix;
                        BundleID = "se.valderix.Save_n_Carry";
                        // The file provider authority does not use the bundle ID as its prefix,
                        // unlike the other brands; the two values cannot be derived from each
                        // other.
                        AndroidFileProvider = "se.valderix.installation.fileprovider";
                        BackgroundOEMColor = "OEM_HM_BackgroundColor";
                        ButtonTextOEMColor = "OEM_HM_ButtonTextColor";
                        OEMBarBackgroundColor = BackgroundOEMColor;
                        OEMBarTextColor = "White";
                        OEMLogoScale = 0.5F;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_NFC;
                        // Neither label gets a platform suffix, and neither is protected against a
                        // null resource.
                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_BLE;
                    }
                    break;

                case BLEProductDefines.en_oem_id.Garderex_SpA:
                    {
                        OEMApp = BLEProductDefines.en_oem_id.Garderex_SpA;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_BEG;
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_BEG;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAddress_BEG;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_BEG;
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_HomePage_BEG;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_BEG;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_DatenschutzLink_BEG;
                        BundleID = "de.beg.saveNcarry";
                        AndroidFileProvider = "de.beg.saveNcarry.fileprovider";
                        // "Red" maps to the built-in Color.Red in GetColorFromString, not to a
                        // resource entry.
                        BackgroundOEMColor = "Red";
                        ButtonTextOEMColor = "Red";
                        OEMBarBackgroundColor = BackgroundOEMColor;
                        OEMBarTextColor = "White";
                        OEMLogoScale = 0.5F;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_NFC;
                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.DeviceTransmissionName_HM_BLE;
                    }
                    break;

                case BLEProductDefines.en_oem_id.Zalmevex:
                    {
                        OEMColorStyle = StyleColors.en_Zalmevex;

                        OEMApp = BLEProductDefines.en_oem_id.Zalmevex;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppNAme_ZALMEVEX;
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_ZALMEVEX;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_ZALMEVEX;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_ZALMEVEX;
                        // The homepage is read from a resource key whose suffix differs from the
                        // rest of this brand's keys.
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_impressum_HomePage_DIUNY;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_ZALMEVEX;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Datenschutzlink_ZALMEVEX;
                        // The remote app name matches the VelteNix value exactly.
                        RemoteAppApplicationName = "de.veltenix.xRemote"; //Currently = HM
                        BundleID = "es.zalmevex.ihprogrammerv2";
                        AndroidFileProvider = "es.zalmevex.ihprogrammerv2.fileprovider";
                        BackgroundOEMColor = "OEM_ZALMEVEX_BackgroundColor";
                        ButtonTextOEMColor = "OEM_ZALMEVEX_BackgroundColor";
                        OEMBarBackgroundColor = BackgroundOEMColor;
                        OEMBarTextColor = "White";
                        OEMHighlightTextColor = "White";

                        OEMLogoScale = 0.8f;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.NFCLabel ?? "";
                        if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                        {
                            OEMLabelForEasy += " - *";
                        }

                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.BluetoothLabel ?? "";

                        IsRemoteVisible = true;
                        MiPuckLabel= AppName;
                    }
                    break;

                case BLEProductDefines.en_oem_id.Daltator:
                    {
                        OEMApp = BLEProductDefines.en_oem_id.Daltator;
                        AppName = AppLanguages.AppResources.OEMNames.OEMValues.AppName_DALTATOR;
                        // The imprint email is read from a resource key whose suffix differs from
                        // this brand's name.
                        ImpressumEmail = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Impressum_Email_SNGAMO;
                        ImpressumFirmAdress = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_DALTATOR;
                        ImpressumFirmName = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmName_DALTATOR;
                        ImpressumHomePage = AppLanguages.AppResources.OEMNames.OEMValues.OEM_impressum_HomePage_DALTATOR;
                        ImpressumFirmAdress_Country = AppLanguages.AppResources.OEMNames.OEMValues.OEM_FirmAdress_CountryAndCity_DALTATOR;
                        Impressum_DatenschutzLink = AppLanguages.AppResources.OEMNames.OEMValues.OEM_Datenschutzlink_DALTATOR;
                        RemoteAppApplicationName = "de.veltenix.xRemote"; //Currently = HM
                        BundleID = "couk.velderia.daltatorconnect";
                        AndroidFileProvider = "couk.velderia.daltatorconnect.fileprovider";
                        BackgroundOEMColor = "OEM_HM_BackgroundColor";
                        ButtonTextOEMColor = "OEM_HM_ButtonTextColor";
                        // Like VelteNix, the bar is white with text in the brand colour.
                        OEMBarBackgroundColor = "White";
                        OEMBarTextColor = "OEM_HM_BackgroundColor";
                        OEMHighlightTextColor = "White";

                        OEMLogoScale = 0.8f;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.NFCLabel ?? "";
                        if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                        {
                            OEMLabelForEasy += " - *";
                        }

                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.BluetoothLabel ?? "";
                    }
                    // IsRemoteVisible and MiPuckLabel are not set, so they keep their initial
                    // values or what an earlier construction left.
                    break;

                case BLEProductDefines.en_oem_id.MELDANIX:
                    {
                        OEMColorStyle = StyleColors.en_MELDANIX;

                        // A bottom margin of 1 is set only for MELDANIX; every other brand keeps
                        // the zero Thickness from the initializer.
                        ConfigurationMargin = new Thickness(0, 0, 0, 1);

                        OEMApp = BLEProductDefines.en_oem_id.MELDANIX;
                        // For MELDANIX the app name and imprint data are literal strings, not
                        // resources, so they stay the same in every UI language.
                        AppName = "NOVITAS";
                        IsRemoteVisible = true;
                        ImpressumEmail = "info@vendor.example";
                        ImpressumFirmAdress = "Samplestreet 1";
                        ImpressumFirmName = "Sample Electrics Ltd";
                        ImpressumHomePage = "www.vendor.example";
                        ImpressumFirmAdress_Country = "CH-0000 Sampletown";
                        Impressum_DatenschutzLink = "www.vendor.example/info/impressum.html";
                        BundleID = "ch.meldanix.novitas";
                        AndroidFileProvider = "ch.meldanix.novitas.fileprovider";
                        OEMDownloadFolder = "MELDANIX";

                        BackgroundOEMColor = "OEM_MELDANIX_BackgroundColor";
                        ButtonTextOEMColor = "OEM_MELDANIX_ButtonTextColor";
                        OEMBarBackgroundColor = "White";
                        OEMBarTextColor = "OEM_MELDANIX_BackgroundColor";
                        OEMHighlightTextColor = "White";
                        MiPuckLabel = "J-BT PUCK";
                        // OEMDownloadFolder is assigned the same value twice in this case; the
                        // second assignment has no effect.
                        OEMDownloadFolder = "MELDANIX";


                        OEMLogoScale = 0.8f;

                        /// <summary>
                        /// Adapt texts for IOS / Bluetooth activation
                        /// </summary>
                        OEMLabelForEasy = AppLanguages.AppResources.OEMNames.OEMValues.NFCLabel ?? "";
                        if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                        {
                            OEMLabelForEasy += " - *";
                        }

                        OEMLabelForPro4 = AppLanguages.AppResources.OEMNames.OEMValues.BluetoothLabel ?? "";

                    }
                    break;

            }
        }

        /// <summary>
        /// Convert string to Xamarin Color
        /// </summary>
        /// <param name="value">is the color string</param>
        /// <returns>converted color value</returns>
        public static Color GetColorFromString(string value)
        {
            // A value that matches no case, including null, produces black.
            Color NewColor = Color.Black;

            switch (value)
            {
                // An empty string maps to Color.Default, not black. A switch on a null string
                // matches no case and goes to default.
                case "": { NewColor = Color.Default; }
                    break;
                case "Accent": { NewColor = Color.Accent; }
                    break;
                case "Black": { NewColor = Color.Black; }
                    break;
                // White is built from hex, so it is opaque white and not the named constant.
                case "White": { NewColor = Color.FromHex("#FFFFFF"); }
                    break;
                case "Gray": { NewColor = Color.Gray; }
                    break;
                case "Blue": { NewColor = Color.Blue; }
                    break;
                case "Green": { NewColor = Color.Green; }
                    break;
                case "Red": { NewColor = Color.Red; }
                    break;
                // This entry and the two switching-time colours cast an application resource. They
                // need Application.Current to exist and the key to be present; a missing key makes
                // the dictionary indexer throw.
                case "MM_Red": { NewColor = (Color)Xamarin.Forms.Application.Current.Resources["TalbeFenPrimaryColor"]; }
                    break;
                case "LightRed": { NewColor = Color.FromHex("#FFE7E5"); }
                    break;
                case "LightGreen": { NewColor = Color.FromHex("#D1FFD9"); }
                    break;
                case "PermRed": { NewColor = Color.FromHex("#FFB6B2"); }
                    break;
                case "PermGreen": { NewColor = Color.FromHex("#A5FFB3"); }
                    break;
                case "Transparent": { NewColor = Color.Transparent; }
                    break;
                case "OEM_HM_BackgroundColor": { NewColor = Color.FromHex("#337EA4"); }
                    break;
                case "OEM_HM_ButtonTextColor": { NewColor = Color.FromHex("#007AFF"); }
                    break;
                case "OEM_ZALMEVEX_BackgroundColor": { NewColor = Color.FromHex("#00286C"); }
                    break;
                case "OEM_ZALMEVEX_ButtonTextColor": { NewColor = Color.LightBlue; }
                    break;
                // The MELDANIX background and button text keys produce the same colour.
                case "OEM_MELDANIX_BackgroundColor": { NewColor = Color.FromHex("#0064B5"); }
                    break;
                case "OEM_MELDANIX_ButtonTextColor": { NewColor = Color.FromHex("#0064B5"); }
                    break;
                case "OEM_HM_SWT_ActiveColor": { NewColor = (Color)Xamarin.Forms.Application.Current.Resources["SwitchingTimeAccentColor"]; }
                    break;
                case "OEM_HM_SWT_InActiveColor": { NewColor = (Color)Xamarin.Forms.Application.Current.Resources["DisabledSwitchingTimeColor"]; }
                    break;
                default: { NewColor = Color.Black; }
                    break;
            }

            return NewColor;
        }

        /// <summary>
        /// Create VelteNix Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateVelteNixDefaultOptions()
        {
            // Every call builds a new struct, so callers may change the result without affecting
            // later defaults.
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.ZIPCode,
                OEMCountry = "DE - Deutschland",
                OEMZipString = "78",
                OEMLatitude = 48,
                OEMLongitude = 8,
                OEMGMT = 2,
                OEMZIPIndex = 466,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.Deutsch,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),
            };
        }

        /// <summary>
        /// Create VelteNix Remote Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateVelteNixRCDefaultOptions()
        {
            // This matches the VelteNix defaults except for the Remote positioning method and the
            // display lighting time.
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.Remote,
                OEMCountry = "DE - Deutschland",
                OEMZipString = "78",
                OEMLatitude = 48,
                OEMLongitude = 8,
                OEMGMT = 2,
                OEMZIPIndex = 466,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.Deutsch,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),

                DisplaybeleuchtungTime = (new RCOptionen().DisplayBeleuchtungTime),
            };
        }

        /// <summary>
        /// Create TalbeFen Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateTalbeFenDefaultOptions()
        {
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.ZIPCode,
                OEMCountry = "NO - Norge",
                OEMZipString = "00",
                OEMLatitude = 59,
                OEMLongitude = 10,
                OEMGMT = 2,
                OEMZIPIndex = 1298,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.Norge,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),
            };
        }

        /// <summary>
        /// Create Zalmevex Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateZalmevexDefaultOptions()
        {
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.ZIPCode,
                OEMCountry = "ES - España",
                OEMZipString = "20",
                OEMLatitude = 43,
                OEMLongitude = 1,
                OEMGMT = 2,
                OEMZIPIndex = 592,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.España,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),
            };
        }

        /// <summary>
        /// Create Daltator Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateDaltatorDefaultOptions()
        {
            // The Daltator defaults use a one-letter ZIP prefix and GMT 0 but still set the Deutsch
            // language.
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.ZIPCode,
                OEMCountry = "UK - United Kingdom",
                OEMZipString = "B",
                OEMLatitude = 52,
                OEMLongitude = 1,
                OEMGMT = 0,
                OEMZIPIndex = 1886,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.Deutsch,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),
            };
        }

        /// <summary>
        /// Create MELDANIX Default Options
        /// </summary>
        /// <returns>OEM Options</returns>
        public static Optionen.OEMOptionsStruct CreateMELDANIXDefaultOptions()
        {
            return new Optionen.OEMOptionsStruct
            {
                OEMPosMethod = ClockPosMethods.en_PosMethods.ZIPCode,
                OEMCountry = "AT - Österreich",
                OEMZipString = "86",
                OEMLatitude = 47,
                OEMLongitude = 15,
                OEMGMT = 2,
                OEMZIPIndex = 68,
                OEMRandomActive = false,
                OEMSummerTime = SummerTimes.en_SummerTimes.Europe,
                OEMLanguage = ClockLanguages.en_Languages.Deutsch,

                Cycle1 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle2 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle3 = new Optionen.ZyklusStruct(false, 1, 1, false),
                Cycle4 = new Optionen.ZyklusStruct(false, 1, 1, false),
            };
        }
        #endregion
    }
}
