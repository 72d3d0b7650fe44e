/*
 * Holds the shared constants and lookup tables of the converter. One static field caps the array
 * size. A static dictionary maps item numbers 0 to 6 to EEPROM_Passwords members, and the nested
 * helper class reads it to return either the enum or its value as an eight-digit string. The
 * remaining enums give the integer codes for transfer kinds, command bits, switching record types,
 * priorities, date types and device models. The dictionary and the size field are static, so every
 * caller shares them.
 */
using System;
using System.Collections.Generic;

namespace Save_n_carry.Models.Converter
{
    public static class TransceiveDefines
    {
        /// <summary>
        /// Reads and writes the static _Max_Array_Size, which starts at 2048. The setter does no
        /// range check, and a change affects every caller in the process.
        /// </summary>
        public static int Max_Array_Size { get => _Max_Array_Size; set => _Max_Array_Size = value; }

        /// <summary>
        /// Keys 0 to 6 each map to one password member, and this order differs from the enum's
        /// declaration order: key 5 yields SC173113_password and key 6 yields SC173110_password.
        /// Any other key is a lookup miss.
        /// </summary>
        static Dictionary<int, EEPROM_Passwords> EEPROM_Dictonary = new Dictionary<int, EEPROM_Passwords>
        {
            { 0, EEPROM_Passwords.SC1813_password },
            { 1, EEPROM_Passwords.SC1810_password },
            { 2, EEPROM_Passwords.SC1820_password },
            { 3, EEPROM_Passwords.SC1814_password },
            { 4, EEPROM_Passwords.SC1824_password },
            { 5, EEPROM_Passwords.SC173113_password },
            { 6, EEPROM_Passwords.SC173110_password },
        };

        /// <summary>
        /// The three lookups read the shared EEPROM_Dictonary. GetPasswordFromEnum needs no table,
        /// because it formats the enum value directly.
        /// </summary>
        public class EEPROM_Password
        {
            public static string GetPasswordFromEnum(EEPROM_Passwords schaltuhr)
            {
                int password_int = 0;
                // Every declared member has its own case that copies its integer value. A value
                // cast from an int that matches no member hits no case and keeps the initial
                // password_int.
                switch (schaltuhr)
                {
                    case EEPROM_Passwords.SC1813_password:
                        password_int = (int)EEPROM_Passwords.SC1813_password;
                        break;
                    case EEPROM_Passwords.SC1810_password:
                        password_int = (int)EEPROM_Passwords.SC1810_password;
                        break;
                    case EEPROM_Passwords.SC1820_password:
                        password_int = (int)EEPROM_Passwords.SC1820_password;
                        break;
                    case EEPROM_Passwords.SC1814_password:
                        password_int = (int)EEPROM_Passwords.SC1814_password;
                        break;
                    case EEPROM_Passwords.SC1824_password:
                        password_int = (int)EEPROM_Passwords.SC1824_password;
                        break;
                    case EEPROM_Passwords.SC173110_password:
                        password_int = (int)EEPROM_Passwords.SC173110_password;
                        break;
                    case EEPROM_Passwords.SC173113_password:
                        password_int = (int)EEPROM_Passwords.SC173113_password;
                        break;
                }
                // D8 pads with leading zeros to at least eight digits, so 123 becomes "00000123".
                // Longer numbers are not cut.
                return String.Format("{0:D8}", password_int);
            }

            /// <summary>
            /// Unlike GetPasswordFromEnum, this looks the member up by item number. A miss is
            /// reported through ExceptionMessages.ThrowExceptionMessage under the "Password"
            /// caption.
            /// </summary>
            public static string GetPasswordFromDictionary(int ItemNumber)
            {
                EEPROM_Passwords eEPROM_Passwords;
                if (!EEPROM_Dictonary.TryGetValue(ItemNumber, out eEPROM_Passwords))
                {
                    ExceptionMessages.ThrowExceptionMessage("Password", "Item not found in Passwordlist - NFC");
                    
                }
                return String.Format("{0:D8}", (int)eEPROM_Passwords);
            }

