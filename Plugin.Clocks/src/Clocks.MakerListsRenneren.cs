/*
 * Keeps per-maker catalogues of clock models as static lists on the partial Clocks class, and
 * fills the Renneren catalogue with two models. Generate_Renneren_List builds each model with a
 * ClockSettings object initializer. That initializer replaces the default ClockOptions,
 * ClockFunctions and TransferTechnology instances with fully populated ones. The lists are static
 * and mutable, so every reader in the process shares the same list objects and sees any later
 * additions.
 */
using System.Collections.Generic;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Plugin.Clocks
{
  public static partial class Clocks
  {
    /// <summary>
    /// Each catalogue starts as an empty list and has a public setter, so callers can add entries
    /// or swap the whole list. Code that cached the old list reference keeps seeing the old
    /// contents after a swap.
    /// </summary>
    public static List<IClockSettings> HM_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> HM_Development_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> MM_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> VALDERIX_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> BEG_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> ZALMEVEX_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> DALTATOR_SC_List { get; set; } = new List<IClockSettings>();
    public static List<IClockSettings> MELDANIX_SC_List { get; set; } = new List<IClockSettings>();
    /// <summary>
    /// Filled only by Generate_Renneren_List; it stays empty until that method runs, and calling it
    /// again adds duplicate entries.
    /// </summary>
    public static List<IClockSettings> RENNEREN_SC_List { get; set; } = new List<IClockSettings>();


    /// <summary>
    /// Private, since no access modifier is given, so only code inside the Clocks class can call
    /// it. Each call builds new ClockSettings objects with their own option lists, so no two
    /// entries share a list, and editing one model's languages cannot change the other's. Nothing
    /// here checks for an existing entry with the same ClockName.
    /// </summary>
    static void Generate_Renneren_List()
    {

      // WSUP has one channel and MaxSWTs of 56. It offers four summer-time rules, a display, three
      // positioning methods and fifteen languages. It uses WEEK programming with three
      // Schaltfunktionen and three Schalttypen, and NFC transfer. is1813Easy is not set, so it
      // stays false. The ClockSettings field initializers run first, so their default nested
      // objects are created and then replaced here. Setting Technology to NFC runs the
      // TransferTechnology setter, which fills NFC_Password_Dict. Without that assignment,
      // GetPasswordFromDictionary would find no key and return the 0 value.
      RENNEREN_SC_List.Add(new ClockSettings()
      {
        ClockName = "WSUP",
        Channels = 1,
        MaxSWTs = 56,
        clockOptions = new ClockOptions()
        {
          summerTimes = new List<SummerTimes.en_SummerTimes>()
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
          DisplayAvailabe = true,

          posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
                    },
          clockLanguages = new List<ClockLanguages.en_Languages>()
                    {
                        ClockLanguages.en_Languages.Cestina,
                        ClockLanguages.en_Languages.Danks,
                        ClockLanguages.en_Languages.Deutsch,
                        ClockLanguages.en_Languages.Englisch,
                        ClockLanguages.en_Languages.Espanol,
                        ClockLanguages.en_Languages.Francais,
                        ClockLanguages.en_Languages.Italiano,
                        ClockLanguages.en_Languages.Magyar,
                        ClockLanguages.en_Languages.Nederlands,
                        ClockLanguages.en_Languages.Norsk,
                        ClockLanguages.en_Languages.Polski,
                        ClockLanguages.en_Languages.Portugues,
                        ClockLanguages.en_Languages.Romana,
                        ClockLanguages.en_Languages.Suomi,
                        ClockLanguages.en_Languages.Svenska
                    },
        },
        clockFunctions = new ClockFunctions()
        {
          ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
          Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                    },
          Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    }
        },
        transferTechnology = new TransferTechnology()
        {
          Technology = TransferTechnology.en_Transfertechnology.NFC,
          NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
        },




      });


      // WSUP-S repeats the WSUP values field for field. Only ClockName and NFC_Password differ,
      // with SC173110_password instead of SC1810_password. A change meant for both models
      // therefore has to be made in both initializers.
      RENNEREN_SC_List.Add(new ClockSettings()
      {
        ClockName = "WSUP-S",
        Channels = 1,
        MaxSWTs = 56,
        clockOptions = new ClockOptions()
        {
          summerTimes = new List<SummerTimes.en_SummerTimes>()
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
          DisplayAvailabe = true,

          posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
                    },
          clockLanguages = new List<ClockLanguages.en_Languages>()
                    {
                        ClockLanguages.en_Languages.Cestina,
                        ClockLanguages.en_Languages.Danks,
                        ClockLanguages.en_Languages.Deutsch,
                        ClockLanguages.en_Languages.Englisch,
                        ClockLanguages.en_Languages.Espanol,
                        ClockLanguages.en_Languages.Francais,
                        ClockLanguages.en_Languages.Italiano,
                        ClockLanguages.en_Languages.Magyar,
                        ClockLanguages.en_Languages.Nederlands,
                        ClockLanguages.en_Languages.Norsk,
                        ClockLanguages.en_Languages.Polski,
                        ClockLanguages.en_Languages.Portugues,
                        ClockLanguages.en_Languages.Romana,
                        ClockLanguages.en_Languages.Suomi,
                        ClockLanguages.en_Languages.Svenska
                    },
        },
        clockFunctions = new ClockFunctions()
        {
          ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
          Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                    },
          Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    }
        },
        transferTechnology = new TransferTechnology()
        {
          Technology = TransferTechnology.en_Transfertechnology.NFC,
          NFC_Password = TransferTechnology.en_NFCPasswords.SC173110_password
        },




      });
    }
  }




}
