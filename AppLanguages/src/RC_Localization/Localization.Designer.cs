namespace AppLanguages.AppResources.RC_Localization {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppLanguages.AppResources.RC_Localization.Localization", typeof(Localization).Assembly);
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
        
        public static string AbfahrDauer {
            get {
                return ResourceManager.GetString("AbfahrDauer", resourceCulture);
            }
        }
        
        public static string Astro {
            get {
                return ResourceManager.GetString("Astro", resourceCulture);
            }
        }
        
        public static string DisplayBeleuchtung {
            get {
                return ResourceManager.GetString("DisplayBeleuchtung", resourceCulture);
            }
        }
        
        public static string extInput_Bedienmodus_Label {
            get {
                return ResourceManager.GetString("extInput_Bedienmodus_Label", resourceCulture);
            }
        }
        
        public static string extInput_Funktion {
            get {
                return ResourceManager.GetString("extInput_Funktion", resourceCulture);
            }
        }
        
        public static string extInput_Stairway {
            get {
                return ResourceManager.GetString("extInput_Stairway", resourceCulture);
            }
        }
        
        public static string extInput_Toggle {
            get {
                return ResourceManager.GetString("extInput_Toggle", resourceCulture);
            }
        }
        
        public static string extInputLabel {
            get {
                return ResourceManager.GetString("extInputLabel", resourceCulture);
            }
        }
        
        public static string Funktion {
            get {
                return ResourceManager.GetString("Funktion", resourceCulture);
            }
        }
        
        public static string InputMode_Button {
            get {
                return ResourceManager.GetString("InputMode_Button", resourceCulture);
            }
        }
        
        public static string InputMode_Label {
            get {
                return ResourceManager.GetString("InputMode_Label", resourceCulture);
            }
        }
        
        public static string InputMode_Switch {
            get {
                return ResourceManager.GetString("InputMode_Switch", resourceCulture);
            }
        }
        
        public static string mi_PuckLabel {
            get {
                return ResourceManager.GetString("mi.PuckLabel", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string OffWarning {
            get {
                return ResourceManager.GetString("OffWarning", resourceCulture);
            }
        }
        
        public static string OutputMode_Jalousie {
            get {
                return ResourceManager.GetString("OutputMode_Jalousie", resourceCulture);
            }
        }
        
        public static string OutputMode_Rollladen {
            get {
                return ResourceManager.GetString("OutputMode_Rollladen", resourceCulture);
            }
        }
        
        public static string OutputModeLabel {
            get {
                return ResourceManager.GetString("OutputModeLabel", resourceCulture);
            }
        }
        
        public static string RC_Settings {
            get {
                return ResourceManager.GetString("RC_Settings", resourceCulture);
            }
        }
        
        public static string Remote_Label {
            get {
                return ResourceManager.GetString("Remote_Label", resourceCulture);
            }
        }
        
        public static string RueckfahrImpuls {
            get {
                return ResourceManager.GetString("RueckfahrImpuls", resourceCulture);
            }
        }
        
        public static string SperrzeitAbends {
            get {
                return ResourceManager.GetString("SperrzeitAbends", resourceCulture);
            }
        }
        
        public static string SperrzeitMorgens {
            get {
                return ResourceManager.GetString("SperrzeitMorgens", resourceCulture);
            }
        }
        
        public static string StairwayTimer {
            get {
                return ResourceManager.GetString("StairwayTimer", resourceCulture);
            }
        }
        
        public static string Time_Invalid {
            get {
                return ResourceManager.GetString("Time_Invalid", resourceCulture);
            }
        }
        
        public static string Time_Invalid_Description {
            get {
                return ResourceManager.GetString("Time_Invalid_Description", resourceCulture);
            }
        }
        
        public static string Time_Invalid_SetNewTime {
            get {
                return ResourceManager.GetString("Time_Invalid_SetNewTime", resourceCulture);
            }
        }
        
        public static string Uhrzeit {
            get {
                return ResourceManager.GetString("Uhrzeit", resourceCulture);
            }
        }
        
        public static string Weiter {
            get {
                return ResourceManager.GetString("Weiter", resourceCulture);
            }
        }
        
        public static string Zusammenfassung {
            get {
                return ResourceManager.GetString("Zusammenfassung", resourceCulture);
            }
        }
    }
}
