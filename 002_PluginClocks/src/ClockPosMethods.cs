namespace Plugin.Clocks
{
    /// <summary>
    /// Holds the selectable ways of giving the device its location.
    /// </summary>
    public class ClockPosMethods
    {
        #region **. properties .***

        /// <summary>
        /// Values are fixed explicitly, so reordering the members keeps their numbers.
        /// </summary>
        public enum en_PosMethods
        {
            /// <summary>
            /// The comment marks this as the new method on the SC91.
            /// </summary>
            CountryAndZip = 0, // auf der SC91 neue Methode
            Coordinates_Manuell = 1,
            Coordinates_GPS = 2
        };


        #endregion

        #region ***. constructors .***
        public ClockPosMethods() { }
        #endregion
    }
}
