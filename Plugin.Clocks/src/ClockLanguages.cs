/*
 * Names the languages a clock can be set to, in two unconnected forms. One is display strings
 * keyed by country code; the other is numbered enum values. No code here converts between the two.
 */
namespace Plugin.Clocks
{
    #region **. properties .***
    public class ClockLanguages
    {
        /// <summary>
        /// Each constant is the language's own name as a plain string; nothing here ties a constant
        /// to an enum value.
        /// </summary>
        public const string CZ = "Cestina";
        public const string DK = "Dansk";
        public const string DE = "Deutsch";
        public const string GB = "English";
        public const string ES = "Espanol";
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


        /// <summary>
        /// Values 0 to 14 are fixed explicitly, so each member keeps its number even if members are
        /// reordered.
        /// </summary>
        public enum en_Languages
        {
            Cestina = 0, // auf der SC91 immer 0 !
            Danks = 1,
            Deutsch = 2,
            Englisch = 3,
            Espanol = 4,
            Francais = 5,
            Italiano = 6,
            Magyar = 7,
            Nederlands = 8,
            Norsk = 9,
            Polski = 10,
            Portugues = 11,
            Romana = 12,
            Suomi = 13,
            Svenska = 14,
            // Other names the app uses for the languages above.
            Tschechisch = Cestina,
            /// <summary>
            /// Aliases reuse existing values: Daenisch equals Danks, which is 1. A switch cannot
            /// list both as case labels, and ToString on an aliased value may return either name.
            /// </summary>
            Daenisch = Danks,
            Germany = Deutsch,
            Spanisch = Espanol,
            España = Espanol,
            Franzoesisch = Francais,
            Italienish = Italiano,
            Ungarisch = Magyar,
            Niederlaendisch = Nederlands,
            Norwegisch = Norsk,
            Norge = Norsk,
            Polnisch = Polski,
            Portugiesisch = Portugues,
            Rumaenisch = Romana,
            Finnisch = Suomi,
            Schwedisch = Svenska
        };

        #endregion

        #region ***. constructors .***
        public ClockLanguages() { }
        #endregion
    }
}