            /// <summary>
            /// Uses the same lookup and miss handling as GetPasswordFromDictionary, but returns the
            /// enum member unformatted.
            /// </summary>
            public static EEPROM_Passwords GetEnumPasswordFromDictionary(int ItemNumber)
            {
                EEPROM_Passwords eEPROM_Passwords;
                if (!EEPROM_Dictonary.TryGetValue(ItemNumber, out eEPROM_Passwords))
                {
                    ExceptionMessages.ThrowExceptionMessage("Password", "Item not found in Passwordlist - NFC");

                }
                return eEPROM_Passwords;
            }

            public static int GetPasswordItemCount()
            {
                // Counts the declared names, seven here, which matches the seven dictionary
                // entries. Adding an enum member without a dictionary key would make these counts
                // differ.
                return Enum.GetNames(typeof(EEPROM_Passwords)).Length;
            }

        }

        public enum EEPROM_Passwords
        {
            SC1813_password = 1181300,
            SC1810_password = 1181000,
            SC1820_password = 1182000,
            SC1814_password = 1181400,
            SC1824_password = 1182400,
            SC173113_password = 2181400,
            SC173110_password = 2181000,

        }

        /// <summary>
        /// No values are given, so en_NoLink is 0, en_LinkStart is 1 and en_LinkEnd is 2.
        /// </summary>
        public enum en_Link
        {
            en_NoLink,
            en_LinkStart,
            en_LinkEnd,
        }

        public enum TransferEnum
        {
            /// <summary>
            /// Zufall is the only negative member. The others run from 0 to 6 without gaps.
            /// </summary>
            Zufall = -1,
            Schaltzeit = 0,
            DatumZeit = 1,
            Einstellungen = 2,
            SommerWinterRegel = 3,
            PosMethod = 4,
            UhrenSprache = 5,
            RCOptions = 6,
        }

        public enum Command_TransferCMD
        {
            /// <summary>
            /// Each value is a distinct bit, so commands can be OR-ed together. For example, SWT |
            /// Zeit is 3, and a single bit can be tested with &amp;.
            /// </summary>
            SWT = 1,
            Zeit = 2,
            Pos = 4,
            SoWi = 8,
            Sprache = 16,
        }

        public enum SWT_TYPE
        {
            AstroOn = 3,
            NightOff = 4,
            NightOn = 5,
            AstroOff = 6,
            SPActivate = 7,
            NormalOff = 8,
            ImpulsOn = 9,
            NormalOn = 11,
            NormalZyklus0 = 12,
            NormalZyklus1 = 13,
            NormalZyklus2 = 14,
            NormalZyklus3 = 15,
            ZusatzOff = 16,
            ZusatzImpulsOn = 17,
            ZusatzOn = 19,
            ZusatzZyklus0 = 20,
            ZusatzZyklus1 = 21,
            ZusatzZyklus2 = 22,
            ZusatzZyklus3 = 23,
            PermOff = 24,
            PermOn = 25,
            Astro_Sunrise = 26,
            Astro_Sunset = 27,
            Empty = 31,
            // The switching functions TranscieveConverter.FillDataBuffer writes (added for this repo: they
            // were missing). PULSE is the impulse code above; the device codes of the others are not known
            // here, so they are numbered on from Empty.
            PULSE = ImpulsOn,
            /// <summary>
            /// Members without an initializer count up by one from here. So MASK_DOY is 33,
            /// DCF_SYNC is 40 and VACATION_DOWN is 51, and inserting a member shifts every later
            /// value.
            /// </summary>
            TIME_DOY = 32,
            MASK_DOY,
            SUN_EVENT,
            SUN_EVENT_OFFSET,
            SWITCH,
            SWITCH_A,
            ROUND_ONCE,
            ROUND_EVERYWEEK,
            DCF_SYNC,
            RAIN_UP,
            RAIN_DOWN,
            WIND_UP,
            WIND_DOWN,
            COMFORT,
            ECO,
            FROST,
            Klima_manu,
            Klima_auto,
            VACATION_UP,
            VACATION_DOWN,
        }

