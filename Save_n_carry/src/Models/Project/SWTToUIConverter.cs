/*
 * Turns a stored switching-time record into a display object whose text fields, view flags and
 * color resource keys a list or edit page can bind to. ConvertSWTForUI is the entry point: it
 * fills each text field through a matching Decode helper and then passes the half-built object to
 * CreateViewType, which picks the layout flags and colors. The remaining public methods convert
 * channel and weekday selections between bool arrays and packed integers. Channels are packed with
 * index 0 in the highest bit, while weekdays are packed with index 0 in the lowest bit, so each
 * array must be decoded with the method that matches how it was encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Save_n_carry.Models.Helper;
using Plugin.Clocks;
using AppLanguages.AppResources;
using System.Reactive.Linq;

namespace Save_n_carry.Models.Project
{
    public static class SWTToUIConverter
    {

        /// <summary>
        /// Static and settable, so one instance is shared by every caller, and replacing or filling
        /// a list is visible to all readers.
        /// </summary>
        public static List<string> UIAvailableSchaltfunktionList { get; set; } = new List<string>();
        public static List<string> UIAvailableSchalttypList { get; set; } = new List<string>();
        public static List<string> UIAvailableSonderfunktionList { get; set; } = new List<string>();



        /// <summary>
        /// Builds a new SWTForUIClass for one record. ID is stored only as its string form (the
        /// default gives "0"). EditPage chooses localized weekday abbreviations instead of digits.
        /// SC18_13easy_View makes CreateViewType take its short path. The record's
        /// YearExtensionForSWT decides whether both dates include the year.
        /// </summary>
        public static SWTForUIClass ConvertSWTForUI(SchaltzeitStructClass SWTToConvert, int ID = 0, bool EditPage = false, bool SC18_13easy_View = false)
        {
       

            SWTForUIClass SWTUI = new SWTForUIClass();

            SWTUI._schaltZeitID = ID.ToString();

            SWTUI._kanal = SWTToUIConverter.DecodeKanal(SWTToConvert.Kanal);

            // The time text depends on the function because astro on and off records store an
            // offset instead of a clock time.
            SWTUI._schaltzeit = SWTToUIConverter.DecodeSchaltzeit(SWTToConvert.Schaltfunktion, SWTToConvert.Schaltzeit);

            SWTUI._Schaltfunktion = SWTToUIConverter.DecodeSchaltfunktion(SWTToConvert.Schaltfunktion);

            // The function is passed along so that an immediate (sofort) type can be labelled
            // Astro for sun and night based functions.
            SWTUI._Schalttyp = SWTToUIConverter.DecodeSchalttyp(SWTToConvert.Schalttyp, SWTToConvert.Schaltfunktion);

            SWTUI._startDatum = SWTToUIConverter.DecodeDateTimeToString(SWTToConvert.StartDatum,SWTToConvert.YearExtensionForSWT);

            SWTUI._stopDatum = SWTToUIConverter.DecodeDateTimeToString(SWTToConvert.StopDatum, SWTToConvert.YearExtensionForSWT);

            // The stop time is always formatted as minutes since midnight and ignores the
            // function, unlike the start time above.
            SWTUI._stopZeit = SWTToUIConverter.DecodeTimeToString(SWTToConvert.StopZeit);

            SWTUI._Sonderfunktion = SWTToUIConverter.DecodeSonderfunktion(SWTToConvert.Sonderfunktion);

            SWTUI._SpecialFunctionImage = SWTToUIConverter.DecodeSpecialFunctionToImage(SWTToConvert.Sonderfunktion);

            SWTUI._Impuls = SWTToUIConverter.DecodeImpuls(SWTToConvert.Impuls);

            if (EditPage)
                SWTUI._wochentage = SWTToUIConverter.DecodeWochentageForEditPage(SWTToConvert.Wochentage);
            else
                SWTUI._wochentage = SWTToUIConverter.DecodeWochentage(SWTToConvert.Wochentage);

            // Runs after all text fields are set. It changes only flags and colors and returns the
            // same instance, so the reassignment keeps the decoded texts.
            SWTUI = SWTToUIConverter.CreateViewType(SWTUI, SWTToConvert, SC18_13easy_View);

            // Applied after CreateViewType so the century flag adds to whatever layout was chosen.
            // Any other SWT_Link value leaves _CenturyView as it already was.
            if (SWTToConvert.SWT_Link == 2)
                SWTUI._CenturyView = true;


            return SWTUI;
        }

        /// <summary>
        /// Only Easter_Day has its own icon. Every other value, including unlisted ones, returns
        /// the transparent image file name.
        /// </summary>
        private static string DecodeSpecialFunctionToImage(ClockFunctions.en_Available_Sonderfunktionen sonderfunktion)
        {
            string Temp = "ic_transparent_image.png";

            switch (sonderfunktion)
            {
                case ClockFunctions.en_Available_Sonderfunktionen.Invalid:
                    break;
                case ClockFunctions.en_Available_Sonderfunktionen.None:
                    break;
                case ClockFunctions.en_Available_Sonderfunktionen.Easter_Day:
                    Temp = "ic_easterfunction.png";
                    break;
                case ClockFunctions.en_Available_Sonderfunktionen.ZufallsZeit:
                    break;
                case ClockFunctions.en_Available_Sonderfunktionen.MinutenWechsel:
                    break;
                default:
                    break;
            }

            return Temp;
        }

        /// <summary>
        /// Shows only the first selected channel. For example, {false, true, true} yields the B
        /// letter. Only indexes 0 to 3 map to letters, so no selection, or a first selection at
        /// index 4 or higher, yields "--". A null localized letter becomes an empty string. A null
        /// array throws.
        /// </summary>
        public static string DecodeKanal(bool[] Channels)
        {
            string Temp = "";
            // -1 means no channel was found and falls through to the "--" default.
            short Cnt_foundPosition = -1;

            for (short i = 0; i < Channels.Length; i++)
                if (Channels[i])
                {
                    Cnt_foundPosition = i;
                    break;
                }


            switch (Cnt_foundPosition)
            {
                case 0:
                    Temp = Localization.Buchstabe_A ?? "";
                    break;
                case 1:
                    Temp = Localization.Buchstabe_B ?? "";
                    break;
                case 2:
                    Temp = Localization.Buchstabe_C ?? "";
                    break;
                case 3:
                    Temp = Localization.Buchstabe_D ?? "";
                    break;
                default:
                    Temp = "--";
                    break;
            }
            return Temp;
        }

        /// <summary>
        /// Astro on and off records store their offset with a bias of 90. A stored value of 120
        /// shows "Offset 30 min", and 85 shows "Offset -05 min" because the "00" format keeps the
        /// sign. Sunrise, sunset and night functions are not in this branch and are shown as clock
        /// times.
        /// </summary>
        public static string DecodeSchaltzeit(SchaltfunktionClass.en_UsedSchaltfunktion schaltfunktion, int schaltzeit)
        {
            string Temp = "";

            switch (schaltfunktion)
            {
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit:
                    Temp = string.Format("Offset {0:00}", schaltzeit - 90) + " min";
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.Invalid: 
                    Temp = "--:--";
                    break;
                default:
                    Temp = DecodeTimeToString(schaltzeit);
                    break;
            }

            return Temp;
        }

        /// <summary>
        /// Splits minutes since midnight into hours and minutes, so 605 becomes "10:05". The input
        /// is not range-checked, so 1500 becomes "25:00".
        /// </summary>
        public static string DecodeTimeToString(int time)
        {
            return (string.Format("{0:00}", time / 60) + ":" + string.Format("{0:00}", time % 60));
        }

        /// <summary>
        /// Most labels are upper-cased with the current culture. The unknown fallback is returned
        /// as stored. Sunrise and sunset reuse the astro on and off texts, and Position_Zu uses the
        /// SchaltFunktion_Ab text.
        /// </summary>
        public static string DecodeSchaltfunktion(SchaltfunktionClass.en_UsedSchaltfunktion schaltfunktion)
        {
            string Temp = "";
            switch (schaltfunktion)
            {
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Aktivierung:
                    Temp =Localization.SchaltzeitFunktion_Aktivierung.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit:
                    Temp =Localization.SchaltzeitFunktion_Astro_Aus.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit:
                    Temp =Localization.SchaltzeitFunktion_Astro_Ein.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Ausschaltzeit:
                    Temp = Localization.SchaltzeitFunktion_Aus.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Einschaltzeit:
                    Temp =Localization.SchaltzeitFunktion_Ein.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Impuls:
                    Temp =Localization.SchaltzeitFunktion_Impuls.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Ausschaltzeit:
                    Temp = Localization.SchaltzeitFunktion_Nacht_Aus.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Einschaltzeit:
                    Temp =Localization.SchaltzeitFunktion_Nacht_Ein.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_1:
                    Temp = Localization.SchaltzeitFunktion_Zyklus1.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_2:
                    Temp = Localization.SchaltzeitFunktion_Zyklus2.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_3:
                    Temp = Localization.SchaltzeitFunktion_Zyklus3.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_4:
                    Temp = Localization.SchaltzeitFunktion_Zyklus4.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Auf:
                    Temp = Localization.SchaltFunktion_Auf.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Zu:
                    Temp = Localization.SchaltFunktion_Ab.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Sonnenaufgang:
                    Temp = Localization.SchaltzeitFunktion_Astro_Ein.ToUpper();
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Sonnenuntergang:
                    Temp = Localization.SchaltzeitFunktion_Astro_Aus.ToUpper();
                    break;
                default: Temp =Localization.SchaltzeitFunktion_Unbekannt; break;
            }

            return Temp;

        }
        /// <summary>
        /// The label is chosen by type. The immediate (sofort) type is split by function into Astro
        /// or Standard. "Perm" is a fixed string and is not localized. spontan_8_neu shows the SP9
        /// text. Any unlisted type gives the unknown text.
        /// </summary>
        public static string DecodeSchalttyp(SchalttypClass.en_UsedSchalttyp schalttyp, SchaltfunktionClass.en_UsedSchaltfunktion schaltfunktion)
        {
            string Temp = "";

            switch (schalttyp)
            {
                case SchalttypClass.en_UsedSchalttyp.sofort:
                    if (schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit ||
                        schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit ||
                        schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Einschaltzeit ||
                        schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Ausschaltzeit ||
                        schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Sonnenuntergang ||
                        schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Sonnenaufgang)

                    {
                        // Taken from the RC_Localization resource class, not the Localization
                        // class used elsewhere in this method.
                        Temp = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                    }
                    else
                    { 
                        Temp =Localization.SchaltzeitTyp_Standard;
                    }
                    break;
                case SchalttypClass.en_UsedSchalttyp.perm:
                    Temp = "Perm";
                    break;
                case SchalttypClass.en_UsedSchalttyp.zusatz:
                    Temp =Localization.SchaltzeitTyp_Zusatz;
                    break;
                case SchalttypClass.en_UsedSchalttyp.extra:
                    Temp = Localization.Schaltfunktion_Extra;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_1:
                    Temp =Localization.SchaltzeitTyp_SP1;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_2:
                    Temp =Localization.SchaltzeitTyp_SP2;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_3:
                    Temp =Localization.SchaltzeitTyp_SP3;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_4:
                    Temp =Localization.SchaltzeitTyp_SP4;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_5:
                    Temp =Localization.SchaltzeitTyp_SP5;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_6:
                    Temp =Localization.SchaltzeitTyp_SP6;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_7:
                    Temp =Localization.SchaltzeitTyp_SP7;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_8:
                    Temp =Localization.SchaltzeitTyp_SP8;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_8_neu:
                    Temp = Localization.SchaltzeitTyp_SP9;
                    break;
                case SchalttypClass.en_UsedSchalttyp.spontan_10:
                    Temp =Localization.SchaltzeitTyp_SP10;
                    break;

                default: Temp =Localization.SchaltzeitTyp_Unbekannt; break;
            }
            return Temp;
        }


        /// <summary>
        /// Produces day and month with a trailing dot, for example "05.03.". With the year
        /// extension the output becomes day, month and two-digit year separated by dots. The dots
        /// are literal characters in the format string.
        /// </summary>
        public static string DecodeDateTimeToString(DateTime dateTime, bool WithYearExtension = false)
        {
            if (WithYearExtension)
                return dateTime.ToString("dd.MM.yy");
            else
                return dateTime.ToString("dd.MM.");
        }

        /// <summary>
        /// Delegates to the shared special-function list builder by passing a one-element list. If
        /// the builder returns nothing, the "none" text is kept. Otherwise the first entry's
        /// display text is used.
        /// </summary>
        public static string DecodeSonderfunktion(ClockFunctions.en_Available_Sonderfunktionen sonderfunktion)
        {
            string _Temp = Localization.SchaltzeitSonderfunktion_Ohne;

            List<CustomListClass.CustomDisplayActionList> SpecialFunctions = EnumToStringDecoderClass.SpecialFunctionToUIChooseList(new List<ClockFunctions.en_Available_Sonderfunktionen>() { sonderfunktion });

            if (SpecialFunctions.Count != 0)
                _Temp = SpecialFunctions.ElementAt(0).DisplayText;
            
            return _Temp;
        }

        /// <summary>
        /// Zero or negative values are forced to 1 and shown as "00:01". Otherwise the value is
        /// split by 60, so 90 becomes "01:30".
        /// </summary>
        public static string DecodeImpuls(int impuls)
        {
            if (impuls <= 0)
                impuls = 1;
            
            return string.Format("{0:00}", impuls / 60) + ":" + string.Format("{0:00}", impuls % 60);
        }

        /// <summary>
        /// Expects exactly seven entries with Monday at index 0. Each set day shows its 1-based
        /// number and each unset day shows "-". For example, {T,F,T,F,F,F,T} gives "1,-,3,-,-,-,7".
        /// The last entry is read at a fixed index 6 without a trailing comma, so a shorter array
        /// throws.
        /// </summary>
        public static string DecodeWochentage(bool[] weekdays)
        {
            string _Temp = "";

            for (int i = 0; i < weekdays.Length - 1; i++)
                _Temp += weekdays[i] ? (i + 1).ToString() + "," : "-,";

            _Temp += weekdays[6] ? "7" : "-";

            return _Temp;
        }

        /// <summary>
        /// Same comma layout as DecodeWochentage, but with localized short day names in place of
        /// numbers. It also needs at least seven entries.
        /// </summary>
        public static string DecodeWochentageForEditPage(bool[] weekdays)
        {
            string _Temp = "";

            _Temp += weekdays[0] ? Localization.Wochentage_kurz_Montag + "," : "-,";
            _Temp += weekdays[1] ? Localization.Wochentage_kurz_Dienstag + "," : "-,";
            _Temp += weekdays[2] ? Localization.Wochentage_kurz_Mittwoch + "," : "-,";
            _Temp += weekdays[3] ? Localization.Wochentage_kurz_Donnerstag + "," : "-,";
            _Temp += weekdays[4] ? Localization.Wochentage_kurz_Freitag + "," : "-,";
            _Temp += weekdays[5] ? Localization.Wochentage_kurz_Samstag + "," : "-,";
            _Temp += weekdays[6] ? Localization.Wochentage_kurz_Sonntag : "-";


            return _Temp;
        }

        /// <summary>
        /// Packs the first MaxChannels entries with index 0 in the highest bit. For example,
        /// {T,F,T,T} with MaxChannels 4 gives binary 1011, which is 11. EncodeKanal reverses this.
        /// An array shorter than MaxChannels throws.
        /// </summary>
        public static int DecodeKanalForSQL(bool[] KanalArray, int MaxChannels)
        {
            int iTemp = 0;

            for (int i = 0; i < MaxChannels; i++)
            {
                iTemp <<= 1;
                iTemp += Convert.ToInt16(KanalArray[i]);
            }

            return iTemp;
        }

        /// <summary>
        /// Walks the array from last to first so that index 0 (Monday) ends up in bit 0. For
        /// example, Monday, Wednesday and Sunday give 1 + 4 + 64 = 69. EncodeWochentage reverses
        /// this.
        /// </summary>
        public static int DecodeWochentageForSQL(bool[] WochentageArray)
        {
            int iTemp = 0;

            for (int i = WochentageArray.Length - 1; i >= 0; i--)
            {
                iTemp <<= 1;
                iTemp += Convert.ToInt16(WochentageArray[i]);
            }

            return iTemp;
        }

        /// <summary>
        /// Only Standard and Astro have labels. Every other value returns an empty string.
        /// </summary>
        public static string DecodeCurrentChannelFunctionType(Available_Functions FunctionType)
        {
            string _Temp = string.Empty;

            switch (FunctionType)
            {
                case Available_Functions.Standard:
                    _Temp = Localization.SchaltzeitTyp_Standard;
                    break;
                case Available_Functions.Astro:
                    _Temp = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                    break;
                default:
                    break;
            }

            return _Temp;

        }

        /// <summary>
        /// Inverse of DecodeKanalForSQL: the lowest bit fills the last index and each shift moves
        /// one index toward 0. For example, 11 with MaxChannels 4 gives {T,F,T,T}. Bits above
        /// MaxChannels are ignored.
        /// </summary>
        public static bool[] EncodeKanal(int KanalInteger, int MaxChannels)
        {
                bool[] KanalArray = new bool[MaxChannels];

                for (int i = MaxChannels - 1; i >= 0; i--)
                {
                    KanalArray[i] = Convert.ToBoolean(KanalInteger & 0b1);
                    KanalInteger >>= 1;
                }

                return KanalArray;
        }

        /// <summary>
        /// Uses the opposite bit order from EncodeKanal: the lowest bit goes to index 0. For
        /// example, 11 with MaxChannels 4 gives {T,T,F,T}. It must not be mixed with
        /// DecodeKanalForSQL when round-tripping values.
        /// </summary>
        public static bool[] EncodeKanalFromOBDAREXImport(int KanalInteger, int MaxChannels)
        {
            bool[] KanalArray = new bool[MaxChannels];

            for (int i = 0; i <= MaxChannels - 1; i++)
            {
                KanalArray[i] = Convert.ToBoolean(KanalInteger & 0b1);
                KanalInteger >>= 1;
            }

            return KanalArray;
        }



        /// <summary>
        /// Bit n becomes index n, and only the lowest seven bits are read. For example, 69 gives
        /// Monday, Wednesday and Sunday. This matches DecodeWochentageForSQL.
        /// </summary>
        public static bool[] EncodeWochentage(int WochentageInteger)
        {
            bool[] WochentageArray = new bool[7];

            WochentageArray[0] = Convert.ToBoolean(WochentageInteger & 0b1);
            WochentageArray[1] = Convert.ToBoolean((WochentageInteger >> 1) & 0b1);
            WochentageArray[2] = Convert.ToBoolean((WochentageInteger >> 2) & 0b1);
            WochentageArray[3] = Convert.ToBoolean((WochentageInteger >> 3) & 0b1);
            WochentageArray[4] = Convert.ToBoolean((WochentageInteger >> 4) & 0b1);
            WochentageArray[5] = Convert.ToBoolean((WochentageInteger >> 5) & 0b1);
            WochentageArray[6] = Convert.ToBoolean((WochentageInteger >> 6) & 0b1);

            return WochentageArray;
        }

        /// <summary>
        /// A string containing "min" is the astro offset text from DecodeSchaltzeit and yields
        /// "00", not "00:00". Any other string is cut to its first five characters, the "HH:MM"
        /// part, so input shorter than five characters throws.
        /// </summary>
        public static string SetKorrektStart_StopTimeFromString(string Schaltzeitstring)
        {
            string _Temp = "";

            if (Schaltzeitstring.Contains("min"))
                _Temp = string.Format("{0:00}", 0);
            else
                _Temp = Schaltzeitstring.Substring(0, 5);

            return _Temp;
        }

        #region private Functions
        /// <summary>
        /// Mutates and returns the View it receives. The easy path only sets colors and its own
        /// flag. The normal path sets one layout flag from the type and function, then sets colors
        /// from the function alone.
        /// </summary>
        private static SWTForUIClass CreateViewType(SWTForUIClass View, SchaltzeitStructClass SWT, bool SC18_13_easy_View)
        {
            // Clears the flags in this chain so that only the flags set below are true for the
            // flags listed here.
            View._AktivierungView_Year = View._AktivierungView = View._DefualtImpulsView = View._ExtraView = View._PermanentView = View._RCView = View._SC1813easyView = View._DefaultView = View._SPDefaultView = View._SPImpulsView = View._AstroView = false;

            // Only astro and night on/off functions get a color here. The early return skips both
            // the type-based flags and the general color switch further down.
            if (SC18_13_easy_View)
            {
                switch (SWT.Schaltfunktion)
                {
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit:
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Einschaltzeit:
                        View._SWTColor = "OEM_HM_SWT_ActiveColor";
                        View._SWTBackgrounColor = "Transparent";
                        break;
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit:
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Ausschaltzeit:
                        View._SWTColor = "OEM_HM_SWT_InActiveColor";
                        View._SWTBackgrounColor = "Transparent";
                        break;
                    default:
                        break;
                }

                View._SC1813easyView = true;

                return View;
            }



            // The layout flag is chosen first by type and then, where the layout differs, by
            // function.
            switch (SWT.Schalttyp)
            {
                case SchalttypClass.en_UsedSchalttyp.sofort:

                    switch (SWT.Schaltfunktion)
                    {
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Impuls:
                            View._DefualtImpulsView = true;
                            break;
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit:
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit:
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Einschaltzeit:
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Ausschaltzeit:
                            View._AstroView = true;
                            break;
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Auf:
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Zu:
                            View._RCView = true;
                            break;
                        default:
                            View._DefaultView = true;
                            break;
                    }

                    break;
                // For the zusatz type, impulse records get their own layout. All other functions
                // share one layout with a transparent label background.
                case SchalttypClass.en_UsedSchalttyp.zusatz:
                    if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Impuls)
                        View._ZusatzImpulsView = true;
                    else
                    {
                        View._ZusatzView = true;
                        View._SWTLabelBackgrounColor = "Transparent";
                    }
                    break;
                case SchalttypClass.en_UsedSchalttyp.extra:
                    View._ExtraView = true;
                    break;
                case SchalttypClass.en_UsedSchalttyp.perm:
                    View._PermanentView = true;

                    break;
                // Every spontaneous type shares one sub-switch, so a new spontaneous enum value
                // must be added to this case list or it gets no layout flag.
                case SchalttypClass.en_UsedSchalttyp.spontan_1:
                case SchalttypClass.en_UsedSchalttyp.spontan_2:
                case SchalttypClass.en_UsedSchalttyp.spontan_3:
                case SchalttypClass.en_UsedSchalttyp.spontan_4:
                case SchalttypClass.en_UsedSchalttyp.spontan_5:
                case SchalttypClass.en_UsedSchalttyp.spontan_6:
                case SchalttypClass.en_UsedSchalttyp.spontan_7:
                case SchalttypClass.en_UsedSchalttyp.spontan_8:
                case SchalttypClass.en_UsedSchalttyp.spontan_8_neu:
                case SchalttypClass.en_UsedSchalttyp.spontan_10:

                    switch (SWT.Schaltfunktion)
                    {
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Impuls:
                            View._SPImpulsView = true;
                            break;
                        // The activation layout follows the same year-extension setting that
                        // decides whether dates include the year.
                        case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Aktivierung:
                            if (SWT.YearExtensionForSWT)
                                View._AktivierungView_Year = true;
                            else
                                View._AktivierungView = true;
                            break;
                        default:
                            View._SPDefaultView = true;
                            break;
                    }
                    break;
                // An unlisted type sets no layout flag, but the color switch below still runs.
                default:
                    break;
            }
            // Colors are resource key names as strings. "On"-like functions get the active color
            // and "off"-like functions get the inactive color. Sunrise, sunset, invalid and other
            // unlisted functions leave both color fields unchanged.
            switch (SWT.Schaltfunktion)
            {
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Einschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Impuls:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Einschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Einschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Aktivierung:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_1:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_2:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_3:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_4:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Auf:
                    View._SWTColor = "OEM_HM_SWT_ActiveColor";
                    View._SWTBackgrounColor = "Transparent";
                    break;
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Ausschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Astro_Ausschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Nacht_Ausschaltzeit:
                case SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Position_Zu:
                    View._SWTColor = "OEM_HM_SWT_InActiveColor";
                    View._SWTBackgrounColor = "Transparent";
                    break;
            }
            return View;
        }
        #endregion





    }
}
