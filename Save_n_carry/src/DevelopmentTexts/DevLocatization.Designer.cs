// Stand-in: this development-text resource class is missing from the repo; written in the form of the
// AppLanguages designers, with only the members the app uses. Its texts are in DevLocatization.resx.
namespace Save_n_carry.DevelopmentTexts {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DevLocatization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DevLocatization() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Save_n_carry.DevelopmentTexts.DevLocatization", typeof(DevLocatization).Assembly);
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
        
        public static string dev_AstroData {
            get {
                return ResourceManager.GetString("dev_AstroData", resourceCulture);
            }
        }
        
        public static string dev_Error_StartDateAfterStopDate {
            get {
                return ResourceManager.GetString("dev_Error_StartDateAfterStopDate", resourceCulture);
            }
        }
        
        public static string dev_Error_StopDateBeforeStartDate {
            get {
                return ResourceManager.GetString("dev_Error_StopDateBeforeStartDate", resourceCulture);
            }
        }
    }
}