        public enum SWT_PRIO
        {
            NORMAL = 0,
            SP1 = 1,
            SP2 = 2,
            SP3 = 3,
            SP4 = 4,
            SP5 = 5,
            SP6 = 6,
            SP7 = 7,
            SP8 = 8,
            SP9 = 9,
            SP10 = 10,
            EXTRA = 11,
            PERM = 12,
            EMPTY = 15,
            /// <summary>
            /// ZUSATZ shares the value 11 with EXTRA, so the two compare equal and a cast from 11
            /// cannot tell them apart.
            /// </summary>
            ZUSATZ = 11,
        }

        public enum DTYP
        {
            //Start+End
            DOY = 0,
            EASTER = 1,
            WDAY_RULE = 2,
            WDAY = 3,
            ASTRO_OFFSET = 4,
            IMPULS = 5,
            CENTURY = 6,
            EMPTY = 7,
        }

        /// <summary>
        /// The date types of DTYP under the names TranscieveConverter uses (added for this repo: they were
        /// missing). The decoder reads EQUAL as DOY, YDAY_OSTER as EASTER, EWTDAY as WDAY and GEO_TIMEZONES as
        /// ASTRO_OFFSET; impulse records end with RMP_CNT, year-spanning ones with YEAR (6).
        /// </summary>
        public enum SWT_DTYPE
        {
            /// <summary>
            /// Each member takes its value from DTYP, so a cast through int between the two enums
            /// keeps the value. DTYP.EMPTY (7) has no name here.
            /// </summary>
            EQUAL = DTYP.DOY,
            YDAY_OSTER = DTYP.EASTER,
            PLUSORMINUS = DTYP.WDAY_RULE,
            EWTDAY = DTYP.WDAY,
            GEO_TIMEZONES = DTYP.ASTRO_OFFSET,
            RMP_CNT = DTYP.IMPULS,
            YEAR = DTYP.CENTURY,
        }

        /// <summary>
        /// Every member except ASTRO has DTYP.WDAY (3). Because they share one value, they compare
        /// equal to each other, while ASTRO is DTYP.ASTRO_OFFSET (4).
        /// </summary>
        public enum DTYP_START
        {
            NORMAL = DTYP.WDAY,
            SONDER = DTYP.WDAY,
            ASTRO_ZUSATZ = DTYP.WDAY,
            NORMAL_IMPULS = DTYP.WDAY,
            SONDER_IMPULS = DTYP.WDAY,
            NORMAL_ZYKLUS = DTYP.WDAY,
            SONDER_ZYKLUS = DTYP.WDAY,
            ASTRO = DTYP.ASTRO_OFFSET,
            NACHT = DTYP.WDAY,


        }

        /// <summary>
        /// The three impulse variants have DTYP.IMPULS (5), and every other member has DTYP.EMPTY
        /// (7).
        /// </summary>
        public enum DTYP_END
        {
            NORMAL = DTYP.EMPTY,
            SONDER = DTYP.EMPTY,
            ASTRO_ZUSATZ = DTYP.EMPTY,
            NORMAL_IMPULS = DTYP.IMPULS,
            SONDER_IMPULS = DTYP.IMPULS,
            NORMAL_ZYKLUS = DTYP.EMPTY,
            SONDER_ZYKLUS = DTYP.EMPTY,
            ZUSATZ = DTYP.EMPTY,
            ZUSATZ_ZYKLUS = DTYP.EMPTY,
            ZUSATZ_IMPULS = DTYP.IMPULS,
            ASTRO = DTYP.EMPTY,
            NACHT = DTYP.EMPTY,
            EMPTY = DTYP.EMPTY,



        }
        private static int _Max_Array_Size = 2048;

        /// <summary>
        /// Unknown is -1, and the models run from 0 to 13. This numbering differs from the
        /// dictionary keys: SC1814 is 1 here, while key 1 yields SC1810_password.
        /// </summary>
        public enum Schaltuhr
        {
            Unknown = -1,
            SC1813 = 0,
            SC1814 = 1,
            SC1824 = 2,
            SC1810 = 3,
            SC1820 = 4,
            SC173113 = 5,
            SC173110 = 6,
            MM7592_Astro = 7,
            MM759x_Astro = 8,
            MM7595_Astro = 9,
            MM7596_Astro = 10,
            MM7597 = 11,
            MM7596 = 12,
            MM7592 = 13,
        }

    }
}
