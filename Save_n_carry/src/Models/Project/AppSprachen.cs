/*
 * Defines the languages the app can show: each constant maps a short code to that language's own
 * name, and two arrays list the eleven names on offer.
 */
namespace Save_n_carry.Models.Project
{
    public static class AppSprachen
    {
        /// <summary>
        /// The arrays can name constants declared further down because const strings are fixed at
        /// compile time. HU, PL, PT, RO and FI are declared but left out of both lists.
        /// </summary>
        public static string[] AppSprachenHM = new string[] {CZ, DK, DE, GB, ES, FR, GR, IT, NL, NO, SE };
        public static string[] AppSprachenMM = new string[] { CZ, DK, DE, GB, ES, FR, GR, IT, NL, NO, SE };

        public const string CZ = "Cestina";
        public const string DK = "Dansk";
        public const string DE = "Deutsch";
        public const string GB = "English";
        public const string ES = "Español";
        public const string FR = "Francais";
        public const string GR = "Greek";
        public const string HU = "Magyar";
        public const string IT = "Italiano";
        public const string NL = "Nederlands";
        public const string NO = "Norsk";
        public const string PL = "Polski";
        public const string PT = "Portugues";
        public const string RO = "Romana";
        public const string FI = "Suomi";
        public const string SE = "Svenska";
    }
}
