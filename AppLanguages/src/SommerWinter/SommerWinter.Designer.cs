namespace AppLanguages.AppResources.SommerWinter {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SommerWinter {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SommerWinter() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.SommerWinter.SommerWinter", typeof(SommerWinter).Assembly);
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
        
        public static string SommerWinter_Australien {
            get {
                return ResourceManager.GetString("SommerWinter_Australien", resourceCulture);
            }
        }
        
        public static string SommerWinter_Europa {
            get {
                return ResourceManager.GetString("SommerWinter_Europa", resourceCulture);
            }
        }
        
        public static string SommerWinter_Ohne {
            get {
                return ResourceManager.GetString("SommerWinter_Ohne", resourceCulture);
            }
        }
        
        public static string SommerWinter_USA {
            get {
                return ResourceManager.GetString("SommerWinter_USA", resourceCulture);
            }
        }
    }
}
