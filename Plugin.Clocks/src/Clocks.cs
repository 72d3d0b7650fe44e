/*
 * Builds the static catalogues of clock models held by the Clocks class. It first empties every
 * catalogue list, then runs one generator per family as parallel tasks and blocks until all of
 * them have finished. Generate_ZALMEVEX_List shows what a generator does: it appends fully built
 * ClockSettings objects to one shared static list. Each object carries its channel count, MaxSWTs,
 * options, switching functions and transfer technology. The lists are shared state of the partial
 * class, so a rebuild depends on the clear step running first; without it, a second run would
 * append a second copy of every entry.
 */
using System.Threading.Tasks;

namespace Plugin.Clocks
{
public static partial class Clocks
{
    /// <summary>
    /// Returns only after every generator task has finished, so callers can read the lists as soon
    /// as it returns. The clear runs on the calling thread before the first task is started, so it
    /// cannot wipe entries a generator has already added. The eight generators then run
    /// concurrently. Calling this method twice in sequence leaves ZALMEVEX_SC_List with nine
    /// entries, not eighteen, because each run starts from empty lists.
    /// </summary>
    public static void Generate_Clock_Lists()
    {
        // Holds every started task so that Task.WaitAll can join them. A new generator needs its
        // StartNew call added to this list before the wait. Otherwise the method could return
        // while that generator is still filling its list.
        var tasks = new System.Collections.Generic.List<Task>();
		// Must stay ahead of the StartNew calls. List<T> is not safe for concurrent use, and a
		// Clear racing with a generator's Add could drop entries or leave the list inconsistent.
		ClearLists();
        // Task.Factory.StartNew queues each generator to run on a scheduler thread. The order of
        // these calls therefore does not decide which generator finishes first; only the order of
        // Add calls inside each generator is fixed.
        tasks.Add(Task.Factory.StartNew(() => Generate_HM_Lists()));
        tasks.Add(Task.Factory.StartNew(() => Generate_MM_Lists()));
        tasks.Add(Task.Factory.StartNew(() => Generate_VALDERIX_Lists()));
        tasks.Add(Task.Factory.StartNew(() => Generate_BEG_List()));
        // The ZALMEVEX generator shown below writes only into ZALMEVEX_SC_List. Its nine Add calls
        // run in sequence on this one task, so their order holds inside that list, even though
        // they run at the same time as the other generators' work.
        tasks.Add(Task.Factory.StartNew(() => Generate_ZALMEVEX_List()));
        tasks.Add(Task.Factory.StartNew(() => Gerate_Daltator_List()));
		tasks.Add(Task.Factory.StartNew(() => Generate_Meldanix_List()));
		tasks.Add(Task.Factory.StartNew(() => Generate_Renneren_List()));

		// Blocks until all eight tasks have completed. If any generator throws, Task.WaitAll still
		// waits for the rest and then throws an AggregateException holding every failure. The
		// lists filled by the generators that succeeded keep their new contents, and a failed list
		// keeps whatever was added before the throw.
		Task.WaitAll(tasks.ToArray());
    }
	/// <summary>
	/// Empties the eight ..._SC_List catalogues plus HM_Development_List. It takes no lock, so it
	/// relies on no generator adding at the same moment; Generate_Clock_Lists meets this by calling
	/// it before any task starts.
	/// </summary>
	private static void ClearLists()
	{
		// List.Clear empties each list in place and keeps the same instance. Any other reference
		// to these lists therefore sees the emptied list, not an old copy.
		HM_SC_List.Clear();
		MM_SC_List.Clear();
		VALDERIX_SC_List.Clear();
		BEG_SC_List.Clear();
		ZALMEVEX_SC_List.Clear();
		DALTATOR_SC_List.Clear();
		MELDANIX_SC_List.Clear();
		RENNEREN_SC_List.Clear();
		// HM_Development_List is emptied along with the catalogues, although no generator started
		// in Generate_Clock_Lists is named after it. Whatever fills it must do so after this call
		// for its entries to survive a rebuild.
		HM_Development_List.Clear();
	}
	/// <summary>
	/// Fills the ZALMEVEX catalogue with ten models. There are four Bluetooth LE models (two
	/// weekly, two astro, with one or two channels each) and six NFC models (two weekly and four
	/// astro). The order of the Add calls decides the order of the list.
	/// </summary>
	private static void Generate_ZALMEVEX_List()
    {
        // Index 0. Every entry below is built from fresh List and option objects, so editing one
        // model's languages or functions never changes another's, even where the contents match.
        // This one-channel WEEK model uses Bluetooth LE and allows 100 MaxSWTs. It offers four
        // summer-time choices, three position methods and fifteen languages. It is one of only two
        // entries, with IH TER BT2, that set IsRandomAvailable and list ZUFALL among six
        // Schaltfunktionen. Its OEM_ClockID is 0; the four Bluetooth entries number 0 to 3 in list
        // order.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH TER BT0",
            Channels = 1,
            MaxSWTs = 100,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                IsRandomAvailable = true

            },
            clockFunctions = new ClockFunctions()
            {
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.ZUSATZ
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                OEM_ID = Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id.VALTAREX,
                OEM_ClockType = Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.EIWLICH_UHR,
                OEM_ClockID = 0
            }
        });
        // Index 1. It is identical to IH TER BT0 except for its two channels and OEM_ClockID 1.
        // OEM_ID stays VALTAREX and OEM_ClockType stays EIWLICH_UHR across all four Bluetooth
        // entries. That leaves OEM_ClockID as the only transferTechnology field that tells these
        // models apart.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH TER BT2",
            Channels = 2,
            MaxSWTs = 100,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                IsRandomAvailable = true

            },
            clockFunctions = new ClockFunctions()
            {
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.ZUSATZ
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                OEM_ID = Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id.VALTAREX,
                OEM_ClockType = Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.EIWLICH_UHR,
                OEM_ClockID = 1
            }
        });
        // Index 2, the first ASTRO entry. Unlike the weekly Bluetooth models, it leaves
        // IsRandomAvailable at the ClockOptions default and drops ZUFALL. It offers the four
        // Schaltfunktionen ASTRO_EIN_AUS, NACHT_EIN_AUS, EXTRA_EIN_AUS and EIN_AUS. Its
        // Schalttypen add ASTRO and EXTRA and keep STANDARD and PERMANENT, but drop ZUSATZ. It has
        // one channel, 100 MaxSWTs and OEM_ClockID 2.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH AST BT1",
            Channels = 1,
            MaxSWTs = 100,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                OEM_ID = Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id.VALTAREX,
                OEM_ClockType = Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.EIWLICH_UHR,
                OEM_ClockID = 2
            }

        });
        // Index 3, the two-channel twin of IH AST BT1, with OEM_ClockID 3. It is the last
        // Bluetooth LE entry and closes the ID run 0 to 3. If a new Bluetooth model reused one of
        // these IDs with the same OEM_ID and OEM_ClockType, two entries would carry identical
        // transferTechnology values.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH AST BT2",
            Channels = 2,
            MaxSWTs = 100,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                OEM_ID = Plugin.BLE_ProductDefines.BLEProductDefines.en_oem_id.VALTAREX,
                OEM_ClockType = Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.EIWLICH_UHR,
                OEM_ClockID = 3
            }
        });

        // Index 4, the first NFC entry. NFC entries set NFC_Password instead of the OEM fields,
        // which keep their TransferTechnology defaults. The weekly NFC models allow 56 MaxSWTs
        // instead of 100. They offer only three Schaltfunktionen (EIN_AUS, IMPULS, ZUSATZ_IMPULS),
        // with no ZUFALL and no ZYKLUS1 variants, and they set no IsRandomAvailable. They keep the
        // same three Schalttypen as the weekly Bluetooth models. This one has one channel and
        // SC1810_password.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH TER MC0",
            Channels = 1,
            MaxSWTs = 56,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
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
            }
        });
        // Index 5, the two-channel counterpart of IH TER MC0. It differs only in Channels and in
        // its NFC_Password, SC1820_password. Each of the five NFC entries in this list carries a
        // different en_NFCPasswords value, so the password alone distinguishes their
        // transferTechnology.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH TER MC2",
            Channels = 2,
            MaxSWTs = 56,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.ZUSATZ
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.NFC,
                NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
            }
        });
        // Index 6, the most restricted model in the list. It is the only entry that sets
        // is1813Easy, the only one limited to 4 MaxSWTs, and the only one offering just None and
        // Europe as summer times. IsLanguageAvailable is false, yet clockLanguages still holds
        // Englisch, so code reading the list without checking the flag finds one language rather
        // than none. Schaltfunktionen lists NACHT_EIN_AUS before ASTRO_EIN_AUS, the reverse of the
        // other astro entries, and ASTRO is its only Schalttyp.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH AST MC0",
            is1813Easy = true,
            Channels = 1,
            MaxSWTs = 4,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                IsLanguageAvailable = false,
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
                {
                    ClockLanguages.en_Languages.Englisch
                }
            },
            clockFunctions = new ClockFunctions()
            {
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.ASTRO
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.NFC,
                NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
            }
        });
        // Index 7, a one-channel astro NFC model. Its options and functions match IH AST BT1
        // exactly. It differs in allowing 56 MaxSWTs instead of 100 and in using NFC with
        // SC1814_password instead of Bluetooth LE with an OEM ID.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH AST MC1",
            Channels = 1,
            MaxSWTs = 56,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA
                }
            },
            transferTechnology = new TransferTechnology()
            {
                Technology = TransferTechnology.en_Transfertechnology.NFC,
                NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
            }
        });
        // Index 8 and the last entry, bringing the list to nine: four Bluetooth LE models and five
        // NFC models, three of the NFC ones being ASTRO. It is the two-channel twin of IH AST MC1,
        // differing only in Channels and in SC1824_password. A model added after this call lands
        // at the end of ZALMEVEX_SC_List, because list order follows the order of the Add calls.
        ZALMEVEX_SC_List.Add(new ClockSettings()
        {
            ClockName = "IH AST MC2",
            Channels = 2,
            MaxSWTs = 56,
            clockOptions = new ClockOptions()
            {
                summerTimes = new System.Collections.Generic.List<SummerTimes.en_SummerTimes>()
                {
                    SummerTimes.en_SummerTimes.None,
                    SummerTimes.en_SummerTimes.Europe,
                    SummerTimes.en_SummerTimes.USA,
                    SummerTimes.en_SummerTimes.Australia
                },
                DisplayAvailabe = true,
                posMethods = new System.Collections.Generic.List<ClockPosMethods.en_PosMethods>()
                {
                    ClockPosMethods.en_PosMethods.CountryAndZip,
                    ClockPosMethods.en_PosMethods.Coordinates_GPS,
                    ClockPosMethods.en_PosMethods.Coordinates_Manuell
                },
                clockLanguages = new System.Collections.Generic.List<ClockLanguages.en_Languages>()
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
                ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                Schaltfunktionen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schaltfunktionen>()
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                },
                Schalttypen = new System.Collections.Generic.List<ClockFunctions.en_Available_Schalttypen>()
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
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
