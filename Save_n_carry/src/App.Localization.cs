using Save_n_carry.Models.Project;

namespace Save_n_carry
{
    public partial class App
    {
        /// <summary>
        /// The app language that SetLanguage keeps in the config file.
        /// </summary>
        class Localization
        {
            /// <summary>
            /// The saved culture name, or null when none is saved yet.
            /// </summary>
            public string LoadLanguage()
            {
                string Language = SaveNLoad.LoadConfig("Config.txt");
                return Language == string.Empty ? null : Language;
            }
        }
    }
}
