/*
 * Saves a user's time-switch project as an SQLite file and rebuilds the project from such a file.
 * SaveData and Save_TwilightSwitch resolve the file path, create every table they use and empty
 * it, then write one Settings row and one row per switching time. They also write RC,
 * external-input, channel-function, climate or twilight rows, depending on what the clock
 * supports. LoadProject reverses this: it reads the Settings row first to build a fresh
 * UserProject for that clock, then reads each optional table under the same capability checks and
 * turns the rows back into project objects. The other methods list, filter, import and delete
 * project files, read and write config text files, and pack per-switching-time bits into one
 * integer column through SpecialFlag.
 */
using Plugin.OS_Version;
using Save_n_carry.Extension.Device_972413;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.NFC;
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.FileSystem;
using Plugin.FileSystem.Abstractions;
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;

namespace Save_n_carry.Models.Project
{


    /// <summary>
    /// All members are static, and each method opens and disposes its own SQLiteConnection, so no
    /// connection or data is kept between calls.
    /// </summary>
    public static class SaveNLoad
    {
        /// <summary>
        /// Bit 0 of obdarexSchaltzeiten.SpecialFlags. It must match what CreateSpecialFlag writes, or
        /// loaded switching times lose their year-extension state.
        /// </summary>
        private const int YearExtensionBit = 1;//0x00000001;
        /// <summary>
        /// Bits 1 and 2 of SpecialFlags hold the switching-time link. GetSWTLink masks with 6 and
        /// shifts right by one, so only link values 0 to 3 come back unchanged after a save and
        /// load.
        /// </summary>
        private const int SWTLinkMask = 6;

        /// <summary>
        /// Projekt enthält nur für die Funkion des Dämmerungsschalters benötigte ressourcen
        /// </summary>
        /// <param name="project"></param>
        public static void Save_TwilightSwitch(UserProject project)
        {
            // When the file system plugin is unsupported, nothing is written and the caller is not
            // told.
            if (CrossFileSystem.IsSupported)
            {
                string path = string.Empty;
                // On Android the plugin supplies the current project file path. Elsewhere the path
                // is built from the project name, so the name affects the file location only off
                // Android.
                if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                    path = CrossFileSystem.Current.GetGetCurrentProjectDataFile().Path;
                else
                {
                    path = Models.Helper.StaticPaths.InternalProject_Path;

                    // Only doubled slashes are removed from the name, so "a//b" becomes "ab" while
                    // a single slash stays in the path.
                    path = path + "/" + project.ProjectName.Replace("//", "") + Defines.cldxEndung;
                }
                try
                {
                    // The second argument makes sqlite-net store DateTime values as ticks. The
                    // loaders rely on this when they read the same columns back as DateTime.
                    using (var dataBase = new SQLiteConnection(path, true))
                    {
                        // CreateTable makes sure each table exists in a new file, and the
                        // DeleteAll block that follows empties each one so the file holds only
                        // this save. The RC, external-input, channel-function and climate tables
                        // are cleared here but not refilled by this method.
                        dataBase.CreateTable<obdarexSettings>();
                        dataBase.CreateTable<obdarexSchaltzeiten>();
                        dataBase.CreateTable<obdarexRCSettings>();
                        dataBase.CreateTable<obdarexExtInputSettings>();
                        dataBase.CreateTable<obdarexChannelFunctionSettings>();
                        dataBase.CreateTable<obdarexClimateSettings>();
                        dataBase.CreateTable<obdarexTwilightSettings>();

                        dataBase.DeleteAll<obdarexSettings>();
                        dataBase.DeleteAll<obdarexSchaltzeiten>();
                        dataBase.DeleteAll<obdarexRCSettings>();
                        dataBase.DeleteAll<obdarexExtInputSettings>();
                        dataBase.DeleteAll<obdarexChannelFunctionSettings>();
                        dataBase.DeleteAll<obdarexClimateSettings>();
                        dataBase.DeleteAll<obdarexTwilightSettings>();


                        // The Settings row has to be written, because LoadProject returns null for
                        // a file without one.
                        CreateFirstDataBaseEntry(dataBase, project);
                        SpeichernDerSchaltzeiten(dataBase, project);

                        //Projektdaten
                        obdarexTwilightSettings twilight = new obdarexTwilightSettings();
                        // Only these four twilight values are stored. LoadProject reads them back
                        // only when the clock's function type is ZS_Twilight.
                        twilight.Thershold = project.Twillightsettings.SwitchOnThershold.SwitchOnValue;
                        twilight.Hysteresis = project.Twillightsettings.Hysteresis.Value;
                        twilight.OnSwitchDelay = project.Twillightsettings.SwitchOnDelay.Value;
                        twilight.OffSwitchDelay = project.Twillightsettings.SwitchOffDelay.Value;
                        dataBase.Insert(twilight);

                    }
                }
                catch (Exception)
                {

                }

            }
        }






