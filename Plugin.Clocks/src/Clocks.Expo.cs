/*
 * Builds two static catalogues of clock device descriptions by appending ClockSettings objects to
 * VALDERIX_SC_List and BEG_SC_List, which are fields of the static partial class Clocks. Each
 * entry combines a ClockOptions, a ClockFunctions and a TransferTechnology object, all created in
 * place by object initializers. The two methods return nothing, so their only result is what they
 * add to the lists. Neither method reads either list or calls the other, so they can run in either
 * order. Across both methods every entry uses NFC, and the NFC_Password value is what links a
 * device to its settings.
 */
using System;
using System.Collections.Generic;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {

        // Range of Common VALDERIX Clockdevices
        static void Generate_VALDERIX_Lists()
        {
            // Adds the five VALDERIX entries to VALDERIX_SC_List. Add appends, so the list order
            // is the order written here: the two WEEK clocks first, then the three ASTRO clocks.
            // The list must already hold an instance when this runs. A second call adds
            // duplicates, because nothing clears the list or checks ClockName. Each entry builds
            // its own List instances for summer times, position methods, languages, functions and
            // types. Changing one entry's list at runtime therefore leaves the other entries
            // unchanged. Every entry in both methods offers the same four summer-time rules, the
            // same three position methods and the same fifteen menu languages. Only ClockName,
            // Channels, MaxSWTs, is1813Easy, the function type, the function and type lists and
            // the NFC password vary.
            VALDERIX_SC_List.Add(new ClockSettings
            {
                ClockName ="ETDW21nfc",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // SC1810 SC1810_password
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.IMPULS ,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.ZUSATZ
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
                }
            });

            // ETDW22nfc differs from ETDW21nfc only in ClockName, Channels = 2 and
            // SC1820_password. MaxSWTs stays at 56 for both the one-channel and the two-channel
            // clock, so this field does not grow with Channels. Code that needs a per-channel
            // limit cannot get it by multiplying MaxSWTs by Channels. The inline comment pairs a
            // model code with its password name. The BEG entry TS-DW-3-NFC uses the same password.
            // A change to channels, limit or lists here should be mirrored in that entry so the
            // pair stays identical apart from its name.
            VALDERIX_SC_List.Add(new ClockSettings
            {
                ClockName = "ETDW22nfc",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // SC1820 SC1820_password
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.IMPULS ,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.ZUSATZ
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
                }
            });

            // ETDA21ESTBnfc is the only entry in either method that sets is1813Easy. Every other
            // entry leaves that field at its default value. It is also the only entry with MaxSWTs
            // = 4 instead of 56. Its lists are narrower than those of the other ASTRO clocks: two
            // functions (NACHT_EIN_AUS, ASTRO_EIN_AUS) and the single type ASTRO. It has no
            // STANDARD, PERMANENT or EIN_AUS. SC1813_password appears nowhere in
            // Generate_BEG_List, so this device has no BEG counterpart. A lookup in BEG_SC_List by
            // this password finds nothing.
            VALDERIX_SC_List.Add(new ClockSettings
            {
                ClockName = "ETDA21ESTBnfc",
                is1813Easy = true,
                Channels = 1,
                MaxSWTs = 4,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // SC1813
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.ASTRO
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
                }
            });

            // ETDA21nfc is an ASTRO clock with the full ASTRO set: four functions and four types.
            // These include EIN_AUS, STANDARD and PERMANENT, which it shares with the WEEK clocks.
            // The ASTRO entries use EXTRA and EXTRA_EIN_AUS, while the WEEK entries use the
            // separate enum values ZUSATZ and ZUSATZ_IMPULS, so the two sets are not
            // interchangeable. The function list starts with ASTRO_EIN_AUS here but with
            // NACHT_EIN_AUS in ETDA21ESTBnfc. List order is kept as written, so anything that uses
            // the first element or the displayed order treats the two devices differently. It
            // pairs with TS-ASTRO-2-NFC through SC1814_password.
            VALDERIX_SC_List.Add(new ClockSettings
            {
                ClockName = "ETDA21nfc",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // SC1814
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD,
                            ClockFunctions.en_Available_Schalttypen.ASTRO ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
                }
            });

            // ETDA22nfc repeats ETDA21nfc apart from ClockName, Channels = 2 and SC1824_password.
            // The function and type lists are identical and in the same order. It is the last Add
            // in this method. After one call VALDERIX_SC_List holds five entries, and this one
            // sits at index 4, provided the list was empty before. It pairs with the BEG entry
            // TS-ASTRO-3-NFC, which shares SC1824_password, the channel count, the limit of 56 and
            // both lists.
            VALDERIX_SC_List.Add(new ClockSettings
            {
                ClockName = "ETDA22nfc",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // SC1824
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD,
                            ClockFunctions.en_Available_Schalttypen.ASTRO ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1824_password
                }
            });
        }

        //Range of common BEG Clockdevices
        static void Generate_BEG_List()
        {
            // Adds the four BEG entries to BEG_SC_List in the order written. The list must already
            // hold an instance when this runs, since Add on a null field throws
            // NullReferenceException. Nothing here clears the list or checks for an existing
            // ClockName, so a second call appends a second copy of all four entries. Every BEG
            // entry uses the NFC password of a VALDERIX entry and has the same channel count,
            // program limit, function type and option lists as that entry. In these pairs the two
            // brands differ only in ClockName. This entry pairs with ETDW21nfc: both use
            // SC1810_password, Channels = 1, MaxSWTs = 56 and the WEEK functions. Edit the two
            // entries of a pair together unless they are meant to diverge, because the shared
            // password ties them to the same device settings.
            BEG_SC_List.Add(new ClockSettings
            {
                ClockName = "TS-DW-2-NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // TS-DW-2-NFC
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.IMPULS ,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.ZUSATZ
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
                }
            });

            // This entry pairs with ETDW22nfc: SC1820_password, Channels = 2, MaxSWTs = 56 and the
            // same WEEK functions and types. The digit in the BEG name is not the channel count.
            // TS-DW-3-NFC has 2 channels and TS-DW-2-NFC has 1, while the VALDERIX names end in 21
            // and 22 for 1 and 2 channels. Code that takes the channel count from ClockName
            // instead of Channels would be off by one for every BEG device.
            BEG_SC_List.Add(new ClockSettings
            {
                ClockName = "TS-DW-3-NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // TS-DW-3-NFC
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.IMPULS ,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.ZUSATZ
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
                }
            });

            // TS-ASTRO-2-NFC pairs with ETDA21nfc through SC1814_password. It has Channels = 1,
            // MaxSWTs = 56 and the same four functions and four types in the same order. It does
            // not pair with the other one-channel VALDERIX ASTRO clock, ETDA21ESTBnfc. That clock
            // has MaxSWTs = 4, sets is1813Easy and uses SC1813_password, none of which appear
            // here. Copying settings between these two entries by matching the channel count alone
            // would give this device the wrong limit and lists.
            BEG_SC_List.Add(new ClockSettings
            {
                ClockName = "TS-ASTRO-2-NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // TS-ASTRO-2-NFC
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.ASTRO ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                },
                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,

                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
                }
            });

            // TS-ASTRO-3-NFC pairs with ETDA22nfc through SC1824_password and has Channels = 2
            // with the full ASTRO lists. It is the last Add here. After one call BEG_SC_List holds
            // four entries, and this one sits at index 3, provided the list was empty before.
            // After both methods have run once, nine entries exist. SC1810, SC1820, SC1814 and
            // SC1824 each appear twice, once per brand, and SC1813 appears once. A search by
            // NFC_Password across both lists can therefore return two matches, so ClockName or the
            // chosen brand list is needed to pick one entry.
            BEG_SC_List.Add(new ClockSettings
            {
                ClockName = "TS-ASTRO-3-NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                        {
                            SummerTimes.en_SummerTimes.None,
                            SummerTimes.en_SummerTimes.Europe,
                            SummerTimes.en_SummerTimes.USA ,
                            SummerTimes.en_SummerTimes.Australia
                        },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS ,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell
                        },
                    clockLanguages = new List<ClockLanguages.en_Languages>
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
                        }
                },
                clockFunctions = new ClockFunctions()
                {
                    // TS-ASTRO-3-NFC
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>(){
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                        },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>(){
                            ClockFunctions.en_Available_Schalttypen.STANDARD ,
                            ClockFunctions.en_Available_Schalttypen.ASTRO ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT ,
                            ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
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
