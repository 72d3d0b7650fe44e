namespace Plugin.Clocks
{
    public class SchalttypClass
    {
        public SchalttypClass()
        {

        }

        #region Schalttypen
        /// <summary>
        /// das sind die eigentlichen Schalttypen in der Uhr.
        /// </summary>
        public enum en_UsedSchalttyp
        {
            /// <summary>
            /// Values start at 0 and each one follows the previous. Inserting a name shifts every
            /// later number, including SP1 to SP10 and Extra.
            /// </summary>
            Standard = 0,
            Permanent,
            Zusatz,
            SP1,
            SP2,
            SP3,
            SP4,
            SP5,
            SP6,
            SP7,
            SP8,
            SP9,
            SP10,
            Extra,
        }
        #endregion
    }
}
