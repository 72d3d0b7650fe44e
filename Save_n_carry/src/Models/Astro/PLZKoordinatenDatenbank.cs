/*
 * Loads postal-code coordinate rows from a versioned SQLite file into a static in-memory list and
 * answers lookups over that list by postal code, index and country. LoadPLZTable must run first.
 * It picks the country-name array that matches the file version, then fills dataBaseRead, which
 * every lookup searches; until then the lookups see an empty list. Display names like "DE -
 * Deutschland" are cut to their two-letter prefix to match the Land column, and
 * SetLandFromLaenderKuerzel maps a prefix back to the name. GetPLZKoordinatenListeforLand stores
 * its result for GetPLZListForCurrentLand, so those two must be called in that order.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Plugin.FileSystem;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.Project;

namespace Save_n_carry.Models.Astro
{
    public class PLZKoordinatenDatenbank
    {
        /// <summary>
        /// Instance copy of APP_PLZ_Version, fixed at 19 when the object is built; nothing in this
        /// class changes it afterwards.
        /// </summary>
        public int APP_PLZ_Version_Prop { get; private set; } = APP_PLZ_Version;

        #region static Const properties

        /// <summary>
        /// country names used for the zip and coordinates table
        /// </summary>
        public const string AT = "AT - Österreich";
        public const string AU = "AU - Australia";
        public const string BE = "BE - Belgique";
        public const string CH = "CH - Schweiz";
        public const string CZ = "CZ - Ceska";
        public const string DE = "DE - Deutschland";
        public const string DK = "DK - Dansk";
        public const string ES = "ES - España";
        public const string FI = "FI - Suomi";
        public const string FR = "FR - France";
        public const string GR = "GR - Greece";
        public const string HK = "HK - Hongkong";
        public const string HU = "HU - Magyarorszag";
        public const string IE = "IE - Ireland";
        public const string IT = "IT - Italia";
        public const string LU = "LU - Luxembourg";
        public const string MA = "MA - Marocco";
        public const string NL = "NL - Nederlands";
        public const string NO = "NO - Norge";
        public const string PL = "PL - Polska";
        public const string PT = "PT - Portuguesa";
        public const string RO = "RO - Romania";
        public const string SA = "SA - Saudi Arabia";
        public const string SE = "SE - Svenska";
        public const string SK = "SK - Slovakia";
        public const string TR = "TR - Türkiye";
        public const string UK = "UK - United Kingdom";

        #endregion

        /// <summary>
        /// Country display names in the order used by the loaded database version. It is null until
        /// LoadPLZTable or GetCatIndexFromLand sets it, and GetCatIndexFromLand returns positions
        /// in this array.
        /// </summary>
        public static string[] CurrentPLZLanderList;

        public PLZKoordinatenDatenbank() { }

        /// <summary>
        /// breite list
        /// </summary>
        private static List<CustomDisplayActionList> _BreiteAuswahlList;
        /// <summary>
        /// Built once, on first read: latitudes from 89 down to -89 in whole degrees, 179 entries,
        /// so index 0 is "89°" and index 89 is "0°". The loop adds through the property itself,
        /// which works because the field is already non-null by then. Assigning null makes the next
        /// read rebuild the list.
        /// </summary>
        public static List<CustomDisplayActionList> BreiteAuswahlList
        {
            get
            {
                if (_BreiteAuswahlList == null)
                {
                    _BreiteAuswahlList = new List<CustomDisplayActionList>();
                    for (var i = 89; i >= -89; i--)
                    {
                        BreiteAuswahlList.Add(new CustomDisplayActionList() { DisplayText = i.ToString() + "°", IntEnum = i });
                    }
                }

                return _BreiteAuswahlList;
            }
            set
            {
                _BreiteAuswahlList = value;
            }
        }

        /// <summary>
        /// laenge list
        /// </summary>
        private static List<CustomDisplayActionList> _LaengeAuswahlList;
        /// <summary>
        /// Same lazy pattern for longitude: 180 down to -180, 361 entries, with "0°" at index 180.
        /// </summary>
        public static List<CustomDisplayActionList> LaengeAuswahlList
        {
            get
            {
                if (_LaengeAuswahlList == null)
                {
                    _LaengeAuswahlList = new List<CustomDisplayActionList>();
                    for (var i = 180; i >= -180; i--)
                    {
                        LaengeAuswahlList.Add(new CustomDisplayActionList() { DisplayText = i.ToString() + "°", IntEnum = i });
                    }
                }

                return _LaengeAuswahlList;
            }
            set
            {
                _LaengeAuswahlList = value;
            }
        }

        /// <summary>
        /// gmt list
        /// </summary>
        private static List<CustomDisplayActionList> _GMTAuswahlList;
        /// <summary>
        /// Lazily built time-zone choices in which IntEnum counts half hours while the text shows
        /// hours; both fall together across 49 entries. Example: i = 24 shows "12h", i = 23 shows
        /// "11.5h", i = 0 shows "0h" and i = -24 shows "-12h". The decimal separator follows the
        /// current culture.
        /// </summary>
        public static List<CustomDisplayActionList> GMTAuswahlList
        {
            get
            {
                if (_GMTAuswahlList == null)
                {
                    _GMTAuswahlList = new List<CustomDisplayActionList>();
                    double GMTDisplay = 12;
                    for (var i = 24; i >= -24; i--)
                    {
                        GMTAuswahlList.Add(new CustomDisplayActionList() { DisplayText = GMTDisplay.ToString() + "h", IntEnum = i });
                        GMTDisplay -= 0.5;
                    }
                }

                return _GMTAuswahlList;
            }
            set
            {
                _GMTAuswahlList = value;
            }
        }

        /// <summary>
        /// Holds all rows of the last loaded database. LoadPLZTable replaces it as a whole, and
        /// every lookup below searches it linearly.
        /// </summary>
        private static List<PLZKoordinaten> dataBaseRead = new List<PLZKoordinaten>();
        /// <summary>
        /// Rows of the country last chosen through GetPLZKoordinatenListeforLand;
        /// GetPLZListForCurrentLand reads them later.
        /// </summary>
        private static List<PLZKoordinaten> UserLandList = new List<PLZKoordinaten>();

        /// <summary>
        /// Newest database version. LoadPLZTable falls back to it for any version other than 16, 17
        /// or 18.
        /// </summary>
        public const int APP_PLZ_Version = 19;

        /// <summary>
        /// OLD List of countries for v16
        /// </summary>
        public static class PLZLaenderV16
        {
            /// <summary>
            /// 25 names. Compared with later versions it has no GR and no SK, so indexes differ
            /// from HK onward: "HK - Hongkong" is at 10 here and at 11 in V17.
            /// </summary>
            public static string[] PLZLaenderV16List = new string[]{"AT - Österreich", "AU - Australia", "BE - Belgique", "CH - Schweiz",
                    "CZ - Ceska", "DE - Deutschland", "DK - Dansk", "ES - España", "FI - Suomi", "FR - France", "HK - Hongkong",
                    "HU - Magyarorszag", "IE - Ireland", "IT - Italia", "LU - Luxembourg", "MA - Marocco", "NL - Nederlands", "NO - Norge",
                    "PL - Polska", "PT - Portuguesa", "RO - Romania", "SA - Saudi Arabia", "SE - Svenska", "TR - Türkiye", "UK - United Kingdom"};
        }

        /// <summary>
        /// OLD List of countries for v17
        /// </summary>
        public static class PLZLaenderV17
        {
            /// <summary>
            /// 26 names; GR is added after FR.
            /// </summary>
            public static string[] PLZLaenderV17List = new string[]{"AT - Österreich", "AU - Australia", "BE - Belgique", "CH - Schweiz", "CZ - Ceska", "DE - Deutschland", "DK - Dansk",
                "ES - España", "FI - Suomi", "FR - France", "GR - Greece", "HK - Hongkong", "HU - Magyarorszag", "IE - Ireland", "IT - Italia", "LU - Luxembourg",
                "MA - Marocco", "NL - Nederlands", "NO - Norge", "PL - Polska", "PT - Portuguesa", "RO - Romania", "SA - Saudi Arabia", "SE - Svenska", "TR - Türkiye", "UK - United Kingdom"};
        }

        /// <summary>
        /// OLD List of countries for v18
        /// </summary>
        public static class PLZLaenderV18
        {
            /// <summary>
            /// 27 names; SK is added after SE.
            /// </summary>
            public static string[] PLZLaenderV18List = new string[]{"AT - Österreich", "AU - Australia", "BE - Belgique", "CH - Schweiz", "CZ - Ceska", "DE - Deutschland", "DK - Dansk",
                "ES - España", "FI - Suomi", "FR - France", "GR - Greece", "HK - Hongkong", "HU - Magyarorszag", "IE - Ireland", "IT - Italia",
                "LU - Luxembourg", "MA - Marocco", "NL - Nederlands", "NO - Norge", "PL - Polska", "PT - Portuguesa", "RO - Romania",
                "SA - Saudi Arabia", "SE - Svenska", "SK - Slovakia", "TR - Türkiye", "UK - United Kingdom"};
        }

        /// <summary>
        /// CurrentList V19
        /// </summary>
        public static class PLZLaenderV19
        {
            /// <summary>
            /// Same 27 names as V18; used for version 19 and for every unknown version.
            /// </summary>
            public static string[] PLZLaenderV19List = new string[]{"AT - Österreich", "AU - Australia", "BE - Belgique", "CH - Schweiz", "CZ - Ceska", "DE - Deutschland", "DK - Dansk",
                "ES - España", "FI - Suomi", "FR - France", "GR - Greece", "HK - Hongkong", "HU - Magyarorszag", "IE - Ireland", "IT - Italia",
                "LU - Luxembourg", "MA - Marocco", "NL - Nederlands", "NO - Norge", "PL - Polska", "PT - Portuguesa", "RO - Romania",
                "SA - Saudi Arabia", "SE - Svenska", "SK - Slovakia", "TR - Türkiye", "UK - United Kingdom"};
        }

        /// <summary>
        /// Opens Astrolocation{version}.db below the app's astro locations folder and copies every
        /// row into dataBaseRead. Example: the default 19 opens
        /// .../Astrolocations/Astrolocation19.db, while 42 is first normalized to 19. When the file
        /// system plugin is unsupported, only the country array changes and dataBaseRead keeps its
        /// previous rows.
        /// </summary>
        public static void LoadPLZTable(int DatenbankID = APP_PLZ_Version)
        {
            // Must run before the path is built, because it turns unknown versions into 19 and the
            // file name uses the returned value.
            DatenbankID = setCurrentPLZLaenderList(DatenbankID);

            string path = null;
            if (CrossFileSystem.IsSupported)
            {
                CrossFileSystem.Current.copyDataBase(OEMModel.AppName);
                path = CrossFileSystem.Current.getAstrolocationsPath(string.Empty, OEMModel.AppName); //get you path to folder where do you stored db
                path = $"{path}/Astrolocations/Astrolocation{DatenbankID}.db";
                // The second argument is sqlite-net's storeDateTimeAsTicks flag.
                var db = new SQLiteConnection(path, true);

                // Creates the Koordinaten table when it is absent, so a file without that table
                // yields an empty list instead of a query error.
                db.CreateTable<PLZKoordinaten>();
                // Projects the rows into fresh objects. The (int) cast drops any fraction of GMT,
                // so a stored 5.5 is kept as 5.0.
                dataBaseRead =
                      (from PLZKoordinaten in db.Table<PLZKoordinaten>().AsEnumerable()
                       select new PLZKoordinaten
                       {
                           Land = PLZKoordinaten.Land,
                           PLZ = PLZKoordinaten.PLZ,
                           Breite = PLZKoordinaten.Breite,
                           Laenge = PLZKoordinaten.Laenge,
                           GMT = (int)PLZKoordinaten.GMT,
                           PLZIndex = PLZKoordinaten.PLZIndex,
                       }).ToList();

                // ToList has already materialized the rows, so closing here leaves dataBaseRead
                // intact.
                db.Close();
            }
        }

        /// <summary>
        /// Sets CurrentPLZLanderList for the given version and returns the version actually used:
        /// 16, 17 and 18 pass through, and anything else becomes 19.
        /// </summary>
        private static int setCurrentPLZLaenderList(int DatenbankID = APP_PLZ_Version)
        {
            switch (DatenbankID)
            {
                case 16:
                    CurrentPLZLanderList = PLZLaenderV16.PLZLaenderV16List;
                    break;

                case 17:
                    CurrentPLZLanderList = PLZLaenderV17.PLZLaenderV17List;
                    break;

                case 18:
                    CurrentPLZLanderList = PLZLaenderV18.PLZLaenderV18List;
                    break;

                // Case 19 shares the default branch, so 0, 15 and 20 all select the V19 names.
                case 19:
                default:
                    CurrentPLZLanderList = PLZLaenderV19.PLZLaenderV19List;
                    DatenbankID = APP_PLZ_Version;
                    break;
            }

            return DatenbankID;
        }

        public static List<PLZKoordinaten> GetPLZKoordinatenListeforLand(string Land)
        {
            // Keeps rows whose Land equals the first two characters of a display name; for
            // example, "AT - Österreich" selects Land "AT". A name shorter than two characters
            // makes Substring throw. The result also replaces UserLandList.
            UserLandList = dataBaseRead.FindAll(x => x.Land.Equals(Land.Substring(0, 2)));
            return UserLandList;
        }

        public static int GetCatIndexFromLand(string ItemToSearch)
        {
            // Without a loaded table, the V19 array is used. The match below is exact and
            // case-sensitive against the full display name, and -1 comes back when the name is
            // absent.
            if (CurrentPLZLanderList == null)
                setCurrentPLZLaenderList();

            return System.Array.FindIndex(CurrentPLZLanderList, x => x.Equals(ItemToSearch));
        }

        public static List<PLZKoordinaten> GetPLZforPLZIndex(int value)
        {
            List<PLZKoordinaten> PLZKoordinatenlist = new List<PLZKoordinaten>();

            // Returns null rather than an empty list when no row has this index; otherwise it
            // returns all matching rows, from every country.
            if (dataBaseRead.Exists(x => x.PLZIndex == value))
            {
                PLZKoordinatenlist = dataBaseRead.FindAll(x => x.PLZIndex == value);
            }
            else
            {
                return null;
            }

            return PLZKoordinatenlist;
        }

        /// <summary>
        /// get plz value for coordinats
        /// </summary>
        public static List<PLZKoordinaten> GetPLZListForPLZStringAndCountry(string PLZ, string country)
        {
            List<PLZKoordinaten> PLZKoordinatenlist = new List<PLZKoordinaten>();
            List<PLZKoordinaten> LandPLZKoordinatenlist = new List<PLZKoordinaten>();

            // Filters in two stages: first by the exact postal-code string, then by the two-letter
            // prefix of country. If either stage finds nothing the method returns null, so callers
            // get null and never an empty list. Example: PLZ "1010" with "AT - Österreich" keeps
            // only the AT rows with that code.
            if (dataBaseRead.Exists(x => x.PLZ == PLZ))
            {
                PLZKoordinatenlist = dataBaseRead.FindAll(x => x.PLZ == PLZ);
                if (PLZKoordinatenlist.Exists(item => item.Land.Equals(country.Substring(0, 2))))
                {
                    LandPLZKoordinatenlist = PLZKoordinatenlist.FindAll(item => item.Land.Equals(country.Substring(0, 2)));
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            return LandPLZKoordinatenlist;
        }

        /// <summary>
        /// Unlike the string overload, this one compares country whole, so it must be the
        /// two-letter code such as "DE". When any row of that country has PLZIndex, the whole
        /// country list is returned, not just the matching row; otherwise the result is null.
        /// </summary>
        public static List<PLZKoordinaten> GetPLZListForPLZStringAndCountry(int PLZIndex, string country)
        {
            // filter alle country plz
            var CountryPLZCoordinates = dataBaseRead.Where(item => item.Land.Equals(country)).ToList();

            if (CountryPLZCoordinates == null)
                return null;
            // gehe in das Ergebnis rein und filtere nach PLZIndex
            if (CountryPLZCoordinates.Find(PLZ => PLZ.PLZIndex == PLZIndex) == null)
                return null;

            // gebe das Ergebnis zurück
            return CountryPLZCoordinates;
        }

        /// <summary>
        /// Uses the same country filter with the two-letter code, but returns the first row with
        /// the given index, or null when there is none.
        /// </summary>
        public static PLZKoordinaten GetPLZDataForIndexAndCountry(int PLZIndex, string country)
        {
            // filter alle country plz
            var CountryPLZCoordinates = dataBaseRead.Where(item => item.Land.Equals(country)).ToList();

            if (CountryPLZCoordinates == null)
                return null;
            // gehe in das Ergebnis rein und filtere nach PLZIndex
            var indexCoordinate = CountryPLZCoordinates.Find(PLZ => PLZ.PLZIndex == PLZIndex);

            if (indexCoordinate == null)
                return null;

            // gebe das Ergebnis zurück
            return indexCoordinate;
        }

        /// <summary>
        /// get coordinates for a plz
        /// </summary>
        public static List<PLZKoordinaten> GetKoordinatenForPLZ(string PLZ)
        {
            List<PLZKoordinaten> PLZKoordinatenlist = new List<PLZKoordinaten>();

            // Searches every country, so the same postal-code string under several countries
            // yields several rows. No match gives null.
            if (dataBaseRead.Exists(x => x.PLZ == PLZ))
            {
                PLZKoordinatenlist = dataBaseRead.FindAll(x => x.PLZ == PLZ);
            }
            else
            {
                return null;
            }

            return PLZKoordinatenlist;
        }

        /// <summary>
        /// Lists the PLZ strings of UserLandList in stored order. It is empty until
        /// GetPLZKoordinatenListeforLand has run and reflects only that method's latest call.
        /// </summary>
        public static List<string> GetPLZListForCurrentLand()
        {
            List<string> PLZListList = new List<string>();
            for (int i = 0; i < UserLandList.Count; i++)
            {
                PLZListList.Add(UserLandList.ElementAt(i).PLZ);
            }

            return PLZListList;
        }

        #region Land
        /// <summary>
        /// Row type of the Koordinaten table. sqlite-net maps each property name to a column, so
        /// renaming a property changes which column it reads.
        /// </summary>
        [Table("Koordinaten")]
        public class PLZKoordinaten
        {
            public string Land { get; set; }
            public string PLZ { get; set; }
            public int Breite { get; set; }
            public int Laenge { get; set; }
            /// <summary>
            /// Stored as a double, but LoadPLZTable truncates it to a whole number.
            /// </summary>
            public double GMT { get; set; }
            public int PLZIndex { get; set; }
        }

        /// <summary>
        /// Inverse of the two-letter prefix used by the lookups: "SK" gives "SK - Slovakia". Any
        /// unknown code, null included, falls to the default and gives the DE name.
        /// </summary>
        public static string SetLandFromLaenderKuerzel(string LaenderKuerzel)
        {
            string Land;
            switch (LaenderKuerzel)
            {
                case "AU":
                    Land = AU;
                    break;

                case "AT":
                    Land = AT;
                    break;

                case "BE":
                    Land = BE;
                    break;

                case "CH":
                    Land = CH;
                    break;

                case "CZ":
                    Land = CZ;
                    break;

                case "DE":
                    Land = DE;
                    break;

                case "DK":
                    Land = DK;
                    break;

                case "ES":
                    Land = ES;
                    break;

                case "FI":
                    Land = FI;
                    break;

                case "FR":
                    Land = FR;
                    break;

                case "GR":
                    Land = GR;
                    break;

                case "HK":
                    Land = HK;
                    break;

                case "HU":
                    Land = HU;
                    break;

                case "IE":
                    Land = IE;
                    break;

                case "IT":
                    Land = IT;
                    break;

                case "LU":
                    Land = LU;
                    break;

                case "MA":
                    Land = MA;
                    break;

                case "NL":
                    Land = NL;
                    break;

                case "NO":
                    Land = NO;
                    break;

                case "PL":
                    Land = PL;
                    break;

                case "PT":
                    Land = PT;
                    break;

                case "RO":
                    Land = RO;
                    break;

                case "SA":
                    Land = SA;
                    break;

                case "SE":
                    Land = SE;
                    break;

                case "SK":
                    Land = SK;
                    break;

                case "TR":
                    Land = TR;
                    break;

                case "UK":
                    Land = UK;
                    break;

                default:
                    Land = DE;
                    break;
            }
            return Land;
        }
        #endregion
    }
}
