namespace AppLanguages.AppResources.Notifications {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Localization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.Notifications.Localization", typeof(Localization).Assembly);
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
        
        public static string ActivateBluetooth {
            get {
                return ResourceManager.GetString("ActivateBluetooth", resourceCulture);
            }
        }
        
        public static string AD_Error_Uhrenauswahl {
            get {
                return ResourceManager.GetString("AD_Error_Uhrenauswahl", resourceCulture);
            }
        }
        
        public static string AD_Error_Uhrentyp {
            get {
                return ResourceManager.GetString("AD_Error_Uhrentyp", resourceCulture);
            }
        }
        
        public static string AstroUsedConflict_Descr {
            get {
                return ResourceManager.GetString("AstroUsedConflict_Descr", resourceCulture);
            }
        }
        
        public static string AstroUsedDescription_1813easy {
            get {
                return ResourceManager.GetString("AstroUsedDescription_1813easy", resourceCulture);
            }
        }
        
        public static string AstroUsedDescription_Days {
            get {
                return ResourceManager.GetString("AstroUsedDescription_Days", resourceCulture);
            }
        }
        
        public static string AstroUsedHeadline {
            get {
                return ResourceManager.GetString("AstroUsedHeadline", resourceCulture);
            }
        }
        
        public static string BLE_TransferError_Disconnected_part1 {
            get {
                return ResourceManager.GetString("BLE_TransferError_Disconnected_part1", resourceCulture);
            }
        }
        
        public static string BLE_TransferError_Disconnected_part2 {
            get {
                return ResourceManager.GetString("BLE_TransferError_Disconnected_part2", resourceCulture);
            }
        }
        
