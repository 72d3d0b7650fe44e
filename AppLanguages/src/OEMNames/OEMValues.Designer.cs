namespace AppLanguages.AppResources.OEMNames {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OEMValues {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OEMValues() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.OEMNames.OEMValues", typeof(OEMValues).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AppName_BEG {
            get {
                return ResourceManager.GetString("AppName_BEG", resourceCulture);
            }
        }
        
        public static string AppName_MELMENEX {
            get {
                return ResourceManager.GetString("AppName_MELMENEX", resourceCulture);
            }
        }
        
        public static string AppName_BJE {
            get {
                return ResourceManager.GetString("AppName_BJE", resourceCulture);
            }
        }
        
        public static string AppNAme_ZALMEVEX {
            get {
                return ResourceManager.GetString("AppNAme_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string AppName_Valderix {
            get {
                return ResourceManager.GetString("AppName_Valderix", resourceCulture);
            }
        }
        
        public static string AppName_HM {
            get {
                return ResourceManager.GetString("AppName_HM", resourceCulture);
            }
        }
        
        public static string AppName_MM {
            get {
                return ResourceManager.GetString("AppName_MM", resourceCulture);
            }
        }
        
        public static string AppName_DALTATOR {
            get {
                return ResourceManager.GetString("AppName_DALTATOR", resourceCulture);
            }
        }
        
        public static string BluetoothLabel {
            get {
                return ResourceManager.GetString("BluetoothLabel", resourceCulture);
            }
        }
        
        public static string DemoLabel {
            get {
                return ResourceManager.GetString("DemoLabel", resourceCulture);
            }
        }
        
        public static string DeviceTransmissionName_HM_BLE {
            get {
                return ResourceManager.GetString("DeviceTransmissionName_HM_BLE", resourceCulture);
            }
        }
        
        public static string DeviceTransmissionName_HM_NFC {
            get {
                return ResourceManager.GetString("DeviceTransmissionName_HM_NFC", resourceCulture);
            }
        }
        
        public static string DeviceTransmissionName_MM_BLE {
            get {
                return ResourceManager.GetString("DeviceTransmissionName_MM_BLE", resourceCulture);
            }
        }
        
        public static string DeviceTransmissionName_MM_NFC {
            get {
                return ResourceManager.GetString("DeviceTransmissionName_MM_NFC", resourceCulture);
            }
        }
        
        public static string NFCLabel {
            get {
                return ResourceManager.GetString("NFCLabel", resourceCulture);
            }
        }
        
        public static string OEM_DatenschutzLink_BEG {
            get {
                return ResourceManager.GetString("OEM_DatenschutzLink_BEG", resourceCulture);
            }
        }
        
        public static string OEM_Datenschutzlink_ZALMEVEX {
            get {
                return ResourceManager.GetString("OEM_Datenschutzlink_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string OEM_DatenschutzLink_Valderix {
            get {
                return ResourceManager.GetString("OEM_DatenschutzLink_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_DatenschutzLink_HM {
            get {
                return ResourceManager.GetString("OEM_DatenschutzLink_HM", resourceCulture);
            }
        }
        
        public static string OEM_DatenschutzLink_MM {
            get {
                return ResourceManager.GetString("OEM_DatenschutzLink_MM", resourceCulture);
            }
        }
        
        public static string OEM_Datenschutzlink_DALTATOR {
            get {
                return ResourceManager.GetString("OEM_Datenschutzlink_DALTATOR", resourceCulture);
            }
        }
        
        public static string OEM_FirmAddress_BEG {
            get {
                return ResourceManager.GetString("OEM_FirmAddress_BEG", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_MELMENEX {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_MELMENEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_BEG {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_BEG", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_MELMENEX {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_MELMENEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_ZALMEVEX {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_Valderix {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_HM {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_HM", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_MM {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_MM", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_CountryAndCity_DALTATOR {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_CountryAndCity_DALTATOR", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_ZALMEVEX {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_Valderix {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_HM {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_HM", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_MM {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_MM", resourceCulture);
            }
        }
        
        public static string OEM_FirmAdress_DALTATOR {
            get {
                return ResourceManager.GetString("OEM_FirmAdress_DALTATOR", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_BEG {
            get {
                return ResourceManager.GetString("OEM_FirmName_BEG", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_MELMENEX {
            get {
                return ResourceManager.GetString("OEM_FirmName_MELMENEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_ZALMEVEX {
            get {
                return ResourceManager.GetString("OEM_FirmName_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_Valderix {
            get {
                return ResourceManager.GetString("OEM_FirmName_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_HM {
            get {
                return ResourceManager.GetString("OEM_FirmName_HM", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_MM {
            get {
                return ResourceManager.GetString("OEM_FirmName_MM", resourceCulture);
            }
        }
        
        public static string OEM_FirmName_DALTATOR {
            get {
                return ResourceManager.GetString("OEM_FirmName_DALTATOR", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_BEG {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_BEG", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_MELMENEX {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_MELMENEX", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_ZALMEVEX {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_ZALMEVEX", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_Valderix {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_HM {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_HM", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_MM {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_MM", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_IXDARIX {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_IXDARIX", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_Email_SNGAMO {
            get {
                return ResourceManager.GetString("OEM_Impressum_Email_SNGAMO", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_HomePage_BEG {
            get {
                return ResourceManager.GetString("OEM_Impressum_HomePage_BEG", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_HomePage_MELMENEX {
            get {
                return ResourceManager.GetString("OEM_Impressum_HomePage_MELMENEX", resourceCulture);
            }
        }
        
        public static string OEM_impressum_HomePage_DORNEVO {
            get {
                return ResourceManager.GetString("OEM_impressum_HomePage_DORNEVO", resourceCulture);
            }
        }
        
        public static string OEM_impressum_HomePage_DIUNY {
            get {
                return ResourceManager.GetString("OEM_impressum_HomePage_DIUNY", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_HomePage_Valderix {
            get {
                return ResourceManager.GetString("OEM_Impressum_HomePage_Valderix", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_HomePage_HM {
            get {
                return ResourceManager.GetString("OEM_Impressum_HomePage_HM", resourceCulture);
            }
        }
        
        public static string OEM_Impressum_HomePage_MM {
            get {
                return ResourceManager.GetString("OEM_Impressum_HomePage_MM", resourceCulture);
            }
        }
        
        public static string OEM_impressum_HomePage_DALTATOR {
            get {
                return ResourceManager.GetString("OEM_impressum_HomePage_DALTATOR", resourceCulture);
            }
        }
    }
}
