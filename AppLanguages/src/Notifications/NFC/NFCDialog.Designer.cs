// Stand-in: the designer of this resource class is missing from the repo; written in the form of the
// other designers, with only the members 004 uses. Its texts are in NFCDialog.resx.
namespace AppLanguages.AppResources.Notifications.NFC {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NFCDialog {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NFCDialog() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.Notifications.NFC.NFCDialog", typeof(NFCDialog).Assembly);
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
        
        public static string cb_Result_Failed {
            get {
                return ResourceManager.GetString("cb_Result_Failed", resourceCulture);
            }
        }
        
        public static string cb_Result_Successfull {
            get {
                return ResourceManager.GetString("cb_Result_Successfull", resourceCulture);
            }
        }
        
        public static string Demonstration {
            get {
                return ResourceManager.GetString("Demonstration", resourceCulture);
            }
        }
        
        public static string Descr_Dialog_Transceive {
            get {
                return ResourceManager.GetString("Descr_Dialog_Transceive", resourceCulture);
            }
        }
        
        public static string NFC_WrongTimeSwitch {
            get {
                return ResourceManager.GetString("NFC_WrongTimeSwitch", resourceCulture);
            }
        }
        
        public static string PinCode_Error {
            get {
                return ResourceManager.GetString("PinCode_Error", resourceCulture);
            }
        }
        
        public static string PinCode_Error_Description {
            get {
                return ResourceManager.GetString("PinCode_Error_Description", resourceCulture);
            }
        }
        
        public static string Transfer_Dialog_Headline {
            get {
                return ResourceManager.GetString("Transfer_Dialog_Headline", resourceCulture);
            }
        }
    }
}
