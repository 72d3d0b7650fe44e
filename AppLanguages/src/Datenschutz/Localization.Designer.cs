// Stand-in: the designer of this resource class is missing from the repo; written in the form of the
// other designers, with only the members 004 uses. Its texts are in Localization.resx.
namespace AppLanguages.AppResources.Datenschutz {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.Datenschutz.Localization", typeof(Localization).Assembly);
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
        
        public static string Datenschutz_Additional_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_Additional_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_Additional_Item1 {
            get {
                return ResourceManager.GetString("Datenschutz_Additional_Item1", resourceCulture);
            }
        }
        
        public static string Datenschutz_Additional_Item2 {
            get {
                return ResourceManager.GetString("Datenschutz_Additional_Item2", resourceCulture);
            }
        }
        
        public static string Datenschutz_Additional_Item3 {
            get {
                return ResourceManager.GetString("Datenschutz_Additional_Item3", resourceCulture);
            }
        }
        
        public static string Datenschutz_Dritte_Descr {
            get {
                return ResourceManager.GetString("Datenschutz_Dritte_Descr", resourceCulture);
            }
        }
        
        public static string Datenschutz_Dritte_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_Dritte_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_FotosMedien_Descr1 {
            get {
                return ResourceManager.GetString("Datenschutz_FotosMedien_Descr1", resourceCulture);
            }
        }
        
        public static string Datenschutz_FotosMedien_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_FotosMedien_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_FotosMedien_Item1 {
            get {
                return ResourceManager.GetString("Datenschutz_FotosMedien_Item1", resourceCulture);
            }
        }
        
        public static string Datenschutz_FotosMedien_Item2 {
            get {
                return ResourceManager.GetString("Datenschutz_FotosMedien_Item2", resourceCulture);
            }
        }
        
        public static string Datenschutz_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_Headline_Speicherdauer {
            get {
                return ResourceManager.GetString("Datenschutz_Headline_Speicherdauer", resourceCulture);
            }
        }
        
        public static string Datenschutz_Intro {
            get {
                return ResourceManager.GetString("Datenschutz_Intro", resourceCulture);
            }
        }
        
        public static string Datenschutz_Speicherdauer_Descr {
            get {
                return ResourceManager.GetString("Datenschutz_Speicherdauer_Descr", resourceCulture);
            }
        }
        
        public static string Datenschutz_Standort_Descr1 {
            get {
                return ResourceManager.GetString("Datenschutz_Standort_Descr1", resourceCulture);
            }
        }
        
        public static string Datenschutz_Standort_Descr2 {
            get {
                return ResourceManager.GetString("Datenschutz_Standort_Descr2", resourceCulture);
            }
        }
        
        public static string Datenschutz_Standort_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_Standort_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_Standort_Item1 {
            get {
                return ResourceManager.GetString("Datenschutz_Standort_Item1", resourceCulture);
            }
        }
        
        public static string Datenschutz_Standort_Item2 {
            get {
                return ResourceManager.GetString("Datenschutz_Standort_Item2", resourceCulture);
            }
        }
        
        public static string Datenschutz_Storage_Descr1 {
            get {
                return ResourceManager.GetString("Datenschutz_Storage_Descr1", resourceCulture);
            }
        }
        
        public static string Datenschutz_Storage_Headline {
            get {
                return ResourceManager.GetString("Datenschutz_Storage_Headline", resourceCulture);
            }
        }
        
        public static string Datenschutz_Storage_Item1 {
            get {
                return ResourceManager.GetString("Datenschutz_Storage_Item1", resourceCulture);
            }
        }
        
        public static string Datenschutz_Storage_Item2 {
            get {
                return ResourceManager.GetString("Datenschutz_Storage_Item2", resourceCulture);
            }
        }
    }
}
