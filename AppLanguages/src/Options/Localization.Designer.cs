namespace AppLanguages.AppResources.Options {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.Options.Localization", typeof(Localization).Assembly);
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
        
        public static string Options_FactoryReset {
            get {
                return ResourceManager.GetString("Options_FactoryReset", resourceCulture);
            }
        }
        
        public static string Options_PosMethod_Koord_GPS {
            get {
                return ResourceManager.GetString("Options_PosMethod_Koord_GPS", resourceCulture);
            }
        }
        
        public static string Options_PosMethod_Koord_Manuell {
            get {
                return ResourceManager.GetString("Options_PosMethod_Koord_Manuell", resourceCulture);
            }
        }
        
        public static string Options_PosMethod_LandPLZ {
            get {
                return ResourceManager.GetString("Options_PosMethod_LandPLZ", resourceCulture);
            }
        }
        
        public static string Options_TextBreite {
            get {
                return ResourceManager.GetString("Options_TextBreite", resourceCulture);
            }
        }
        
        public static string Options_TextGMT {
            get {
                return ResourceManager.GetString("Options_TextGMT", resourceCulture);
            }
        }
        
        public static string Options_TextLaenge {
            get {
                return ResourceManager.GetString("Options_TextLaenge", resourceCulture);
            }
        }
        
        public static string Options_TextLand {
            get {
                return ResourceManager.GetString("Options_TextLand", resourceCulture);
            }
        }
        
        public static string Options_TextPLZ {
            get {
                return ResourceManager.GetString("Options_TextPLZ", resourceCulture);
            }
        }
        
        public static string Options_TextPosMethod {
            get {
                return ResourceManager.GetString("Options_TextPosMethod", resourceCulture);
            }
        }
        
        public static string Options_TextSommerWinter {
            get {
                return ResourceManager.GetString("Options_TextSommerWinter", resourceCulture);
            }
        }
        
        public static string Options_TextSWT {
            get {
                return ResourceManager.GetString("Options_TextSWT", resourceCulture);
            }
        }
        
        public static string Options_TextUhrensprache {
            get {
                return ResourceManager.GetString("Options_TextUhrensprache", resourceCulture);
            }
        }
        
        public static string Options_TextZeitUebertragen {
            get {
                return ResourceManager.GetString("Options_TextZeitUebertragen", resourceCulture);
            }
        }
    }
}
