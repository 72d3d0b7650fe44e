// Written for this repo (the class was missing): the constants of the project files (SaveNLoad).
namespace Save_n_carry.Models.Helper
{
    public static class Defines
    {
        /// <summary>
        /// Extension of a project file (one SQLite database per project).
        /// </summary>
        public const string cldxEndung = ".cldx";

        public static class Technologie
        {
            /// <summary>
            /// The transfer a project's settings were read or written by.
            /// </summary>
            public enum TechnologieList
            {
                NFC
            }
        }
    }
}