        /// <summary>
        /// Speichert die gegebenen Parameter in der Shared/Im Gerät Speicher, erstellt jeweils eine Datenbank
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public async static Task<bool> SaveData(UserProject project)
        {
            // Returns false only when the file system plugin is unsupported. The method contains
            // no await, so it runs to completion synchronously before its Task finishes.
            if (CrossFileSystem.IsSupported)
            {
                string path = string.Empty;

                // The path is chosen exactly as in Save_TwilightSwitch, so both methods write to
                // the same file for the same project.
                if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                    path = CrossFileSystem.Current.GetGetCurrentProjectDataFile().Path;
                else
                {
                    path = Models.Helper.StaticPaths.InternalProject_Path;
                    path = path + "/" + project.ProjectName.Replace("//", "") + Defines.cldxEndung;
                }
                // Any exception while writing is swallowed and the method still returns true, so
                // true only means that a write was attempted.
                try
                {
                    using (var dataBase = new SQLiteConnection(path, true))
                    {
                        // The twilight table is neither created nor cleared here, so a twilight
                        // row left by an earlier Save_TwilightSwitch on the same file stays in
                        // place.
                        dataBase.CreateTable<obdarexSettings>();
                        dataBase.CreateTable<obdarexSchaltzeiten>();
                        dataBase.CreateTable<obdarexRCSettings>();
                        dataBase.CreateTable<obdarexExtInputSettings>();
                        dataBase.CreateTable<obdarexChannelFunctionSettings>();
                        dataBase.CreateTable<obdarexClimateSettings>();


                        dataBase.DeleteAll<obdarexSettings>();
                        dataBase.DeleteAll<obdarexSchaltzeiten>();
                        dataBase.DeleteAll<obdarexRCSettings>();
                        dataBase.DeleteAll<obdarexExtInputSettings>();
                        dataBase.DeleteAll<obdarexChannelFunctionSettings>();
                        dataBase.DeleteAll<obdarexClimateSettings>();

                        // Settings come first, then the switching times. Each optional table
                        // follows only when the project's clock has that feature, which matches
                        // the checks LoadProject applies when reading.
                        CreateFirstDataBaseEntry(dataBase, project);
                        SpeichernDerSchaltzeiten(dataBase, project);

                        if (project.ClockSettings.clockFunctions.IsRCClock)
                            SpeichernDerRCSettings(dataBase, project);

                        if (project.ClockSettings.clockOptions.IsExternalInputAvailable)
                            SpeichernDerExtInputSettings(dataBase, project);

                        if(ChannelFunctionSwitcherClass.CheckIfChannelFunctionAvailable(project))
                            SpeichernDerChannelFunctionData(dataBase, project);

                        // Climate values are saved only for an EAx6 hybrid device
                        // (EA46_T_oder_EA56_T or EA_Universal) whose device type is EA_46_T or
                        // EA_56_T. LoadProject checks the same pair of types, in the opposite
                        // order.
                        if (ClockTypeCheckerClass.CheckIfEAx6Type(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_Device.EA46_T_oder_EA56_T)
                            || ClockTypeCheckerClass.CheckIfEAx6Type(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_Device.EA_Universal))
                            if (ClockTypeCheckerClass.CheckIfEA46_TType(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.EA_46_T)
                                || ClockTypeCheckerClass.CheckIfEA46_TType(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.EA_56_T))
                                SaveClimateSettings(dataBase, project);


                    }
                }
                catch (Exception)
                {
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Erstellt den grundlegenden Eintrag in der Datenbank bzw erstellt eine DB falls keine besteht
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="project"></param>
        private static void CreateFirstDataBaseEntry(SQLiteConnection dataBase, UserProject project)
        {

            // The three OEM fields start at 0 and are filled only for the OEM_Clock transfer
            // technology, so a non-OEM project stores 0 in all of them.
            obdarexSettings SQLData = new obdarexSettings()
            {
                Schaltuhr = project.ClockName,
                OEMVersion= 0,
                Productfamily= 0,
                ProductID= 0
            };

            if (project.ClockSettings.transferTechnology.Technology == TransferTechnology.en_Transfertechnology.OEM_Clock)
            {
                SQLData.OEMVersion = (int)project.ClockSettings.transferTechnology.OEM_ID;
                SQLData.Productfamily = (int)project.ClockSettings.transferTechnology.OEM_ClockType;
                SQLData.ProductID = project.ClockSettings.transferTechnology.OEM_ClockID;
            }

            // Cycle pulse and pause are stored in whole seconds through TimeInSeconds.
            // ReLoadOptionsSettings passes these second counts back into ZyklusStruct.
            SQLData.ProjectName = project.ProjectName;
            SQLData.Zyklus1_aktiv = project.ClockOptions.Cycle1.Aktiv;
            SQLData.Zyklus1_Puls = project.ClockOptions.Cycle1.Puls.TimeInSeconds;
            SQLData.Zyklus1_Pause = project.ClockOptions.Cycle1.Pause.TimeInSeconds;

            SQLData.Zyklus2_aktiv = project.ClockOptions.Cycle2.Aktiv;
            SQLData.Zyklus2_Puls = project.ClockOptions.Cycle2.Puls.TimeInSeconds;
            SQLData.Zyklus2_Pause = project.ClockOptions.Cycle2.Pause.TimeInSeconds;

            SQLData.Zyklus3_aktiv = project.ClockOptions.Cycle3.Aktiv;
            SQLData.Zyklus3_Puls = project.ClockOptions.Cycle3.Puls.TimeInSeconds;
            SQLData.Zyklus3_Pause = project.ClockOptions.Cycle3.Pause.TimeInSeconds;

            SQLData.Zyklus4_aktiv = project.ClockOptions.Cycle4.Aktiv;
            SQLData.Zyklus4_Puls = project.ClockOptions.Cycle4.Puls.TimeInSeconds;
            SQLData.Zyklus4_Pause = project.ClockOptions.Cycle4.Pause.TimeInSeconds;

            SQLData.Land = project.ClockOptions.Country;
            SQLData.PLZ = project.ClockOptions.ZIPString;
            SQLData.Breite = project.ClockOptions.Latitude;
            SQLData.Laenge = project.ClockOptions.Longitude;
            SQLData.GMT = project.ClockOptions.GMT;
            SQLData.PLZTreffer = project.ClockOptions.ZIPIndex;
            // Enums are stored as their int values, so reordering those enums would change the
            // meaning of files that are already saved.
            SQLData.SommerwinterRegel = (int)project.ClockOptions.SummerTime;
            SQLData.Uhrensprache = (int)project.ClockOptions.Language;
            SQLData.PosMethod = (int)project.ClockOptions.PosMethod;
            SQLData.Random = project.ClockOptions.Random;
            SQLData.DisplaybeleuchtungAvailable = project.ClockOptions.DisplaybeleuchtungAvailable;
            SQLData.DisplaybeleuchtungTime = project.ClockSettings.clockOptions.DisplayBeleuchtungTime;
            SQLData.ClockFunctionType = project.ClockSettings.clockFunctions.ClockFunctionType;
            // Kanaele is the channel count that LoadProject passes to EncodeKanal. It has to be
            // the same count DecodeKanalForSQL received when the switching times were written.
            SQLData.Kanaele = project.ClockSettings.Channels;

            dataBase.Insert(SQLData);
        }


        /// <summary>
        /// Speichert Schaltzeiten in die Datenbank
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="project"></param>
        private static void SpeichernDerSchaltzeiten(SQLiteConnection dataBase, UserProject project)
        {
            // One row object is reused for the whole loop. Every column except ID is overwritten
            // before each Insert, so no value carries over from the previous switching time.
            obdarexSchaltzeiten _obdarexSchaltzeiten = new obdarexSchaltzeiten();

            SWTListClass SWTList = project.UserSWTList;
            // Count() and ElementAt(i) are LINQ calls on SWTListClass. Each switching time becomes
            // one row, in list order.
            for (int i = 0; i < SWTList.Count(); i++)
            {
                // The channel is converted to its SQL form using the clock's channel count, and
                // EncodeKanal reverses this on load.
                _obdarexSchaltzeiten.Kanal = SWTToUIConverter.DecodeKanalForSQL(SWTList.ElementAt(i).Kanal, project.ClockSettings.Channels);
                _obdarexSchaltzeiten.Schaltfunktion = SWTList.ElementAt(i).Schaltfunktion;
                _obdarexSchaltzeiten.Schalttyp = SWTList.ElementAt(i).Schalttyp;
                _obdarexSchaltzeiten.Sonderunktion = SWTList.ElementAt(i).Sonderfunktion;
                _obdarexSchaltzeiten.Schaltzeit = SWTList.ElementAt(i).Schaltzeit;
                _obdarexSchaltzeiten.Startdatum = SWTList.ElementAt(i).StartDatum;
                _obdarexSchaltzeiten.Stopdatum = SWTList.ElementAt(i).StopDatum;
                _obdarexSchaltzeiten.Stopzeit = SWTList.ElementAt(i).StopZeit;
                // Weekdays are also stored in a converted form, which EncodeWochentage undoes in
                // LoadProject.
                _obdarexSchaltzeiten.Wochentage = SWTToUIConverter.DecodeWochentageForSQL(SWTList.ElementAt(i).Wochentage);
                _obdarexSchaltzeiten.Impulszeit = SWTList.ElementAt(i).Impuls;
                // The year-extension flag and the link are packed into one integer; see
                // SpecialFlag for the bit layout.
                _obdarexSchaltzeiten.SpecialFlags = SpecialFlag<int>.CreateSpecialFlag(SWTList.ElementAt(i));
                _obdarexSchaltzeiten.CenturyID = SWTList.ElementAt(i).CenturyID;

                dataBase.Insert(_obdarexSchaltzeiten);
            }
        }
        /// <summary>
        /// Erstellt einen Datenbankeintrag für die RC Einstellungen
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="project"></param>
        private static void SpeichernDerRCSettings(SQLiteConnection dataBase, UserProject project)
        {
            // Writes exactly one row, with ID left at its default of 0.
            obdarexRCSettings _obdarexRCSettings = new obdarexRCSettings()
            {
                AbfahrdauerTime = project.ClockSettings.clockOptions.AbfahrdauerTime,
                RückfahrimpulsTime = project.ClockSettings.clockOptions.RückfahrimpulsTime,
                SperrzeitAbends = project.ClockSettings.clockOptions.SperrzeitAbends,
                SperrzeitMorgens = project.ClockSettings.clockOptions.SperrzeitMorgens,
                OutputMode = project.ClockSettings.clockOptions.RCOutputMode
            };

            dataBase.Insert(_obdarexRCSettings);
        }
        /// <summary>
        /// Erstellt einen Datenbankeintrag für die ExtInput Einstellungen
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="project"></param>
        private static void SpeichernDerExtInputSettings(SQLiteConnection dataBase, UserProject project)
        {
            // Channel 1 is always written. Channels 2, 3 and 4 follow when ExtInputChannelCount is
            // at least 2, at least 3, and exactly 4. For example, a count of 3 writes three rows
            // in channel order, and LoadProject maps rows back to channels purely by that order.
            obdarexExtInputSettings _extInputSettings = new obdarexExtInputSettings()
            {
                InputFunction = (int)project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction,
                InputMode = (int)project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputMode,
                OffWarning = project.ClockSettings.clockOptions.ExtInput_Ch1.StairwayOffWarning,
                TimerTime = project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime,
                IsExtInputActive = project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive,
                ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger,
                SP_ActivationNumber = project.ClockSettings.clockOptions.ExtInput_Ch1.SP_Activation_Number
            };

            dataBase.Insert(_extInputSettings);
            if(project.ClockSettings.clockOptions.ExtInputChannelCount >= 2)
            {
                _extInputSettings = new obdarexExtInputSettings()
                {
                    InputFunction = (int)project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction,
                    InputMode = (int)project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputMode,
                    OffWarning = project.ClockSettings.clockOptions.ExtInput_Ch2.StairwayOffWarning,
                    TimerTime = project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime,
                    IsExtInputActive = project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive,
                    ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch2.ReTrigger,
                    SP_ActivationNumber = project.ClockSettings.clockOptions.ExtInput_Ch2.SP_Activation_Number
                };
                dataBase.Insert(_extInputSettings);
            }
            if (project.ClockSettings.clockOptions.ExtInputChannelCount >= 3)
            {
                _extInputSettings = new obdarexExtInputSettings()
                {
                    InputFunction = (int)project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction,
                    InputMode = (int)project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputMode,
                    OffWarning = project.ClockSettings.clockOptions.ExtInput_Ch3.StairwayOffWarning,
                    TimerTime = project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime,
                    IsExtInputActive = project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive,
                    ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch3.ReTrigger,
                    SP_ActivationNumber = project.ClockSettings.clockOptions.ExtInput_Ch3.SP_Activation_Number
                };
                dataBase.Insert(_extInputSettings);
            }
            // A count above 4 writes only channels 1 to 3, because this check requires exactly 4.
            if (project.ClockSettings.clockOptions.ExtInputChannelCount == 4)
            {
                _extInputSettings = new obdarexExtInputSettings()
                {
                    InputFunction = (int)project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction,
                    InputMode = (int)project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputMode,
                    OffWarning = project.ClockSettings.clockOptions.ExtInput_Ch4.StairwayOffWarning,
                    TimerTime = project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime,
                    IsExtInputActive = project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive,
                    ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch4.ReTrigger,
                    SP_ActivationNumber = project.ClockSettings.clockOptions.ExtInput_Ch4.SP_Activation_Number
                };
                dataBase.Insert(_extInputSettings);
            }

        }
        /// <summary>
        /// Writes one row per channel, with Kanal set to the zero-based channel index.
        /// ChannelFunctions must hold at least Channels entries, or ElementAt throws; SaveData's
        /// catch then swallows the exception, leaving the rows written so far in place.
        /// </summary>
        private static void SpeichernDerChannelFunctionData(SQLiteConnection dataBase, UserProject project)
        {
            for (int i = 0; i < project.ClockSettings.Channels; i++)
            {
                obdarexChannelFunctionSettings _obdarexChannelFunctionSettings = new obdarexChannelFunctionSettings();
                _obdarexChannelFunctionSettings.Kanal = i;
                ClockChannelFunctions channel = project.ClockSettings.clockFunctions.ChannelFunctions.ElementAt(i);
                _obdarexChannelFunctionSettings.currentChannelFunction = channel.CurrentFunction;

                dataBase.Insert(_obdarexChannelFunctionSettings);
            }
        }
        /// <summary>
        /// Writes one row with the five climate values. LoadClimateSettings reads back only the
        /// first row.
        /// </summary>
        private static void SaveClimateSettings(SQLiteConnection dataBase, UserProject project)
        {
            obdarexClimateSettings _obdarexClimateSettings = new obdarexClimateSettings();
            _obdarexClimateSettings.Humidity_Value = project.ClimateProjectSensorValues.Humidity_Value;
            _obdarexClimateSettings.TemperatureComfort_Value = project.ClimateProjectSensorValues.TemperatureComfort_Value;
            _obdarexClimateSettings.TemperatureEco_Value = project.ClimateProjectSensorValues.TemperatureEco_Value;
            _obdarexClimateSettings.TemperatureOffset_Value = project.ClimateProjectSensorValues.TemperatureOffset_Value;
            _obdarexClimateSettings.HumidityOffset_Value = project.ClimateProjectSensorValues.HumidityOffset_Value;

            dataBase.Insert(_obdarexClimateSettings);
        }

        /// <summary>
        /// Lädt die Einstellungen aus der Datenbank im Gerätespeicher
        /// </summary>
        /// <param name="ProjektToRead"></param>
        /// <returns></returns>
        public static List<obdarexSettings> LoadSettingsData(string ProjektToRead)
        {

            // A null path skips the database and yields an empty list, which LoadProject treats as
            // "no project".
            string path = null;

            var dataBaseRead = new List<SaveNLoad.obdarexSettings>();

            path = ProjektToRead;
            if (path != null)
                dataBaseRead = GetDataBaseSync(path, dataBaseRead);


            return dataBaseRead;
        }


        /// <summary>
        /// Lädt sync die DB
        /// </summary>
        /// <param name="path"></param>
        /// <param name="dataBaseRead"></param>
        /// <returns></returns>
        private static List<obdarexSettings> GetDataBaseSync(string path, List<obdarexSettings> dataBaseRead)
        {
            // CreateTable lets a file without a Settings table yield an empty list instead of a
            // query error. Any exception leaves the list that was passed in, which is empty when
            // called from LoadSettingsData.
            using (var dataBase = new SQLiteConnection(path, true))
            {
                try
                {
                    dataBase.CreateTable<SaveNLoad.obdarexSettings>();
                    dataBaseRead = dataBase.Table<SaveNLoad.obdarexSettings>().AsEnumerable().ToList();
                }
                catch (Exception)
                {
                }
            }

            return dataBaseRead;
        }

        /// <summary>
        /// Lädt die DB mit den Schaltzeiten
        /// </summary>
        /// <param name="ProjektToRead"></param>
        /// <returns></returns>
        public static List<obdarexSchaltzeiten> LoadSWTData(string ProjektToRead, UserProject project = null)
        {
            // project may be null. It is used only by the Random check in MicroMaticFix.
            string path = null;
            var dataBaseRead = new List<SaveNLoad.obdarexSchaltzeiten>();

            path = ProjektToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {

                        // Table creation has its own try, so a failure there still lets the read
                        // below run.
                        dataBase.CreateTable<SaveNLoad.obdarexSchaltzeiten>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexSchaltzeiten> table = dataBase.Table<SaveNLoad.obdarexSchaltzeiten>();
                    try
                    {
                        //Die schaltzeiten sollten nach der Technologie kommen und nicht vorher!!!
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexSchaltzeiten()
                        {
                            ID = x.ID,
                            Kanal = x.Kanal,
                            Wochentage = x.Wochentage,
                            Schaltzeit = x.Schaltzeit,
                            Stopzeit = x.Stopzeit,
                            Schalttyp = x.Schalttyp,
                            Schaltfunktion = x.Schaltfunktion,
                            Sonderunktion = x.Sonderunktion,
                            Startdatum = x.Startdatum,
                            Stopdatum = x.Stopdatum,
                            Impulszeit = x.Impulszeit,
                            SpecialFlags = x.SpecialFlags,
                            CenturyID = x.CenturyID
                        }).ToList();

                        // The OEM conversion runs before the Passah date shift. Both change the
                        // row objects in place and return the same list, so if either throws, the
                        // catch keeps the list read so far, including any changes made before the
                        // exception.
                        dataBaseRead = MicroMaticFix(project, dataBaseRead);
                        dataBaseRead = EasterYearFix(project, dataBaseRead);

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return dataBaseRead;
        }
        /// <summary>
        /// Die Zeitschaltuhr kann bis zu 150 Jahre in die Vergangenheit oder in die Zukunft schalten.
        /// Da es für Pessach unterschiedliche Zeiträume gibt(1 Woche/2 Wochen) die sich jedes Jahr ändern, muss das Datum jedes Jahr neu berechnet werden.
        /// Ein Kanal soll immer am dtschen Karfreitag schalten, Feiertage aber werden nicht berücksichtigt
        /// </summary>
        /// <returns></returns>
        private static List<obdarexSchaltzeiten> EasterYearFix(UserProject project,List<obdarexSchaltzeiten> dataBaseRead)
        {

            // The result is the same list object that was passed in. Only rows whose special
            // function is Passah are changed.
            List<obdarexSchaltzeiten> dataBaseread_OUT = dataBaseRead;
            List<obdarexSchaltzeiten> SWTListWithEasterFunction = dataBaseRead.Where(x => x.Sonderunktion == ClockFunctions.en_Available_Sonderfunktionen.Passah).ToList();
            if (SWTListWithEasterFunction != null)
            {
                foreach (obdarexSchaltzeiten item in SWTListWithEasterFunction)
                {
                    // Start and stop dates keep their month and day but take the current year, and
                    // the time of day is dropped. For example, 15 April of any saved year loads as
                    // 15 April of this year at midnight. A 29 February date throws in a non-leap
                    // current year, and LoadSWTData's catch absorbs that exception.
                    item.Startdatum = new DateTime(DateTime.Now.Year, item.Startdatum.Month, item.Startdatum.Day);
                    item.Stopdatum = new DateTime(DateTime.Now.Year, item.Stopdatum.Month, item.Stopdatum.Day);
                }
            }
            return dataBaseread_OUT;
        }

        /// <summary>
        /// Setzt für die OEM App die Schaltfunktionen der Schaltzeiten auf die minmax Funktionen um
        /// </summary>
        /// <param name="project"></param>
        /// <param name="dataBaseRead"></param>
        /// <returns></returns>
        private static List<obdarexSchaltzeiten> MicroMaticFix(UserProject project, List<obdarexSchaltzeiten> dataBaseRead)
        {
            // Rows are changed in place and the same list is returned. Nothing changes unless the
            // running app's OEM is Ixlavik.
            List<obdarexSchaltzeiten> dataBaseread_OUT = dataBaseRead;
            if (OEMModel.OEMApp == BLEProductDefines.en_oem_id.Ixlavik)
            {
                foreach (obdarexSchaltzeiten item in dataBaseRead)
                {
                    // Only Switch-type rows are converted; rows of any other type keep their
                    // function.
                    if (item.Schalttyp == SchalttypClass.en_UsedSchalttyp.Switch)
                    {
                        switch (item.Schaltfunktion)
                        {
                            case SchaltfunktionClass.en_UsedSchaltfunktion.On:
                                item.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.minmaxOn;
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Off:
                                item.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.minmaxOff;
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Pulse:
                                // Pulse and Pause rows are converted only when Schaltzeit is above
                                // 180. For example, 181 becomes minmaxPulse, while 180 stays
                                // Pulse.
                                if (item.Schaltzeit > 180)
                                    item.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.minmaxPulse;//Minimum-Zeitschaltuhr Ein/Aus 180 min
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Pause:
                                if (item.Schaltzeit > 180)
                                    item.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.minmaxPause;//Minimum-Zeitschaltuhr Ein/Aus 180 min
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Random:
                                // With project null the comparison is null == false, which is
                                // false, so Random stays. It becomes Test only when a project is
                                // given and its clock lacks the Random function.
                                if (project?.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Random) == false)
                                    item.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.Test;

                                break;
                        }

                    }
                }
            }

            return dataBaseread_OUT;
        }

        /// <summary>
        /// Kompatibilität der alten .cldx Projekte mit UserProject herstellen
        /// </summary>
        /// <param name="ProjektToRead"></param>
        /// <returns></returns>
        public static List<obdarexSchaltzeiten> LoadSWTsFromCLDxImport(string ProjektToRead)
        {
            string path = null;
            var dataBaseReadImported = new List<SaveNLoad.obdarexImportSchaltzeiten>();
            var dataBaseRead = new List<SaveNLoad.obdarexSchaltzeiten>();

            // Any extension is stripped and then added back, so the name may be passed with or
            // without it. The file is read from the public project folder, not the internal one.
            ProjektToRead = ProjektToRead.Replace(Defines.cldxEndung, "");
            // If the plugin is unsupported, path stays null and an empty list is returned.
            if (CrossFileSystem.IsSupported)
                path = Models.Helper.StaticPaths.PublicProject_Path + "/" + ProjektToRead + Defines.cldxEndung;

            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {
                        // obdarexImportSchaltzeiten maps the same Schaltzeiten table but reads the
                        // dates as text and has no SpecialFlags or CenturyID. Imported rows
                        // therefore get 0 for both: no year extension, link 0.
                        dataBase.CreateTable<obdarexImportSchaltzeiten>();
                        TableQuery<obdarexImportSchaltzeiten> table1 = dataBase.Table<obdarexImportSchaltzeiten>();
                        dataBaseReadImported = table1.AsEnumerable().Select(x => new obdarexImportSchaltzeiten()
                        {
                            ID = x.ID,
                            Kanal = x.Kanal,
                            Wochentage = x.Wochentage,
                            Schaltzeit = x.Schaltzeit,
                            Stopzeit = x.Stopzeit,
                            Schalttyp = x.Schalttyp,
                            Schaltfunktion = x.Schaltfunktion,
                            Sonderunktion = x.Sonderunktion,
                            Startdatum = x.Startdatum,
                            Stopdatum = x.Stopdatum,
                            Impulszeit = x.Impulszeit
                        }).ToList();
                        foreach (obdarexImportSchaltzeiten item in dataBaseReadImported)
                        {
                            try
                            {
                                // DateTime.Parse uses the current culture, so a date text it
                                // cannot read under that culture throws and triggers the fallback
                                // below.
                                DateTime newStartDate = DateTime.Parse(item.Startdatum);
                                DateTime newStoptDate = DateTime.Parse(item.Stopdatum);

                                dataBaseRead.Add(new obdarexSchaltzeiten()
                                {
                                    ID = item.ID,
                                    Impulszeit = item.Impulszeit,
                                    Kanal = item.Kanal,
                                    Schaltfunktion = item.Schaltfunktion,
                                    Schalttyp = item.Schalttyp,
                                    Schaltzeit = item.Schaltzeit,
                                    Sonderunktion = item.Sonderunktion,
                                    Startdatum = newStartDate,
                                    Stopdatum = newStoptDate,
                                    Stopzeit = item.Stopzeit,
                                    Wochentage = item.Wochentage
                                });
                            }
                            catch (Exception)
                            {
                                // If one row's date fails to parse, the whole result is replaced
                                // by a normal load of the same public file, and no further rows
                                // are imported.
                                dataBaseRead = SaveNLoad.LoadSWTData(path, null);
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }


            return dataBaseRead;
        }

        /// <summary>
        /// Lädt die RCSettings aus der SQLite
        /// </summary>
        /// <param name="ProjektToRead"></param>
        /// <param name="BLEorNFC"></param>
        /// <returns></returns>
        public static obdarexRCSettings LoadRCSettingsData(string ProjektToRead, Defines.Technologie.TechnologieList BLEorNFC = Defines.Technologie.TechnologieList.NFC)
        {
            string path = null;
            var dataBaseRead = new List<SaveNLoad.obdarexRCSettings>();

            path = ProjektToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {

                        dataBase.CreateTable<SaveNLoad.obdarexRCSettings>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexRCSettings> table = dataBase.Table<SaveNLoad.obdarexRCSettings>();
                    try
                    {
                        // Every row is copied, but only the first one is returned. SaveData writes
                        // at most one RC row.
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexRCSettings()
                        {
                            ID = x.ID,
                            AbfahrdauerTime = x.AbfahrdauerTime,
                            RückfahrimpulsTime = x.RückfahrimpulsTime,
                            SperrzeitAbends = x.SperrzeitAbends,
                            SperrzeitMorgens = x.SperrzeitMorgens,
                            OutputMode = x.OutputMode
                        }).ToList();
                   
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // An empty RC table, for example for a project saved before the clock was an RC
            // clock, gives null; LoadProject then keeps the clock's defaults.
            return dataBaseRead.FirstOrDefault();
        }


        /// <summary>
        /// Lädt die Einstellungen für ExtInputs
        /// </summary>
        /// <param name="ProjektToRead"></param>
        /// <returns></returns>
        public static List<obdarexExtInputSettings> LoadExtInputSettings(string ProjektToRead)
        {
            string path = null;
            var dataBaseRead = new List<SaveNLoad.obdarexExtInputSettings>();

            path = ProjektToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {
                        dataBase.CreateTable<SaveNLoad.obdarexExtInputSettings>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexExtInputSettings> table = dataBase.Table<SaveNLoad.obdarexExtInputSettings>();
                    try
                    {
                        // ID is not copied. Rows come back in table order, which LoadProject uses
                        // to assign channels 1 to 4.
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexExtInputSettings()
                        {
                            InputFunction = x.InputFunction,
                            InputMode = x.InputMode,
                            OffWarning = x.OffWarning,
                            TimerTime = x.TimerTime,
                            IsExtInputActive = x.IsExtInputActive,
                            ReTrigger = x.ReTrigger,
                            SP_ActivationNumber = x.SP_ActivationNumber
                        }).ToList();
         
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // An empty table yields one default row (function 0, mode 0, timer 1, no off warning),
            // so LoadProject always assigns at least channel 1 when external inputs are available.
            if(dataBaseRead.Count == 0)
                dataBaseRead.Add(new obdarexExtInputSettings() { InputFunction = 0, InputMode = 0, TimerTime = 1, OffWarning = false });
            return dataBaseRead;
        }
        /// <summary>
        /// Returns an empty list for a null path or a failed read. LoadProject then leaves every
        /// channel's function as the new clock created it.
        /// </summary>
        private static List<obdarexChannelFunctionSettings> LoadChannelFunctionSettings(string ProjektToRead)
        {
            string path = null;
            var dataBaseRead = new List<SaveNLoad.obdarexChannelFunctionSettings>();

            path = ProjektToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {
                        dataBase.CreateTable<SaveNLoad.obdarexChannelFunctionSettings>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexChannelFunctionSettings> table = dataBase.Table<SaveNLoad.obdarexChannelFunctionSettings>();
                    try
                    {
                        // Only the channel index and its function are copied; LoadProject uses
                        // Kanal as a position in ChannelFunctions.
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexChannelFunctionSettings()
                        {
                            Kanal = x.Kanal,
                            currentChannelFunction = x.currentChannelFunction
                        }).ToList();

                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return dataBaseRead;
        }
        /// <summary>
        /// Starts from a new obdarexClimateSettings whose values are all zero. An empty table makes
        /// First throw, the catch keeps that zeroed object, and LoadProject then writes zeros into
        /// the project.
        /// </summary>
        private static obdarexClimateSettings LoadClimateSettings(string ProjectToRead)
        {
            string path = null;
            SaveNLoad.obdarexClimateSettings dataBaseRead = new SaveNLoad.obdarexClimateSettings();

            path = ProjectToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {
                        dataBase.CreateTable<SaveNLoad.obdarexClimateSettings>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexClimateSettings> table = dataBase.Table<SaveNLoad.obdarexClimateSettings>();
                    try
                    {
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexClimateSettings()
                        {
                            Humidity_Value = (float)x.Humidity_Value,
                            TemperatureComfort_Value = (float)x.TemperatureComfort_Value,
                            TemperatureEco_Value = (float)x.TemperatureEco_Value,
                            TemperatureOffset_Value = (float)x.TemperatureOffset_Value,
                            HumidityOffset_Value = (float)x.HumidityOffset_Value
                        }).ToList().First();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return dataBaseRead;
        }
        /// <summary>
        /// A null path returns an all-zero object. An empty or unreadable table falls back to the
        /// defaults of a new Settings. Either way LoadProject gets a non-null result.
        /// </summary>
        public static obdarexTwilightSettings LoadTwilightSettings(string ProjektToRead)
        {
            string path = null;
            SaveNLoad.obdarexTwilightSettings dataBaseRead = new SaveNLoad.obdarexTwilightSettings();

            path = ProjektToRead;
            if (path != null)
            {
                using (var dataBase = new SQLiteConnection(path, true))
                {
                    try
                    {
                        dataBase.CreateTable<SaveNLoad.obdarexTwilightSettings>();
                    }
                    catch (Exception)
                    {
                    }

                    TableQuery<SaveNLoad.obdarexTwilightSettings> table = dataBase.Table<SaveNLoad.obdarexTwilightSettings>();
                    try
                    {
                        dataBaseRead = table.AsEnumerable().Select(x => new obdarexTwilightSettings()
                        {
                            Thershold = x.Thershold,
                            Hysteresis = x.Hysteresis,
                            OnSwitchDelay = x.OnSwitchDelay,
                            OffSwitchDelay = x.OffSwitchDelay
                        }).ToList().First();
                    }
                    catch (Exception)
                    {
                        //Default
                        Settings defaultSettings = new Settings();
                        dataBaseRead = new obdarexTwilightSettings()
                        {
                            Thershold = defaultSettings.SwitchOnThershold.SwitchOnValue,
                            Hysteresis = defaultSettings.Hysteresis.Value,
                            OnSwitchDelay = defaultSettings.SwitchOnDelay.Value,
                            OffSwitchDelay = defaultSettings.SwitchOffDelay.Value
                        };
                    }
                }
            }
            return dataBaseRead;
        }

        /// <summary>
        /// Casts the stored ints back to the input enums. An int with no matching enum member is
        /// kept as that raw value.
        /// </summary>
        private static ExtInputChannel GetExtInputValuesFromSQL(obdarexExtInputSettings SQLData)
        {
            return new ExtInputChannel()
            {
                ExternalInputFunction = (ExternalInputClass.en_InputFunction)SQLData.InputFunction,
                ExternalInputMode = (ExternalInputClass.en_InputMode)SQLData.InputMode,
                StairwayOffWarning = SQLData.OffWarning,
                TimerTime = SQLData.TimerTime,
                IsExtInputActive = SQLData.IsExtInputActive,
                ReTrigger = SQLData.ReTrigger,
                SP_Activation_Number = SQLData.SP_ActivationNumber
            };
        }

        /// <summary>
        /// Reads the Settings row, matches its clock name against Clocks.AvailableClocks, and
        /// reports that clock's transfer technology. It returns false, with None and a null name,
        /// when the file has no Settings row, the name matches no known clock, or any exception
        /// occurs.
        /// </summary>
        public static bool GetTransferTechnologieFromSQLProject(string ProjektToRead, out TransferTechnology.en_Transfertechnology transfertechnology, out string ClockName)
        {
            transfertechnology = TransferTechnology.en_Transfertechnology.None;
            ClockName = null;
            try
            {
                List<obdarexSettings> obdarexSettings = LoadSettingsData(ProjektToRead);
          
                if(obdarexSettings != null && obdarexSettings.Count > 0)
                {
                    //Some UserProjects starting with an Name that contains 'SC 98' or 'SC 88'(Products with an own upgrade) and after this strings we got a '/'(test):
                    string CurrentClockName = obdarexSettings.ElementAt(0).Schaltuhr;
                    // For example, "SC 98 / x" becomes "SC 98". Names without "SC 98" or "SC 88"
                    // must match a known clock exactly as stored.
                    if (CurrentClockName.Contains("SC 98") || CurrentClockName.Contains("SC 88"))
                        if (CurrentClockName.Contains("/"))
                            CurrentClockName = CurrentClockName.Split('/').First().Trim();
                       

                    // Equals is an exact, case-sensitive comparison. A null Schaltuhr already
                    // throws in Contains above and ends in the catch.
                    IClockSettings currentClock = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(CurrentClockName));
                
                    if(currentClock != null)
                    {
                        transfertechnology = currentClock.transferTechnology.Technology;
                        ClockName = CurrentClockName;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Gives the same result as LoadSettingsData: an empty list for a null or unreadable path.
        /// </summary>
        public static List<obdarexSettings> GetClockSettingsFromProject(string ProjektToRead)
        {
            return LoadSettingsData(ProjektToRead);
        }

        /// <summary>
        /// Gibt alle Projektnamen wieder
        /// </summary>
        /// <returns></returns>
        public static string[] GetProjectList()
        {
            // Returns full paths from the internal project folder with every occurrence of the
            // extension removed. Paths without the extension are skipped, and an unsupported file
            // system gives an empty array.
            string[] files = null;
            if (CrossFileSystem.IsSupported)
            {
                files = Directory.GetFiles(StaticPaths.InternalProject_Path);
            }
            List<string> returnlist = new List<string>();

            if (files != null)
            {
                foreach (string item in files)
                {
                    if (item.Contains(Defines.cldxEndung))
                    {
                        returnlist.Add(item.Replace(Defines.cldxEndung, ""));
                    }

                }
            }

            return returnlist.ToArray();
        }


        public static UserProject LoadProject(string ProjektNameToLoad)
        {
            List<obdarexSettings> dataBaseRead = SaveNLoad.LoadSettingsData(ProjektNameToLoad);

            // No Settings row means no project, so null is returned before any other table is
            // read.
            if (dataBaseRead.Count() == 0)
                return null;

            //Projekt wird neu angelegt
            string ClockName = dataBaseRead.ElementAt(0).Schaltuhr;
            ClockFunctions.en_ClockfunctionType ClockFunctionType = dataBaseRead.ElementAt(0).ClockFunctionType;
            // The project is rebuilt from the stored clock name and function type. Every
            // capability check below therefore depends on that clock's definition, not on which
            // tables the file happens to contain.
            UserProject project = new UserProject(ClockName,(int)ClockFunctionType, false);

            
            //SWTList mit Settings benötigt
            List<obdarexSchaltzeiten> dataBaseReadSchaltzeiten = SaveNLoad.LoadSWTData(ProjektNameToLoad,project);
            //Die Einstellungen der Zeitschaltuhr sind immer verfügbar
            project.ClockOptions = ReLoadOptionsSettings(dataBaseRead.ElementAt(0));
            // The display light time is also copied into clockSettings.clockOptions, which is
            // separate from the Optionen object that was just replaced.
            project.ClockSettings.clockOptions.DisplayBeleuchtungTime = dataBaseRead.ElementAt(0).DisplaybeleuchtungTime;

            // RC values overwrite the clock's defaults only when a stored row exists.
            if(project.ClockSettings.clockFunctions.IsRCClock)
            {
                //RC Einstellungen in die Projekt Klasse einsetzen
                obdarexRCSettings dataBaseReadRCSettings = SaveNLoad.LoadRCSettingsData(ProjektNameToLoad);
                if (dataBaseReadRCSettings != null)
                {
                    project.ClockSettings.clockOptions.AbfahrdauerTime = dataBaseReadRCSettings.AbfahrdauerTime;
                    project.ClockSettings.clockOptions.RückfahrimpulsTime = dataBaseReadRCSettings.RückfahrimpulsTime;
                    project.ClockSettings.clockOptions.SperrzeitAbends = dataBaseReadRCSettings.SperrzeitAbends;
                    project.ClockSettings.clockOptions.SperrzeitMorgens = dataBaseReadRCSettings.SperrzeitMorgens;
                    project.ClockSettings.clockOptions.RCOutputMode = dataBaseReadRCSettings.OutputMode;
                }
            }

            if(project.ClockSettings.clockOptions.IsExternalInputAvailable)
            {
                //Ext Input Einstellungen intern sichern
                List<obdarexExtInputSettings> ExtInputSettingsData = SaveNLoad.LoadExtInputSettings(ProjektNameToLoad);
                // Rows map to channels by position. A count outside 1 to 4 leaves every channel as
                // created, although LoadExtInputSettings never returns zero rows.
                switch(ExtInputSettingsData.Count)
                {
                    case 1:
                        {
                            project.ClockSettings.clockOptions.ExtInput_Ch1 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(0));
                            break;
                        }
                    case 2:
                        {
                            project.ClockSettings.clockOptions.ExtInput_Ch1 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(0));
                            project.ClockSettings.clockOptions.ExtInput_Ch2 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(1));
                            break;
                        }
                    case 3:
                        {
                            project.ClockSettings.clockOptions.ExtInput_Ch1 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(0));
                            project.ClockSettings.clockOptions.ExtInput_Ch2 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(1));
                            project.ClockSettings.clockOptions.ExtInput_Ch3 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(2));
                            break;
                        }
                    case 4:
                        {
                            project.ClockSettings.clockOptions.ExtInput_Ch1 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(0));
                            project.ClockSettings.clockOptions.ExtInput_Ch2 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(1));
                            project.ClockSettings.clockOptions.ExtInput_Ch3 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(2));
                            project.ClockSettings.clockOptions.ExtInput_Ch4 = GetExtInputValuesFromSQL(ExtInputSettingsData.ElementAt(3));
                            break;
                        }
                }
                
            }

            if(ChannelFunctionSwitcherClass.CheckIfChannelFunctionAvailable(project))
            {
                List<obdarexChannelFunctionSettings> dataBaseReadChannelFunctionSettings = SaveNLoad.LoadChannelFunctionSettings(ProjektNameToLoad);
                
                if(dataBaseReadChannelFunctionSettings.Count > 0)
                {
                    dataBaseReadChannelFunctionSettings.ForEach(x =>
                    {
                        // Kanal is used as a zero-based index into ChannelFunctions. A stored
                        // index beyond that list throws out of LoadProject, because no catch
                        // surrounds this code.
                        ClockChannelFunctions currentChannel = project.ClockSettings.clockFunctions.ChannelFunctions.ElementAt(x.Kanal);
                        currentChannel.CurrentFunction = x.currentChannelFunction;
                    }
               
                    );
                }
                    
            }

            if (ClockTypeCheckerClass.CheckIfEAx6Type(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_Device.EA46_T_oder_EA56_T)
                            || ClockTypeCheckerClass.CheckIfEAx6Type(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_Device.EA_Universal))
                if (ClockTypeCheckerClass.CheckIfEA46_TType(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.EA_56_T)
                    || ClockTypeCheckerClass.CheckIfEA46_TType(project, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.EA_46_T))
                    {
                        // All saved climate values, including HumidityOffset_Value, are copied back onto the project here.
                        obdarexClimateSettings ClimateSettings = LoadClimateSettings(ProjektNameToLoad);
                        project.ClimateProjectSensorValues.Humidity_Value = ClimateSettings.Humidity_Value;
                        project.ClimateProjectSensorValues.TemperatureComfort_Value = ClimateSettings.TemperatureComfort_Value;
                        project.ClimateProjectSensorValues.TemperatureEco_Value = ClimateSettings.TemperatureEco_Value;
                        project.ClimateProjectSensorValues.TemperatureOffset_Value = ClimateSettings.TemperatureOffset_Value;
                        project.ClimateProjectSensorValues.HumidityOffset_Value = ClimateSettings.HumidityOffset_Value;
                       
                    }
            if(project.ClockSettings.clockFunctions.ClockFunctionType == ClockFunctions.en_ClockfunctionType.ZS_Twilight)
            {
                obdarexTwilightSettings twilight = LoadTwilightSettings(ProjektNameToLoad);
                project.Twillightsettings.SwitchOnThershold.SwitchOnValue = twilight.Thershold;
                // Hysteresis is narrowed from Int16 to byte here, so only stored values from 0 to
                // 255 keep their value.
                project.Twillightsettings.Hysteresis.Value = (byte)twilight.Hysteresis;
                project.Twillightsettings.SwitchOnDelay.Value = twilight.OnSwitchDelay;
                project.Twillightsettings.SwitchOffDelay.Value = twilight.OffSwitchDelay;
            }
                       
            // The name comes from the file name with the literal ".cldx" removed, not from the
            // ProjectName column saved in Settings.
            project.ProjectName = System.IO.Path.GetFileName(ProjektNameToLoad).Replace(".cldx", "");
          
            // Switching times are loaded only when the first row's Kanal is non-zero. A first row
            // with Kanal 0 leaves the list empty even if other rows exist.
            if (dataBaseReadSchaltzeiten.Count() > 0 && dataBaseReadSchaltzeiten.ElementAt(0).Kanal != 0)
            {


                for (int i = 0; i < dataBaseReadSchaltzeiten.Count; i++)
                {
                    SchaltzeitStructClass swt = new SchaltzeitStructClass();
                    // The channel is converted using the stored channel count Kanaele, not the
                    // channel count of the freshly created clock.
                    swt.Kanal = SWTToUIConverter.EncodeKanal(dataBaseReadSchaltzeiten.ElementAt(i).Kanal, dataBaseRead.ElementAt(0).Kanaele);
                    swt.Schaltzeit = dataBaseReadSchaltzeiten.ElementAt(i).Schaltzeit;
                    swt.Wochentage = SWTToUIConverter.EncodeWochentage(dataBaseReadSchaltzeiten.ElementAt(i).Wochentage);
                    swt.Schaltfunktion = dataBaseReadSchaltzeiten.ElementAt(i).Schaltfunktion;
                    swt.Schalttyp = dataBaseReadSchaltzeiten.ElementAt(i).Schalttyp;
                    swt.Sonderfunktion = dataBaseReadSchaltzeiten.ElementAt(i).Sonderunktion;
                    swt.StartDatum = dataBaseReadSchaltzeiten.ElementAt(i).Startdatum;
                    swt.StopDatum = dataBaseReadSchaltzeiten.ElementAt(i).Stopdatum;
                    swt.StopZeit = dataBaseReadSchaltzeiten.ElementAt(i).Stopzeit;
                    swt.Impuls = dataBaseReadSchaltzeiten.ElementAt(i).Impulszeit;
                    // The year-extension flag and link are unpacked from SpecialFlags onto the
                    // same swt object.
                    swt = SpecialFlag<SchaltzeitStructClass>.LoadSpecialFlagData(swt, dataBaseReadSchaltzeiten.ElementAt(i).SpecialFlags);
                    swt.CenturyID = dataBaseReadSchaltzeiten.ElementAt(i).CenturyID;

                    project.UserSWTList.Add(swt,false);
                }
            }
           
          

            // TimeSwitch, when present, is pointed at the same list object, so both see the loaded
            // switching times.
            if (project.TimeSwitch != null)
                project.TimeSwitch.SWTList = project.UserSWTList;
            return project;
        }

        /// <summary>
        /// Maps the Settings row back to Optionen and casts the stored ints back to their enums.
        /// Every cycle is rebuilt with the final ZyklusStruct argument set to false.
        /// </summary>
        private static Optionen ReLoadOptionsSettings(obdarexSettings settings)
        {
            return new Optionen()
            {
                Country = settings.Land,
                ZIPString = settings.PLZ,
                ZIPIndex = settings.PLZTreffer,
                Latitude = settings.Breite,
                Longitude = settings.Laenge,
                GMT = settings.GMT,
                SummerTime = (SummerTimes.en_SummerTimes)settings.SommerwinterRegel,
                Language = (ClockLanguages.en_Languages)settings.Uhrensprache,
                PosMethod = (ClockPosMethods.en_PosMethods)settings.PosMethod,
                Random = settings.Random,
                DisplaybeleuchtungAvailable = settings.DisplaybeleuchtungAvailable,
                DisplaybeleuchtungTime = settings.DisplaybeleuchtungTime,
                Cycle1 = new Optionen.ZyklusStruct(settings.Zyklus1_aktiv, settings.Zyklus1_Puls, settings.Zyklus1_Pause,false),
                Cycle2 = new Optionen.ZyklusStruct(settings.Zyklus2_aktiv, settings.Zyklus2_Puls, settings.Zyklus2_Pause,false),
                Cycle3 = new Optionen.ZyklusStruct(settings.Zyklus3_aktiv, settings.Zyklus3_Puls, settings.Zyklus3_Pause, false),
                Cycle4 = new Optionen.ZyklusStruct(settings.Zyklus4_aktiv, settings.Zyklus4_Puls, settings.Zyklus4_Pause, false)
            };
        }

        /// <summary>
        /// Löscht angegebenes Projekt
        /// </summary>
        /// <param name="ProjektNameToDelete"></param>
        public static bool DeleteProject(string ProjektNameToDelete)
        {
            string path;


            // Returns true as soon as the internal file is deleted, whether or not a public copy
            // exists or is removed later. File.Delete does not throw for a missing file, but other
            // IO errors reach the caller.
            if (CrossFileSystem.IsSupported)
            {
                path = Path.Combine(StaticPaths.InternalProject_Path, ProjektNameToDelete + Defines.cldxEndung);
                File.Delete(path);

                if (CrossOS_Version.Current.OS != OSEnumClass.OSEnum.Android)
                {
                    // The public copy is removed on a background task that is not awaited. This
                    // happens only off Android, only when the public folder differs from the
                    // internal one, and only when storage permission is granted; failures there
                    // never reach the caller.
                    Task.Factory.StartNew(async () =>
                    {
                        if (!StaticPaths.PublicProject_Path.Equals(StaticPaths.InternalProject_Path))
                            if (await PermissionClass.RequestStorageLocation())
                            {
                                path = Path.Combine(StaticPaths.PublicProject_Path, ProjektNameToDelete + Defines.cldxEndung);
                                File.Delete(path);
                            }
                    });
                }


                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Speichert einen Text in einer Config Datei
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Text"></param>
        public static async void SaveConfig(string FileName, string Text)
        {
            // The method is async void, so callers cannot await it, and a LoadConfig right after
            // may not yet see the new text.
            await CrossFileSystem.Current.WriteInternalFile(StaticPaths.InternalConfig_Path, FileName, Text, true, false);
        }
        /// <summary>
        /// Lädt den Text einer Config Datei
        /// </summary>
        /// <param name="FileName"></param>
        public static string LoadConfig(string FileName)
        {
            // Compares the file name exactly and case-sensitively with each file in the config
            // folder and returns the first match's text. No match gives an empty string.
            string returnvalue = string.Empty;
            List<string> files = Directory.GetFiles(StaticPaths.InternalConfig_Path).ToList();
            foreach (string item in files)
            {
                if (Path.GetFileName(item).Equals(FileName))
                    return File.ReadAllText(item);
            }

            return returnvalue;
        }

        /// <summary>
        /// Filter projects depending of the Filter Condition
        /// </summary>
        /// <param name="source"></param>
        /// <param name="filterCondition"></param>
        /// <returns></returns>
        public static List<Helper.CustomListClass.CustomDisplayActionList> ProjectFilterCondition(IEnumerable<string> source, Func<TransferTechnology.en_Transfertechnology, bool> filterCondition)
        {
            // Each entry containing the extension opens its database through
            // GetTransferTechnologieFromSQLProject. Entries with an unknown clock or an unreadable
            // file are skipped; the others are kept when filterCondition accepts their transfer
            // technology.
            List<Helper.CustomListClass.CustomDisplayActionList> returnvalue = new List<Helper.CustomListClass.CustomDisplayActionList>();
            if (source != null)
            {
                foreach (string item in source)
                {
                    TransferTechnology.en_Transfertechnology transfertechnology;
                    string clockname = null;
                    if (item.Contains(Defines.cldxEndung))
                    {
                        if(SaveNLoad.GetTransferTechnologieFromSQLProject(item, out transfertechnology, out clockname))
                        {
                            if (filterCondition(transfertechnology))
                            {
                                // DisplayText only removes the extension, so a full path from
                                // GetAllProjects keeps its directory.
                                // CreateUserChoiceListForAllProjects shows just the file name
                                // instead.
                                returnvalue.Add(new Helper.CustomListClass.CustomDisplayActionList()
                                {
                                    DisplayText = item.Replace(Defines.cldxEndung, ""),
                                    DescriptionText = clockname,
                                    IntEnum = (int)transfertechnology
                                });
                            }
                        }
                      
                        
                        
                    }

                }
            }

            return returnvalue;
        }
        /// <summary>
        /// Create an list for the selection of projects which converts the projectname and clockname into an User readable format
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<Helper.CustomListClass.CustomDisplayActionList> CreateUserChoiceListForAllProjects(IEnumerable<string> source)
        {
            // Makes the same selection as ProjectFilterCondition with no filter: every readable
            // project whose clock is known is listed, and the display text is the bare file name.
            List<Helper.CustomListClass.CustomDisplayActionList> returnvalue = new List<Helper.CustomListClass.CustomDisplayActionList>();
            if (source != null)
            {
                foreach (string item in source)
                {
                    TransferTechnology.en_Transfertechnology transfertechnology;
                    string clockname = null;
                    if (item.Contains(Defines.cldxEndung))
                    {
                        if (SaveNLoad.GetTransferTechnologieFromSQLProject(item, out transfertechnology,out clockname))
                        {
                            returnvalue.Add(new Helper.CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Path.GetFileNameWithoutExtension(item),
                                DescriptionText = clockname,
                                IntEnum = (int)transfertechnology
                            });
                        }
                    }

                }
            }

            return returnvalue;
        }
        /// <summary>
        /// Determine all projects automatically
        /// </summary>
        /// <returns></returns>
        public static string[] GetAllProjects()
        {
            // Returns every file in the internal project folder as a full path, including files
            // without the project extension; the list builders filter those out.
            return Directory.GetFiles(StaticPaths.InternalProject_Path);
        }
        /// <summary>
        /// Get all projects specific for the release
        /// </summary>
        /// <param name="technologie"></param>
        /// <returns></returns>
        public static List<Helper.CustomListClass.CustomDisplayActionList> GetAllProjectsForTechnologie(TransferTechnology.en_Transfertechnology technologie)
        {
            // Keeps only projects whose stored clock uses exactly this transfer technology.
            return ProjectFilterCondition(GetAllProjects(), x => x == technologie);
        }
        /// <summary>
        /// Get User selectable projects for all releases
        /// </summary>
        /// <returns></returns>
        public static List<Helper.CustomListClass.CustomDisplayActionList> GetAllProjectsForUserChoice()
        {
            return CreateUserChoiceListForAllProjects(GetAllProjects());
        }



        /// <summary>
        /// Packs and unpacks SpecialFlags: bit 0 is the year extension, and the link is shifted
        /// left by one into the bits above it. For example, year extension true with link 2 gives 1
        /// | 4 = 5. Loading 5 yields 5 &amp; 1 = 1, so true, and (5 &amp; 6) &gt;&gt; 1 = 2.
        /// </summary>
        public static class SpecialFlag<T>
        {
            public static SchaltzeitStructClass LoadSpecialFlagData(SchaltzeitStructClass SWT, int SpecialFlagData)
            {
                // The SWT passed in is changed and returned, so the caller gets back the same
                // object.
                SWT.YearExtensionForSWT = GetYearExtensionBit(SpecialFlagData);
                SWT.SWT_Link = GetSWTLink(SpecialFlagData);
                return SWT;
            }

            public static bool GetYearExtensionBit(int SpecialFlagsdata)
            {
                return ((SpecialFlagsdata & YearExtensionBit) != 0);
            }

            public static int GetSWTLink(int SpecialFlagsData)
            {
                // Only bits 1 and 2 are read. For example, a stored 9 (link 4 shifted to 8, plus
                // the year bit) loads link 0.
                return (int)((SpecialFlagsData & SWTLinkMask) >> 1);
            }

            
            public static int SetSpecialFlag<T>(int SpecialFlags, T item, Func<T, int> Method)
            {
                // ORs the bits produced by Method into the accumulated flags, so bits set earlier
                // are never cleared.
                SpecialFlags |= Method(item);
                return SpecialFlags;
            }

            public static int CreateSpecialFlag(SchaltzeitStructClass SWT)
            {
                // Starts at 0. When the year extension is false, the lambda returns this
                // accumulator, which is still 0 at that point, so the OR adds nothing.
                int SpecialFlag = 0; //Wird später veroderd
                
                // xzxccccb
                // x= Err File x Restore File; 
                // c= Link to the current SWT
                // b=Year Extension Bit

                SpecialFlag = SetSpecialFlag<bool>(SpecialFlag, SWT.YearExtensionForSWT, x => x ? 1 : SpecialFlag);
                // The whole link value is shifted left by one and ORed in. Bits beyond the mask
                // are written, but GetSWTLink ignores them.
                SpecialFlag = SetSpecialFlag<int>(SpecialFlag, SWT.SWT_Link, x => x << 1);
 
                return SpecialFlag;
            }
        }

        /// <summary>
        /// Table "Settings" holds one row per save, written by CreateFirstDataBaseEntry; the
        /// loaders use only the first row.
        /// </summary>
        [Table("Settings")]
        public class obdarexSettings
        {
            /// <summary>
            /// "_id" is the column name in the file, and sqlite-net assigns the value on insert.
            /// </summary>
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public string Schaltuhr { get; set; }
            /// <summary>
            /// Channel count used to encode and decode switching-time channels.
            /// </summary>
            public int Kanaele { get; set; }
            public string ProjectName { get; set; }
            public int Uhrensprache { get; set; }
            public bool Random { get; set; }
            public int PosMethod { get; set; }
            public int SommerwinterRegel { get; set; }
            public int PLZTreffer { get; set; }
            public double GMT { get; set; }
            public int Laenge { get; set; }
            public int Breite { get; set; }
            public string PLZ { get; set; }
            public string Land { get; set; }
            public bool Zyklus1_aktiv { get; set; }
            public bool Zyklus2_aktiv { get; set; }
            public bool Zyklus3_aktiv { get; set; }
            public bool Zyklus4_aktiv { get; set; }
            public int Zyklus1_Puls { get; set; }
            public int Zyklus1_Pause { get; set; }
            public int Zyklus2_Puls { get; set; }
            public int Zyklus2_Pause { get; set; }
            public int Zyklus3_Puls { get; set; }
            public int Zyklus3_Pause { get; set; }
            public int Zyklus4_Puls { get; set; }
            public int Zyklus4_Pause { get; set; }
            public bool DisplaybeleuchtungAvailable { get; set; }
            public int DisplaybeleuchtungTime { get; set; }
            public int OEMVersion { get; set; }
            public int Productfamily { get; set; }
            public int ProductID { get; set; }
            /// <summary>
            /// Stored through its enum value and handed to the UserProject constructor as an int in
            /// LoadProject.
            /// </summary>
            public ClockFunctions.en_ClockfunctionType ClockFunctionType { get; set; }

        }




        /// <summary>
        /// Table "Schaltzeiten" holds one row per switching time, in the order of UserSWTList.
        /// </summary>
        [Table("Schaltzeiten")]
        public class obdarexSchaltzeiten
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            /// <summary>
            /// Channel in the SQL form produced by DecodeKanalForSQL.
            /// </summary>
            public int Kanal { get; set; }
            /// <summary>
            /// Weekdays in the SQL form produced by DecodeWochentageForSQL.
            /// </summary>
            public int Wochentage { get; set; }
            public int Schaltzeit { get; set; }
            public int Stopzeit { get; set; }
            public SchalttypClass.en_UsedSchalttyp Schalttyp { get; set; }
            public SchaltfunktionClass.en_UsedSchaltfunktion Schaltfunktion { get; set; }
            /// <summary>
            /// Stored as ticks, because every connection is opened with storeDateTimeAsTicks set to
            /// true.
            /// </summary>
            public DateTime Startdatum { get; set; }
            public DateTime Stopdatum { get; set; }
            public ClockFunctions.en_Available_Sonderfunktionen Sonderunktion { get; set; }
            public int Impulszeit { get; set; }
            /// <summary>
            /// Bit-packed by SpecialFlag.CreateSpecialFlag and unpacked by LoadSpecialFlagData.
            /// </summary>
            public int SpecialFlags { get; set; }
            public int CenturyID { get; set; }
        }



        /// <summary>
        /// A second mapping of the same Schaltzeiten table, used only by LoadSWTsFromCLDxImport,
        /// which reads dates as text.
        /// </summary>
        [Table("Schaltzeiten")]
        public class obdarexImportSchaltzeiten
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public int Kanal { get; set; }
            public int Wochentage { get; set; }
            public int Schaltzeit { get; set; }
            public int Stopzeit { get; set; }
            public SchalttypClass.en_UsedSchalttyp Schalttyp { get; set; }
            public SchaltfunktionClass.en_UsedSchaltfunktion Schaltfunktion { get; set; }
            /// <summary>
            /// Text dates are turned into DateTime with DateTime.Parse during the import.
            /// </summary>
            public string Startdatum { get; set; }
            public string Stopdatum { get; set; }
            public ClockFunctions.en_Available_Sonderfunktionen Sonderunktion { get; set; }
            public int Impulszeit { get; set; }
        }


        /// <summary>
        /// Table "RCSettings" holds at most one row per save.
        /// </summary>
        [Table("RCSettings")]
        public class obdarexRCSettings
        {
            /// <summary>
            /// Without AutoIncrement every insert uses the ID 0 left on the object, so a second row
            /// would break the key's uniqueness; the DeleteAll in SaveData keeps the table to one
            /// row.
            /// </summary>
            [PrimaryKey, Column("_id")]
            public int ID { get; set; }
            public int AbfahrdauerTime { get; set; }
            public int RückfahrimpulsTime { get; set; }
            public int SperrzeitAbends { get; set; }
            public int SperrzeitMorgens { get; set; }

            public RCOutputModeClass.en_OutputModes OutputMode { get; set; }
        }
        /// <summary>
        /// Table "ExtInputSettings" holds one row per external input channel, in channel order.
        /// </summary>
        [Table("ExtInputSettings")]
        public class obdarexExtInputSettings
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public int InputFunction { get; set; }
            /// <summary>
            /// Defaults to 1 in the row LoadExtInputSettings adds when the table is empty.
            /// </summary>
            public int TimerTime { get; set; }
            public bool OffWarning { get; set; }
            public int InputMode { get; set; }
            public bool IsExtInputActive { get; set; }

            public ExternalInputClass.en_Retrigger ReTrigger { get; set; }
            public int SP_ActivationNumber { get; set; }
        }
        /// <summary>
        /// Table "ChannelFunctionSettings" holds one row per channel, keyed by the zero-based index
        /// in Kanal.
        /// </summary>
        [Table("ChannelFunctionSettings")]
        public class obdarexChannelFunctionSettings
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public int Kanal { get; set; }
            public Available_Functions currentChannelFunction { get; set; }
        }
        /// <summary>
        /// Table "ClimateSettings" holds one row per save with the five sensor values.
        /// </summary>
        [Table("ClimateSettings")]
        public class obdarexClimateSettings
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public float TemperatureEco_Value { get; set; }
            public float TemperatureComfort_Value { get; set; }
            public float TemperatureOffset_Value { get; set; }
            public float Humidity_Value { get; set; }
            public float HumidityOffset_Value { get; set; }
        }

        /// <summary>
        /// Table "TwilightSettings" holds one row written by Save_TwilightSwitch; Hysteresis is
        /// narrowed to byte when it is loaded.
        /// </summary>
        [Table("TwilightSettings")]
        public class obdarexTwilightSettings
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public Int16 Thershold { get; set; }
            public Int16 Hysteresis { get; set; }
            public TimeSpan OnSwitchDelay { get; set; }
            public TimeSpan OffSwitchDelay { get; set; }
        }
    }
}
