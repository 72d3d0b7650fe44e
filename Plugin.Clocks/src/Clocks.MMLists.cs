/*
 * Builds the catalogue of MM clock models by appending ClockSettings objects to MM_SC_List in a
 * fixed order, fifteen per call to Generate_MM_Lists. Five inline entries use Bluetooth LE and six
 * use NFC; four more come from the GenerateSC8840 and GenerateSC98pro4 factories. The inline BLE
 * entries all carry OEM_ID MM with OEM_ClockType MM7595_BT and differ by OEM_ClockID, while the
 * NFC entries carry an NFC_Password value instead. ChannelFunctionGenerator builds the
 * channel-function lists first, because the factories take them as arguments. Every inline entry
 * offers the same four summer-time rules, three position methods and fifteen languages.
 */
using System.Collections.Generic;
using Plugin.Clocks;
using Plugin.BLE_ProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        /// <summary>
        /// Adds one ClockSettings per model to MM_SC_List. Nothing here reads or clears the list,
        /// so each call appends all fifteen entries again. The list ends up in the order written
        /// below: two inline week-program BLE models, the two SC8840-built models, three inline
        /// astro BLE models, the two SC98pro4-built models, then six NFC models. Inline entries
        /// differ mainly in Channels (1 or 2), MaxSWTs, ClockFunctionType and the allowed
        /// Schaltfunktionen and Schalttypen. Each is identified by OEM_ClockID for BLE or
        /// NFC_Password for NFC, and in the entries shown every such value is distinct.
        /// </summary>
        private static void Generate_MM_Lists()
        {
            // clock MM7595 BT
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7595 BT",
                Channels = 1,
                MaxSWTs = 100,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska },
                    IsRandomAvailable = true,
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUFALL },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.ZUSATZ}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.MM,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.MM7595_BT,
                    OEM_ClockID = 0
                }
            });

            // clock MM7596 BT
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7596 BT",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska },
                    IsRandomAvailable = true,
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUFALL },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.ZUSATZ}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.MM,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.MM7595_BT,
                    OEM_ClockID = 1
                }
            });


            // create SC1810 channel functions
            List<Plugin.Clocks.ClockChannelFunctions> chan810_2 = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions((int)2);
            // Each channel-function list is built for one channel count: 2 in the line above and 1
            // here. Each list must go to the factory call whose channel argument matches it, so
            // chan810_1 pairs with count 1 for MM7581 and chan810_2 with count 2 for MM7582. Both
            // lists are created before either factory call because the factory takes the list as
            // an argument. Swapping them would give a single-channel model a two-channel function
            // list.
            List<Plugin.Clocks.ClockChannelFunctions> chan810_1 = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions((int)1);
            // clock MM7581 BT
            ClockSettings SC1810p1_MM7581 = GenerateSC8840(
                "MM7581 BT",
                1,
                chan810_1,
                BLEProductDefines.en_oem_id.MM,
                7);

            // GenerateSC8840 returns a complete ClockSettings from the name, the channel count 1,
            // chan810_1, OEM id MM and the number 7. The result is appended unchanged, directly
            // after the two inline week models. For comparison, the inline BLE entries set
            // OEM_ClockID to 0, 1, 2, 3 and 6, and the trailing numbers passed to the two
            // factories are 7, 8, 11 and 12.
            MM_SC_List.Add(SC1810p1_MM7581);



            // clock MM7582 BT
            ClockSettings SC1810p1_MM7582 = GenerateSC8840(
                "MM7582 BT",
                2,
                chan810_2,
                BLEProductDefines.en_oem_id.MM,
                8);

            // Same factory with channel count 2, chan810_2 and the number 8. The astro BLE entries
            // follow and differ from the two week models at the top. They use ClockFunctionType
            // ASTRO, the functions ASTRO_EIN_AUS, NACHT_EIN_AUS, EXTRA_EIN_AUS and EIN_AUS, and
            // the types STANDARD, ASTRO, PERMANENT and EXTRA. They also leave IsRandomAvailable
            // unset, whereas the week models set it true and list ZUFALL.
            MM_SC_List.Add(SC1810p1_MM7582);



            // clock MM7595 Astro BT
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7595 Astro BT",
                Channels = 1,
                MaxSWTs = 100,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.ASTRO,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.EXTRA}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.MM,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.MM7595_BT,
                    OEM_ClockID = 2
                }
            });


            // clock MM7596 Astro BT
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7596 Astro BT",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska },
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.ASTRO,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.EXTRA}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.MM,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.MM7595_BT,
                    OEM_ClockID = 3
                }
            });

            // clock MM7592 Astro BT
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7592 Astro BT",
                Channels = 1,
                MaxSWTs = 100,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.ASTRO,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.EXTRA}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.MM,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.MM7595_BT,
                    OEM_ClockID = 6
                }
            });



            // create SC1809 channel functions
            List<Plugin.Clocks.ClockChannelFunctions> chan809_2 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(
                (int)2);

            // Same pattern as the SC1810 pair, but through GenerateSC98ClockChannelFunctions: the
            // two-channel list is built first, then the one-channel list. Each list goes to
            // GenerateSC98pro4 with the matching channel count, so chan809_1 pairs with 1 for
            // MM7586 and chan809_2 with 2 for MM7587. Keep each generator paired with its factory
            // as written: SC88 lists go to GenerateSC8840 and SC98 lists to GenerateSC98pro4.
            List<Plugin.Clocks.ClockChannelFunctions> chan809_1 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(
                (int)1);

            // clock MM7586 BT
            ClockSettings SC1809p4_7586 = GenerateSC98pro4(
                "MM7586 BT",
                1,
                chan809_1,
                BLEProductDefines.en_oem_id.MM,
                11);

            // GenerateSC98pro4 builds the MM7586 entry from channel count 1, chan809_1, OEM id MM
            // and the number 11. It is appended after the three astro BLE entries, whose
            // OEM_ClockID values are 2, 3 and 6.
            MM_SC_List.Add(SC1809p4_7586);



            // clock MM7587 BT
            ClockSettings SC1809p4_7587 = GenerateSC98pro4(
                "MM7587 BT",
                2,
                chan809_2,
                BLEProductDefines.en_oem_id.MM,
                12);

            // Last factory-built entry, made from channel count 2, chan809_2 and the number 12.
            // Every entry after it is an inline NFC model whose TransferTechnology sets Technology
            // NFC and its own NFC_Password value instead of the OEM fields. These models allow 56
            // MaxSWTs rather than 100. MM7594 Astro NFC is the exception: it sets is1813Easy,
            // allows 4 MaxSWTs, the ASTRO type alone and only NACHT_EIN_AUS and ASTRO_EIN_AUS. The
            // three NFC week models offer only EIN_AUS, IMPULS and ZUSATZ_IMPULS.
            MM_SC_List.Add(SC1809p4_7587);



            // clock MM7597 NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7597 NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.ZUSATZ}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
                }
            });



            // clock MM7596 NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7596 NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.ZUSATZ}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
                }
            });



            // clock MM7592 NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7592 NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                         ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.ZUSATZ}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC173110_password
                }
            });


            // clock MM7594 Astro NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7594 Astro NFC",
                is1813Easy = true,
                Channels = 1,
                MaxSWTs = 4,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.ASTRO}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
                }
            });

            // clock MM7595 Astro NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7595 Astro NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.ASTRO,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.EXTRA}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
                }
            });



            // clock MM7596 Astro NFC
            MM_SC_List.Add(new ClockSettings()
            {
                ClockName = "MM7596 Astro NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch, ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands, ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska }
                },
                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                         ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>() {
                         ClockFunctions.en_Available_Schalttypen.STANDARD,
                         ClockFunctions.en_Available_Schalttypen.ASTRO,
                         ClockFunctions.en_Available_Schalttypen.PERMANENT,
                         ClockFunctions.en_Available_Schalttypen.EXTRA}
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1824_password
                }
            });



        }
    }
}
