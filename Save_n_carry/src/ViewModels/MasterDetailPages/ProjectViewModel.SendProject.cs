/*
 * Sends a chosen set of project data to a connected Bluetooth LE device and reports whether every
 * write was acknowledged. The user picks which groups to send, or the caller supplies a preset
 * selection. Each checked group is then turned into a series of device writes, and each response
 * is collected into one list. A transfer popup and its close and cancel events share a cancel
 * flag. The loop checks this flag before each group. At the end, the collected responses decide
 * whether the popup shows success or failure and what the method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Save_n_carry.Models;
using Save_n_carry.Models.Project;
using System.ComponentModel;

using Plugin.BluetoothLE;
using Xamarin.Forms;
using System.Timers;
using Save_n_carry.Models.BluetoothLE;
using AppLanguages.AppResources;

using ReactiveUI;
using Save_n_carry.Models.Converter;
using Acr.UserDialogs;
using Save_n_carry.Views.BluetoothLE;
using Plugin.Clocks;
using Rg.Plugins.Popup.Services;
using Plugin.Geolocator.Abstractions;
using Save_n_carry.Models.NFC;
using Plugin.NFC;
using System.Diagnostics.Tracing;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Save_n_carry.Models;


namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Returns true only when the selection was confirmed, at least one item was checked, every
        /// recorded write succeeded, and the transfer was not cancelled. Passing ForcedListItems
        /// skips the selection page entirely.
        /// </summary>
        public async Task<bool> SendProject(Models.DisplayActionModel.TransferSeletionHelperClass ForcedListItems = null)
        {
            Models.DisplayActionModel.TransferSeletionHelperClass listItems;
            if (ForcedListItems is null)
            {
                // Shows the selection popup and waits for the user's choice. ClosePopUpPageToken
                // lets other code close this page while the method is waiting.
                listItems = await Models.DisplayActionModel.DisplayActionModel.createTransferSelectionPage(this.project, this.ClosePopUpPageToken.Token);
            }
            else { listItems = ForcedListItems; }

            // Stays false unless the success branch at the end is reached. Every early or failing
            // exit therefore returns false.
            bool IsSendingSuccessfull = false;

            // Nothing was ticked, so nothing is sent and no popup is created. This check runs
            // before the OkClicked check, so an empty selection returns false even if OK was
            // pressed.
            if (listItems.TransferItems.All(x => x.Checked == false))
            {
                return false;
            }
            // A dismissed selection page, or a forced selection whose OkClicked is false, also
            // ends the method before any Bluetooth traffic.
            if (listItems.OkClicked == false)
            {
                return false;
            }

            //Send to Uhr
            IsBLEActive = true;

            // The popup is created before the try block so that the catch and finally blocks can
            // always set its result and dispose it.
            Views.BluetoothLE.BLETransceivePopUpPageV2 BLEPopUp = new Views.BluetoothLE.BLETransceivePopUpPageV2(true, true);
            try
            {
                {
                    // Shared by both popup handlers and the send loop. Once it is set, no further
                    // transfer group is started.
                    bool TransferCanceled = false;

                    // Closing the popup only stops the loop. Nothing is sent to the device.
                    BLEPopUp.CloseEvent += (s, e) =>
                    {
                        TransferCanceled = true;
                    };
                    // Cancelling first tells the device that the transfer is cancelled, then stops
                    // the loop the same way closing does.
                    BLEPopUp.CancelEvent += async (s, e) =>
                    {
                        await BLE?.WriteTransferCancel();
                        TransferCanceled = true;
                    };

                    // Attached before any write, so a change in connection state during the
                    // transfer reaches BLE_ConnectionStateLostOrCanceled.
                    BLE.ConnectionStateChanged += BLE_ConnectionStateLostOrCanceled;

                    // Holds every response that counts toward the final verdict. Writes whose
                    // responses are not added here cannot make the transfer fail.
                    List<BLEDevice.UARTResponseClass> UART_Responses = new List<BLEDevice.UARTResponseClass>();
                    //Alles Senden was angekreuzt wurde
                    foreach (var item in listItems.TransferItems)
                    {
                        // The flag is only checked here, between groups, so a group already being
                        // sent runs to its end. The synthetic failed and cancelled entry makes the
                        // final check choose the failure branch.
                        if (TransferCanceled == true)
                        {
                            UART_Responses.Add(new BLEDevice.UARTResponseClass() { IsSuccessful = false, IsCanceled = true });
                            break;
                        }

                        //Erste Prüfung ob angekreuzt wurde
                        if (item.Checked == false)
                        {
                            continue;
                        }


                        //Dann alles senden
                        switch ((Models.Converter.TransceiveDefines.TransferEnum)item.ID)
                        {
                            // Switch times are replaced, not merged: the stored list on the device
                            // is deleted first, then the operation mode, random setting, cycles,
                            // channel astro flags, switch times and CRC are written in that order.
                            case Models.Converter.TransceiveDefines.TransferEnum.Schaltzeit:
                                //Löschen der alten Liste
                                UART_Responses.Add(await BLE?.WriteSWTDeleteAsync());

                                // Puts a fixed 100 ms pause between the delete command and the
                                // next write.
                                await Task.Delay(100);
                                //Prüfen ob die Uhr unter ausstattung hinterlen eingestellt wurde 
                                if (ClockTypeCheckerClass.CheckIfHybridType(project) == true)
                                {
                                    //Prüfen ob mehrere Ausgänge ausgewählt wurden
                                    var helperItemsOP = new System.Collections.Generic.List<byte>();
                                    // Returns a pair: Item1 is written as the operation mode and
                                    // Item2 as the random setting.
                                    var resultOpMode = ConvertOPModeForDevice();

                                    //Anpassung von OP Modi da aktuell im EA46 ranodm nicht gleichzeitig gehen darf abhängig vom OP Modus 
                                    if (ClockTypeCheckerClass.CheckForHybrid_EA36_RC(project) || ClockTypeCheckerClass.CheckForHybrid_EA46_RC(project))
                                    {
                                        // On these two hybrid RC types, an operation mode of 1
                                        // combined with random 1 is replaced. For example, (1, 1)
                                        // becomes (2, 1), while (1, 0) is left as it is.
                                        if (resultOpMode.Item1 == 1 && resultOpMode.Item2 == 1)
                                        {
                                            resultOpMode.Item1 = 2;
                                        }
                                    }


                                    // The response of this write is not added to UART_Responses,
                                    // so it does not affect the reported result.
                                    await BLE?.WriteOperationModeAsync(new List<byte>() { resultOpMode.Item1 });
                                    // These device types get no separate random write. Here random
                                    // is carried only by the operation mode already sent.
                                    if (ClockTypeCheckerClass.CheckForSCAstroHybrid(BLE.BLEDeviceStruct) == true
                                        || ClockTypeCheckerClass.CheckForHybridRC(BLE.BLEDeviceStruct) == true)
                                    {
                                        
                                        //Alles Okay es muss keine Random Einstellung gemacht werden weil vorhanden jedoch über OP Mode geregelt
                                    }
                                    else
                                    {
                                        // Like the operation mode write above, this random write
                                        // is not recorded in UART_Responses.
                                        await BLE?.WriteRandomAsync(resultOpMode.Item2);
                                    }
                                }
                                else if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Random) || project.ClockSettings.clockOptions.IsRandomAvailable == true)
                                {
                                    (byte, byte) resultOpMode = ConvertOPModeForDevice();

                                    //Einfache Schaltung nur Random Funktion
                                    UART_Responses.Add(await BLE?.WriteRandomAsync(Convert.ToByte(resultOpMode.Item2)));

                                }
                                // Looks up the selection entry whose ID is 2. Cycle values are
                                // sent here only when that entry exists and is unchecked.
                                var tempSingleTimeSwitchCheckItem = listItems.TransferItems.Find(x => x.ID == 2);
                                if (tempSingleTimeSwitchCheckItem != null)
                                {
                                    //prüfung auf die Schaltzeit mit Zeitpunkt und ob es zyklus benutzt
                                    if (!tempSingleTimeSwitchCheckItem.Checked)
                                    {
                                        // Item1 tells whether any switch time uses a cycle. Item2
                                        // lists which cycle slots are used.
                                        var tempSWTs = Models.BluetoothLE.HelperClass<bool>.CheckIfSWTListUsesZyklus(project.UserSWTList);
                                        if (tempSWTs.Item1 == true)
                                        {
                                            // Slots 0 to 3 map to Cycle1 to Cycle4 and are written
                                            // with the same slot number. Any other index is
                                            // ignored.
                                            foreach (int index in tempSWTs.Item2)
                                            {
                                                switch (index)
                                                {
                                                    case 0: UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle1, 0)); break;
                                                    case 1: UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle2, 1)); break;
                                                    case 2: UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle3, 2)); break;
                                                    case 3: UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle4, 3)); break;
                                                    default: break;
                                                }
                                            }
                                        }
                                    }
                                }


                                //pro SC88x0 Pro4 und SC44x0 Pro bzw pro4
                                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) == true
                                    || ClockTypeCheckerClass.CheckIfSC98x0pro4(project) == true)
                                {
                                    // Sends one astro flag per configured channel. These responses
                                    // are not recorded.
                                    foreach (var item2 in project.ClockSettings.clockFunctions.ChannelFunctions)
                                    {
                                        // The flag is true only when the channel's current
                                        // function is Automatik. Every other function sends false.
                                        var On = item2.CurrentFunction == Available_Functions.Automatik ? true : false;
                                        byte device_channel = (byte)item2.Channel;
                                        await BLE?.WriteSystemAstroAsync(device_channel, On);
                                    }
                                }



                                // The project is converted into the device's byte layout on a
                                // thread-pool thread. The same array supplies both the switch time
                                // block and the CRC byte.
                                var astroData = await Task.Run<byte[]>(() => Models.Converter.TranscieveConverter.CreateDataArrayFromProject(project));
                                var helperList = astroData;
                                // Supplies the start offsets of the switch time data and of the
                                // CRC byte inside that array.
                                var indexes = Models.Converter.TranscieveConverter.GetCorrectIndizesForProject(project);
                                var SwitchTimesCount = project.UserSWTList.Count();
                                // With no switch times, the block write is skipped, but the CRC
                                // byte below is still sent.
                                if (SwitchTimesCount > 0)
                                {
                                    int trys = 0;
                                    Models.BluetoothLE.BLEDevice.UARTResponseClass result = new Models.BluetoothLE.BLEDevice.UARTResponseClass();
                                    // Runs up to three attempts. After a failure, trys++ < 2
                                    // allows a retry while trys is 0 or 1, so the third failure
                                    // ends the loop. Each attempt first resets the write index to
                                    // 0.
                                    do
                                    {

                                        // Every attempt's index response is recorded. A failed
                                        // index write from an earlier attempt still counts in the
                                        // final check even if a later attempt succeeds.
                                        UART_Responses.Add(await BLE?.WriteSWTSetIndexAsync(0));
                                        //Schreiben der Umrechneten Daten die letzten 4 entsprechen dem CRC und Count                           
                                        int count = project.ClockSettings.MaxSWTs;
                                        // Passes the number of switch times in use along with the
                                        // device maximum from MaxSWTs.
                                        result = await BLE?.WriteSWTsAsync(helperList, indexes.DataBufferSWT_StartIndex, SwitchTimesCount, count);
                                    } while (result.IsSuccessful == false && trys++ < 2);
                                    // Only the last block write result is recorded, so failed
                                    // earlier attempts do not count if a retry succeeds.
                                    UART_Responses.Add(result);
                                }

                                // Only the single byte at SWT_CRC_StartIndex is sent as the CRC.
                                List<byte> tempCRC = new List<byte>() { helperList[indexes.SWT_CRC_StartIndex] };
                                UART_Responses.Add(await BLE?.WriteSWT_Crc_Async(tempCRC));
                                break;
                            // Sends the general device settings. Each part is sent only when the
                            // project's clock settings say the feature exists.
                            case Models.Converter.TransceiveDefines.TransferEnum.Einstellungen:
                                UART_Responses.Add(await BLE?.WriteSommerWinterAsync((byte)project.ClockOptions.SummerTime));

                                if (this.project.ClockSettings.clockOptions.IsLanguageAvailable)
                                {
                                    UART_Responses.Add(await BLE?.WriteLanguageAsync((byte)project.ClockOptions.Language));
                                }
                                // Position data is sent when the device supports astro switching
                                // or channel functions.
                                if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro)
                                    || ChannelFunctionSwitcherClass.CheckIfChannelFunctionAvailable(project))
                                {
                                    // Both GPS and EN60870 send coordinates. Afterwards the
                                    // project's method is set to GPS, so a project set to EN60870
                                    // is stored as GPS after sending.
                                    if (this.project.ClockOptions.PosMethod == ClockPosMethods.en_PosMethods.GPSPos_method || this.project.ClockOptions.PosMethod == ClockPosMethods.en_PosMethods.EN60870)
                                    {
                                        var helperItem = BLE?.CreateCoordinatesForBLEDevice(project);

                                        UART_Responses.Add(await BLE?.WriteCoordinatesAsync(helperItem));

                                        this.project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.GPSPos_method;
                                    }
                                    else if (this.project.ClockOptions.PosMethod == ClockPosMethods.en_PosMethods.PLZ_method)
                                    {
                                        int helperOrt = project.ClockOptions.ZIPIndex;
                                        // Sends the ZIP index as an int together with the country
                                        // index, which is cast to one byte.
                                        byte helperLand = (byte)this.project.ClockOptions.GetLaenderIndex(this.project.ClockOptions.Country);

                                        UART_Responses.Add(await BLE?.WritePLZAndCountryAsync(helperOrt, helperLand));
                                    }
                                }

                                // Both shutter impulse values are sent only for the shutter UI
                                // type, the return impulse first.
                                if (_UIType == Models.Project.ProjectUITyp.en_Shutter)
                                {
                                    // The time is cast to short and turned into two bytes in the
                                    // machine's byte order. For example, 300 gives 0x2C, 0x01 on a
                                    // little-endian device.
                                    var impulseTimes = System.BitConverter.GetBytes((short)project.ClockSettings.clockOptions.RückfahrimpulsTime);
                                    UART_Responses.Add(await BLE?.WriteReturnImpulsAsync(impulseTimes));
                                }
                                if (_UIType == Models.Project.ProjectUITyp.en_Shutter)
                                {
                                    var impulseTimes = System.BitConverter.GetBytes((short)project.ClockSettings.clockOptions.AbfahrdauerTime);
                                    UART_Responses.Add(await BLE?.WriteShutterImpulsAsync(impulseTimes));
                                }

                                //Write Blockingtimes
                                if (project.ClockSettings.clockOptions.IsAstroBlockingAvailable)
                                {
                                    // Builds four bytes: morning hour, morning minute, evening
                                    // hour, evening minute.
                                    var helperSperrzeit = new System.Collections.Generic.List<byte>();

                                    // The setting is in minutes. For example, 390 gives 6 hours
                                    // and 30 minutes, so the bytes 6 and 30 are sent. Hours is
                                    // only the hour component, so 1500 minutes gives 1 and 0.
                                    var helper = TimeSpan.FromMinutes(project.ClockSettings.clockOptions.SperrzeitMorgens);
                                    var helper1 = (short)helper.Hours;
                                    helperSperrzeit.Add(Convert.ToByte(helper1));
                                    var helper2 = (short)helper.Minutes;
                                    helperSperrzeit.Add(Convert.ToByte((short)helper2));

                                    var helper3 = TimeSpan.FromMinutes(project.ClockSettings.clockOptions.SperrzeitAbends);
                                    var helper4 = (short)helper3.Hours;
                                    helperSperrzeit.Add(Convert.ToByte(helper4));
                                    var helper5 = (short)helper3.Minutes;
                                    helperSperrzeit.Add(Convert.ToByte((short)helper5));


                                    var transferResponse = await BLE?.WriteBlockingTimeAsync(helperSperrzeit);

                                    // A failure shows an alert with the raw response bytes, but
                                    // the transfer continues. The failure still counts through the
                                    // response added below.
                                    if (transferResponse.IsSuccessful == false)
                                    {
                                        //Es ist ein Fehler aufgetreten
                                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Sperrzeiten Fehler", $"Beim übertragen der Sperrzeiten ist ein Fehler aufgetreten {Models.BluetoothLE.HelperClass<string>.ByteArrayToStringForDebugger(transferResponse.UARTResponse.ToArray())}", "Ok");

                                    }

                                    UART_Responses.Add(transferResponse);

                                }

                                //External Input Write
                                if (this.project.ClockSettings.clockOptions.IsExternalInputAvailable == true)
                                {
                                    // Both lists are rebuilt for each channel and start with that
                                    // channel's zero-based index.
                                    List<byte> ExtInputConfiguration = new List<byte>();
                                    var ExtInputActiveStatus = new System.Collections.Generic.List<byte>();

                                    // Channel numbers run from 1 to ExtInputChannelCount. Channels
                                    // above 4 have no case below, so their messages contain only
                                    // the index byte.
                                    for (int i = 1; i <= project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
                                    {
                                        ExtInputActiveStatus.Add((byte)(i - 1));
                                        ExtInputConfiguration.Add((byte)(i - 1));

                                        //Input Mode
                                        switch (i)
                                        {

                                            case 1:
                                                {
                                                    // Convert.ToByte on the bool sends 1 when the input
                                                    // is active and 0 when it is not.
                                                    ExtInputActiveStatus.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive));
                                                    Models.BluetoothLE.HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch1)
                                                        .ForEach(x => ExtInputConfiguration.Add(x));

                                                }
                                                break;
                                            case 2:
                                                {
                                                    ExtInputActiveStatus.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive));
                                                    Models.BluetoothLE.HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch2)
                                                        .ForEach(x => ExtInputConfiguration.Add(x));
                                                }
                                                break;
                                            case 3:
                                                {
                                                    ExtInputActiveStatus.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive));
                                                    Models.BluetoothLE.HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch3)
                                                        .ForEach(x => ExtInputConfiguration.Add(x));
                                                }
                                                break;
                                            case 4:
                                                {
                                                    ExtInputActiveStatus.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive));
                                                    Models.BluetoothLE.HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch4)
                                                        .ForEach(x => ExtInputConfiguration.Add(x));
                                                }
                                                break;

                                            default:
                                                break;
                                        }

                                        //Nur bei 230V und Aquariumsklavier ext input active state setzen
                                        if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) == true
                                            || ClockTypeCheckerClass.CheckIfSC98x0pro4(project) == true)
                                        {
                                            // The active state goes only to the SC88x0 pro4,
                                            // SC44xx pro and SC98x0 pro4 types checked above. The
                                            // configuration is sent for every device type.
                                            UART_Responses.Add(await BLE?.WriteExtInputActiveStateAsync(ExtInputActiveStatus));
                                        }
                                        // Clearing after each write keeps each message to one
                                        // channel. For example, with two channels the writes are
                                        // [0, flag] then [1, flag].
                                        ExtInputActiveStatus.Clear();
                                        UART_Responses.Add(await BLE?.WriteExtInputConfigurationAsync(ExtInputConfiguration));
                                        ExtInputConfiguration.Clear();
                                    }

                                }

                                // Shutter devices get one byte: 1 for Jalousie output mode and 0
                                // for any other mode. The response is not recorded.
                                if (_UIType == Models.Project.ProjectUITyp.en_Shutter)
                                {
                                    byte isJalousieMode = 0;

                                    switch (this.project.ClockSettings.clockOptions.RCOutputMode)
                                    {
                                        case RCOutputModeClass.en_OutputModes.Jalousie:
                                            isJalousieMode = 1;
                                            break;
                                        default:
                                            break;
                                    }

                                    await BLE?.WriteIsJalousieCommandAsync(isJalousieMode);
                                }

                                // Each offset function present in the project sends its matching
                                // cycle value. Offset 1 to 4 maps to Cycle1 to Cycle4 in slots 0
                                // to 3.
                                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.mittlerweile_Versatz1) == true)
                                {
                                    UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle1, 0));
                                }
                                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.mittlerweile_Versatz2) == true)
                                {
                                    UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle2, 1));
                                }

                                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.mittlerweile_Versatz3) == true)
                                {
                                    UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle3, 2));
                                }

                                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.mittlerweile_Versatz4) == true)
                                {
                                    UART_Responses.Add(await BLE?.WriteCycleAsync(project.ClockOptions.Cycle4, 3));
                                }


                                //Displaybeleuchtung
                                if (project.ClockSettings.clockOptions.DisplaybeleuchtungAvailable == true)
                                {
                                    // The display lighting time is sent the same way as the
                                    // impulse times: cast to short and split into two bytes.
                                    byte[] temp = System.BitConverter.GetBytes((short)project.ClockSettings.clockOptions.DisplayBeleuchtungTime);
                                    UART_Responses.Add(await BLE?.WriteDisplaybeleuchtungTimeAsync(temp));
                                }
                                break;
                            case Models.Converter.TransceiveDefines.TransferEnum.DatumZeit:

                                // The date and time come from the device-side write call, and no
                                // project value is passed.
                                var transferResponseTimeTemp = await BLE?.WriteTimeDateAsync();

                                // The timer update runs only after a successful write, using the
                                // response from that write.
                                if (transferResponseTimeTemp.IsSuccessful == true)
                                {
                                    //Simulation stehen lassen nach dem Datum der Uhr schreiben
                                    ChangeDeviceTimeDateTimer(transferResponseTimeTemp);
                                }


                                // The response is recorded whether or not it succeeded.
                                UART_Responses.Add(transferResponseTimeTemp);
                                break;
                            case Models.Converter.TransceiveDefines.TransferEnum.PosMethod:


                                //Check if GPS or Enter Position
                                var test = await BLE?.ReadPLZVersionAsync();
                                // Any value other than 0x13 makes the device receive coordinates,
                                // whatever method the project has selected. The project is then
                                // switched to GPS.
                                if (test != 0x13)
                                {
                                    var helperItem = BLE?.CreateCoordinatesForBLEDevice(project);

                                    UART_Responses.Add(await BLE?.WriteCoordinatesAsync(helperItem));

                                    this.project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.GPSPos_method;
                                }
                                else
                                {
                                    // When the value is 0x13, the project's own method decides
                                    // what is sent. A method not listed here sends nothing.
                                    switch (project.ClockOptions.PosMethod)
                                    {
                                        case ClockPosMethods.en_PosMethods.GPSPos_method:


                                            var helperItem = BLE?.CreateCoordinatesForBLEDevice(project);

                                            UART_Responses.Add(await BLE?.WriteCoordinatesAsync(helperItem));

                                            this.project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.GPSPos_method;
                                            break;

                                        // EN60870 sends coordinates just like GPS and is also
                                        // stored as GPS afterwards.
                                        case ClockPosMethods.en_PosMethods.EN60870:
                                            var helperItem1 = BLE?.CreateCoordinatesForBLEDevice(project);
                                            UART_Responses.Add(await BLE?.WriteCoordinatesAsync(helperItem1));
                                            this.project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.GPSPos_method;
                                            break;

                                        case ClockPosMethods.en_PosMethods.PLZ_method:
                                            int helperOrt = project.ClockOptions.ZIPIndex;
                                            byte helperLand = (byte)this.project.ClockOptions.GetLaenderIndex(this.project.ClockOptions.Country);

                                            UART_Responses.Add(await BLE?.WritePLZAndCountryAsync(helperOrt, helperLand));
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                break;
                            // These two cases send the same summer time and language values as the
                            // settings group, but on their own and without checking availability.
                            case Models.Converter.TransceiveDefines.TransferEnum.SommerWinterRegel:
                                UART_Responses.Add(await BLE?.WriteSommerWinterAsync((byte)project.ClockOptions.SummerTime));
                                break;
                            case Models.Converter.TransceiveDefines.TransferEnum.UhrenSprache:
                                UART_Responses.Add(await BLE?.WriteLanguageAsync((byte)project.ClockOptions.Language));
                                break;

                            // Unlike the settings group, this case sends both impulse times
                            // without checking the UI type.
                            case Models.Converter.TransceiveDefines.TransferEnum.RCOptions:
                                {
                                    var impulseTimes = System.BitConverter.GetBytes((short)project.ClockSettings.clockOptions.RückfahrimpulsTime);
                                    UART_Responses.Add(await BLE?.WriteReturnImpulsAsync(impulseTimes));
                                    var shutterImpulseTimes = System.BitConverter.GetBytes((short)project.ClockSettings.clockOptions.AbfahrdauerTime);
                                    UART_Responses.Add(await BLE?.WriteShutterImpulsAsync(shutterImpulseTimes));
                                }
                                break;
                            default:
                                break;
                        }

                    }


                    //Testen ob alle Responses success sind
                    if (UART_Responses.Any(x => x.IsSuccessful == false))
                    {
                        BLEPopUp.BLEResult = AppLanguages.AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed;

                        // The failure result stays on screen for 60 seconds before the page
                        // closes, against 1 second for success.
                        BLEPopUp.ClosePageAfter(60, true);

                        IsSendingSuccessfull = false;
                    }
                    else
                    {
                        // Sent only when all recorded responses succeeded, including the case
                        // where the user cancelled after the last group had already been
                        // processed.
                        await BLE?.WriteBluetoothTransferComplete();

                        // If cancelled at that point, the popup result is not set and the method
                        // still returns false.
                        if (TransferCanceled == false)
                        {
                            BLEPopUp.BLEResult = AppLanguages.AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull;
                            BLEPopUp.ClosePageAfter(1, true);
                            IsSendingSuccessfull = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception thrown during the transfer is handled like a failed response, with
                // the same popup text and 60-second close.
                BLEPopUp.BLEResult = AppLanguages.AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed;
                BLEPopUp.ClosePageAfter(60, true);

                IsSendingSuccessfull = false;
            }
            finally
            {
                // Disposed on every path through the try block, after its close timer has been
                // started.
                BLEPopUp?.Dispose();
            }
            // Reached after both normal completion and a caught exception, so the active flag set
            // before the popup is cleared in both cases.
            IsBLEActive = false;

            return IsSendingSuccessfull;
        }
    }
}