        public static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }
        
        public static string Close_App_Descr {
            get {
                return ResourceManager.GetString("Close_App_Descr", resourceCulture);
            }
        }
        
        public static string Close_App_Headline {
            get {
                return ResourceManager.GetString("Close_App_Headline", resourceCulture);
            }
        }
        
        public static string DeleteDisabedSWTs_Description {
            get {
                return ResourceManager.GetString("DeleteDisabedSWTs_Description", resourceCulture);
            }
        }
        
        public static string DeleteDisabledSWTs_Headline {
            get {
                return ResourceManager.GetString("DeleteDisabledSWTs_Headline", resourceCulture);
            }
        }
        
        public static string EntryError_Name {
            get {
                return ResourceManager.GetString("EntryError_Name", resourceCulture);
            }
        }
        
        public static string EntryError_Text {
            get {
                return ResourceManager.GetString("EntryError_Text", resourceCulture);
            }
        }
        
        public static string Error_Choose {
            get {
                return ResourceManager.GetString("Error_Choose", resourceCulture);
            }
        }
        
        public static string GPSException_Headline {
            get {
                return ResourceManager.GetString("GPSException_Headline", resourceCulture);
            }
        }
        
        public static string GPSExceptionMessage {
            get {
                return ResourceManager.GetString("GPSExceptionMessage", resourceCulture);
            }
        }
        
        public static string InputPopUp_GeräteName {
            get {
                return ResourceManager.GetString("InputPopUp_GeräteName", resourceCulture);
            }
        }
        
        public static string Kopieren_Fehler {
            get {
                return ResourceManager.GetString("Kopieren_Fehler", resourceCulture);
            }
        }
        
        public static string Löschen_KeineProjekteVorhanden {
            get {
                return ResourceManager.GetString("Löschen_KeineProjekteVorhanden", resourceCulture);
            }
        }
        
        public static string Öffnen_KeineProjekteVorhanden {
            get {
                return ResourceManager.GetString("Öffnen_KeineProjekteVorhanden", resourceCulture);
            }
        }
        
        public static string PinCode_User_Error_Descr {
            get {
                return ResourceManager.GetString("PinCode_User_Error_Descr", resourceCulture);
            }
        }
        
        public static string PinCode_User_Error_Headline {
            get {
                return ResourceManager.GetString("PinCode_User_Error_Headline", resourceCulture);
            }
        }
        
        public static string Projekt_Headline {
            get {
                return ResourceManager.GetString("Projekt_Headline", resourceCulture);
            }
        }
        
        public static string Read_Coord {
            get {
                return ResourceManager.GetString("Read_Coord", resourceCulture);
            }
        }
        
        public static string Read_Cycle {
            get {
                return ResourceManager.GetString("Read_Cycle", resourceCulture);
            }
        }
        
        public static string Read_DeviceName {
            get {
                return ResourceManager.GetString("Read_DeviceName", resourceCulture);
            }
        }
        
        public static string Read_Language {
            get {
                return ResourceManager.GetString("Read_Language", resourceCulture);
            }
        }
        
        public static string Read_Random {
            get {
                return ResourceManager.GetString("Read_Random", resourceCulture);
            }
        }
        
        public static string Read_SWRule {
            get {
                return ResourceManager.GetString("Read_SWRule", resourceCulture);
            }
        }
        
        public static string Read_SWT_Descr {
            get {
                return ResourceManager.GetString("Read_SWT_Descr", resourceCulture);
            }
        }
        
        public static string Read_UsedSWTs {
            get {
                return ResourceManager.GetString("Read_UsedSWTs", resourceCulture);
            }
        }
        
        public static string Read_ZIP {
            get {
                return ResourceManager.GetString("Read_ZIP", resourceCulture);
            }
        }
        
        public static string Save_Failed_Descr_Tail {
            get {
                return ResourceManager.GetString("Save_Failed_Descr_Tail", resourceCulture);
            }
        }
        
        public static string Save_Failed_Headline {
            get {
                return ResourceManager.GetString("Save_Failed_Headline", resourceCulture);
            }
        }
        
        public static string SaveFailed_Descr {
            get {
                return ResourceManager.GetString("SaveFailed_Descr", resourceCulture);
            }
        }
        
        public static string SC1813_easy_Wochentage_Clicked {
            get {
                return ResourceManager.GetString("SC1813_easy_Wochentage_Clicked", resourceCulture);
            }
        }
        
        public static string SC1813_Headline {
            get {
                return ResourceManager.GetString("SC1813_Headline", resourceCulture);
            }
        }
        
        public static string Send_Coord {
            get {
                return ResourceManager.GetString("Send_Coord", resourceCulture);
            }
        }
        
        public static string Send_Cylce {
            get {
                return ResourceManager.GetString("Send_Cylce", resourceCulture);
            }
        }
        
        public static string Send_DeviceName {
            get {
                return ResourceManager.GetString("Send_DeviceName", resourceCulture);
            }
        }
        
        public static string Send_Label {
            get {
                return ResourceManager.GetString("Send_Label", resourceCulture);
            }
        }
        
        public static string Send_Language {
            get {
                return ResourceManager.GetString("Send_Language", resourceCulture);
            }
        }
        
        public static string Send_NothingToSend {
            get {
                return ResourceManager.GetString("Send_NothingToSend", resourceCulture);
            }
        }
        
        public static string Send_Random {
            get {
                return ResourceManager.GetString("Send_Random", resourceCulture);
            }
        }
        
        public static string Send_SWRule {
            get {
                return ResourceManager.GetString("Send_SWRule", resourceCulture);
            }
        }
        
        public static string Send_SWT_Descr {
            get {
                return ResourceManager.GetString("Send_SWT_Descr", resourceCulture);
            }
        }
        
        public static string Send_SWTIndex {
            get {
                return ResourceManager.GetString("Send_SWTIndex", resourceCulture);
            }
        }
        
        public static string Send_Time {
            get {
                return ResourceManager.GetString("Send_Time", resourceCulture);
            }
        }
        
        public static string send_ZIP {
            get {
                return ResourceManager.GetString("send_ZIP", resourceCulture);
            }
        }
        
        public static string Settings_ValuesChanged_Description {
            get {
                return ResourceManager.GetString("Settings_ValuesChanged_Description", resourceCulture);
            }
        }
        
        public static string Settings_ValuesChanged_Headline {
            get {
                return ResourceManager.GetString("Settings_ValuesChanged_Headline", resourceCulture);
            }
        }
        
        public static string SWT_ErrorCreatingBaseValue {
            get {
                return ResourceManager.GetString("SWT_ErrorCreatingBaseValue", resourceCulture);
            }
        }
        
        public static string SWT_Voll_Beschreibung {
            get {
                return ResourceManager.GetString("SWT_Voll_Beschreibung", resourceCulture);
            }
        }
        
        public static string SWT_Voll_Headline {
            get {
                return ResourceManager.GetString("SWT_Voll_Headline", resourceCulture);
            }
        }
        
        public static string Transceive_Canceled {
            get {
                return ResourceManager.GetString("Transceive_Canceled", resourceCulture);
            }
        }
        
        public static string Transceive_Error {
            get {
                return ResourceManager.GetString("Transceive_Error", resourceCulture);
            }
        }
        
        public static string Transceive_Error_Abort {
            get {
                return ResourceManager.GetString("Transceive_Error_Abort", resourceCulture);
            }
        }
        
        public static string Transceive_Error_Continue {
            get {
                return ResourceManager.GetString("Transceive_Error_Continue", resourceCulture);
            }
        }
        
        public static string Transceive_Error_Retry {
            get {
                return ResourceManager.GetString("Transceive_Error_Retry", resourceCulture);
            }
        }
        
        public static string Transceive_Finished {
            get {
                return ResourceManager.GetString("Transceive_Finished", resourceCulture);
            }
        }
        
        public static string Transceive_NotConnected {
            get {
                return ResourceManager.GetString("Transceive_NotConnected", resourceCulture);
            }
        }
        
        public static string UhrNichtKompatibel {
            get {
                return ResourceManager.GetString("UhrNichtKompatibel", resourceCulture);
            }
        }
    }
}
