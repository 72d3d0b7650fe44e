/*
 * Lists the ways a clock's location can be set, as enum values numbered 0 to 9. Several aliases
 * share each of the first three values.
 */
namespace Plugin.Clocks
{
    public class ClockPosMethods
    {
        #region **. properties .***

        /// <summary>
        /// Every member has an explicit number, so adding or reordering members does not shift the
        /// existing values.
        /// </summary>
        public enum en_PosMethods
        {
            CountryAndZip = 0, // auf der SC91 neue Methode
            Coordinates_Manuell = 1,
            Coordinates_GPS = 2,
            // Further methods the app names.
            ON_TIME_ZONE = 3,
            EN60870 = 4,
            Remote = 5,
            Internetbased = 6,
            SpecifiedPlace = 7,
            CurrentPlace = 8,
            DecimalCoordinates_WGS84 = 9,
            // Other names the app uses for the methods above.
            Country_ZIP = CountryAndZip,
            /// <summary>
            /// The aliases from here on carry no values of their own. For example, GPS, GPS_Signal
            /// and Coordinates_GPS are all 2, so code cannot tell them apart.
            /// </summary>
            Plz_Land = CountryAndZip,
            PLZ_method = CountryAndZip,
            Postleitzahl = CountryAndZip,
            ZIP = CountryAndZip,
            ZIPCode = CountryAndZip,
            Coordinates = Coordinates_Manuell,
            Coordinates_WGS84 = Coordinates_Manuell,
            Manual = Coordinates_Manuell,
            Manuell = Coordinates_Manuell,
            USER = Coordinates_Manuell,
            GPS = Coordinates_GPS,
            GPSPos_method = Coordinates_GPS,
            GPS_Signal = Coordinates_GPS,
            GPS_aktuell = Coordinates_GPS
        };


        #endregion

        #region ***. constructors .***
        public ClockPosMethods() { }
        #endregion
    }
}
