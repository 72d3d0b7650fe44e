/*
 * Handles the Bluetooth LE side of the project view model. It reacts to GATT service and
 * characteristic discovery events, scans for and connects to a clock that matches the project's
 * product filter, and reads the clock's settings back into the project. Discovery events store the
 * UART and device-information characteristics on the shared BLE object. Once UART is ready, a
 * main-thread handler configures an unconfigured device and then either runs the PIN-code path or
 * reads the device. ReadTask wraps the full read and either saves the project or disconnects and
 * returns to the start page. BLE, the cancellation token sources and IsUserChoicePopAlreadyOpen
 * are state shared across these methods, and DisconnectBLEDevice tears the connection down and
 * sets BLE to null.
 */
using Acr.UserDialogs;
using AppLanguages.AppResources;
using AppLanguages.AppResources.Notifications.NFC;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Plugin.LocationSettingsPlugin;
using Plugin.NFCDataTransfer;
using Save_n_carry.Models;
using Save_n_carry.Models.Astro;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.NFC;
using Save_n_carry.Models.Project;
using static Save_n_carry.Models.Project.Optionen;
using Save_n_carry.Views.BluetoothLE;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Xamarin.Forms;
using Plugin.BLE_ProductDefines;
using static Plugin.Clocks.ClockChannelFunctions;
using static Plugin.BLE_ProductDefines.BLEProductDefines;
using static Save_n_carry.Models.BluetoothLE.BLEDevice;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
        #region Attach Events

        #region BLE Events
        /// <summary>
        /// Routes each discovered characteristic by its UUID onto the matching slot of BLE. For RX,
        /// TX and hardware revision, the first characteristic seen is kept and later events for the
        /// same UUID return early, so RX is subscribed only once. Software revision and serial
        /// number are overwritten on every event and read again each time. UUIDs that match none of
        /// the five branches are ignored.
        /// </summary>
        private void GattCharacteristicChangedEvent(object sender, EventArgs args)
        {
            if (sender == null) return;

            IGattCharacteristic characteristic = (IGattCharacteristic)sender;

            if (characteristic.Uuid.Equals(GattDefinesClass.UART_RX_GATT))
            {
                if (BLE.RXCharacteristic != null)
                    return;

                BLE.RXCharacteristic = characteristic;

                // Every notification payload on RX is passed to the BLE UART receiver, which is
                // where device responses enter the read path. The null-conditional call drops any
                // data that arrives after DisconnectBLEDevice has set BLE to null.
                characteristic.RegisterAndNotify(false, true).Subscribe(result =>
                {
                    BLE?.UART_RX_Reciever(result.Data);
                });
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.UART_TX_GATT))
            {
                if (BLE.TXCharacteristic != null)
                    return;

                BLE.TXCharacteristic = characteristic;
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.SOFTWARE_REVISION))
            {
                BLE.SoftwareRevisionCharacteristic = characteristic;

                BLE?.ReadSoftwareRevision();
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.HARDWARE_REVISION))
            {
                if (BLE.HardwareRevisionCharacteristic != null)
                    return;

                BLE.HardwareRevisionCharacteristic = characteristic;
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.SERIAL_NUMBER))
            {
                BLE.SerialNumberCharacteristic = characteristic;

                BLE?.ReadSerialNumber();
            }
        }

        /// <summary>
        /// Asks BLE to fetch the characteristics of each discovered service, identified by the
        /// service UUID; a null sender is ignored.
        /// </summary>
        private void GattServiceChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            IGattService service = (IGattService)sender;

            BLE?.GetGattCharacteristics(service.Uuid);
        }

        private void DFUServiceChangedEvent(object sender, EventArgs e)
        {
        }

        private void DeviceInformationServiceChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            // Requests only the software revision and serial number characteristics of the device
            // information service; hardware revision is not requested here.
            BLE?.GetKnownCharacteristic(GattDefinesClass.DEVICE_INFORMATION_SERVICE, GattDefinesClass.SOFTWARE_REVISION, GattDefinesClass.SERIAL_NUMBER);
        }

        private void SoftwareRevisionChangedEvent(object sender, EventArgs e)
        {
        }

        private void SerialNumberChangedEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the main thread because it updates the bound UhrenName property and awaits flows
        /// that show dialogs. The order of steps matters. An unconfigured device is first given its
        /// type from the project's transfer settings. Then either the PIN-code initialization runs,
        /// optionally followed by writing the project to the device, or the device is simply read.
        /// Remote projects always take the read path.
        /// </summary>
        private void UART_IsReadyEvent(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (BLEDeviceToConnectTo.IsUnconfigurated)
                {
                    var result = await BLE?.CreateAndSetDeviceType(project.ClockSettings.transferTechnology.OEM_ClockID,
                        (int)project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType,
                        Convert.ToByte(project.ClockSettings.transferTechnology.OEM_Hybrid_ClockType));

                    if (result.IsSuccessful)
                    {
                        try
                        {
                            // After a successful configuration, the asterisk marker is removed
                            // from the stored name before the connected title is built; for
                            // example, "*Clock" becomes "Clock". If the name is null, Replace
                            // throws, the exception is caught and logged, and the title stays
                            // unchanged.
                            project.BLEDeviceName = project.BLEDeviceName.Replace("*", string.Empty);
                            UhrenName = Localization.Connected + ": " + project.BLEDeviceName;
                        }
                        catch (Exception)
                        {
                            System.Console.WriteLine("Error getting BLEDevicename after configuration");
                        }
                    }
                }

                if (BTKonfiguration.CheckIfKonfigurationIsNecessary(BLEDeviceToConnectTo) && !IsRemoteProject)
                {
                    await InitDevicesWithPinCode(BLEDeviceToConnectTo, ReadDeviceAtStart);

                    if (WriteAfterConnect)
                    {
                        await WriteProjectToBLEDevice();
                    }
                }
                else
                {
                    await ReadDevice(ReadDeviceAtStart, BLEDeviceToConnectTo);
                }

                // Cleared only after the whole configure-and-read sequence has been awaited, not
                // when the handler starts.
                IsUserChoicePopAlreadyOpen = false;
            });
        }

        /// <summary>
        /// Declared async void because it is an event handler, so exceptions from
        /// DisconnectBLEDevice are not returned to the code that raised the event. For remote
        /// projects this handler does nothing.
        /// </summary>
        private async void DisconnectEvent(object sender, EventArgs e)
        {
            if (!project.IsRemoteProject)
            {
                KillClosePopupPageToken();
                await DisconnectBLEDevice();
            }
        }

        private void PerformRemoteDFUUpdateChanged(object sender, EventArgs e)
        {
            // Unhooks the BLE events when a remote firmware update is signalled, so this view
            // model stops reacting to that connection's events.
            Detach_BLEEvents();
        }

        /// <summary>
        /// For remote projects, any change in adapter state pops the current page off the
        /// navigation stack. Local projects ignore the change here.
        /// </summary>
        private async void CoreBLE_BLEAdapterStateChanged(object sender, EventArgs e)
        {
            if (project.IsRemoteProject)
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true only when the device was read and the project was saved. Note the inverted
        /// sense of the inner call: ReadBLEDeviceAsyncAndFillProject returns true for a cancelled
        /// or failed read. In that case, or when the connection token was already cancelled, the
        /// device is disconnected, the app goes back to the start page and false is returned.
        /// </summary>
        private async Task<bool> ReadTask()
        {
            if (CancelAsyncConnectionToken.Token.IsCancellationRequested)
            {
                if (BLE != null)
                {
                    await BLE.DisconnectAndClear();
                }

                GoBackToStartPage();

                return false;
            }

            if (await ReadBLEDeviceAsyncAndFillProject())
            {
                await Task.Delay(100);

                if (BLE != null)
                {
                    await BLE.DisconnectAndClear();
                }

                GoBackToStartPage();

                return false;
            }

            // Saving happens only on the success path, so a cancelled or partial read never
            // overwrites the stored project.
            await SaveNLoad.SaveData(project);

            return true;
        }


        /// <summary>
        /// Reads, in a fixed order, every setting the clock model supports and writes it into
        /// project. Many reads add a TransferResult. Cancellation is polled between reads through
        /// IsTransferCanceled, which the popup's close and cancel events and a lost connection set;
        /// once it is seen, the method returns true at once. The final return is true on cancel, on
        /// any recorded failure or on an exception, and false on full success.
        /// </summary>
        private async Task<bool> ReadBLEDeviceAsyncAndFillProject()
        {
            IsBLEActive = true;

            await Task.Delay(200);

            bool IsTransferCanceled = false, IsTransferFinished = false;

            // The using declaration disposes the popup when the method leaves scope, and that
            // includes every early return on cancellation.
            using var BLEPopUp = new BLETransceivePopUpPageV2();

            try
            {
                List<TransferResult> TransferResults = new List<TransferResult>();

                // Closing the popup also cancels the shared ClosePopUpPageToken. Calling Cancel on
                // a token source that has already been disposed throws; that exception is caught
                // and logged, so the transfer is still marked cancelled.
                BLEPopUp.CloseEvent += (sender, args) =>
                {
                    IsTransferCanceled = true;
                    try
                    {
                        ClosePopUpPageToken.Cancel();
                    }
                    catch (Exception)
                    {
                        System.Console.WriteLine("No Token source left");
                    }
                };

                BLEPopUp.CancelEvent += (sender, args) =>
                {
                    IsTransferCanceled = true;
                };

                // A connection state change that leaves BLE not connected, or BLE null, marks the
                // transfer cancelled, and the next check ends the read.
                BLE.ConnectionStateChanged += (sender, args) =>
                {
                    if (BLE?.IsConnected != true)
                    {
                        IsTransferCanceled = true;

                        return;
                    }
                };

                //We don't need Astro Data if it's a remoteproject

                if (!IsRemoteProject)
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    // For astro clocks, the coordinates are read first and then replaced by the
                    // entry found in the ZIP table, so the final position method is ZIP. Only the
                    // coordinate read's success is recorded as the astro data result.
                    if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
                    {
                        var result = await BLE?.ReadCoordinatesAsync();
                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_AstroData, IsSuccessfull = result.TransferSuccessful });
                        project.ClockOptions.Longitude = result.Longitude;
                        project.ClockOptions.Latitude = result.Latitude;
                        project.ClockOptions.GMT = result.GMT;
                        project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.Coordinates;

                        // The ZIP table for the device's table version is loaded first, because
                        // the country list and ZIP lookup below index into it.
                        PLZKoordinatenDatenbank.LoadPLZTable(await BLE?.ReadPLZVersionAsync());

                        var read_result = await BLE?.ReadPLZAndCountryAsync();
                        string currentCountry = PLZKoordinatenDatenbank.CurrentPLZLanderList[read_result.CountryIndex];
                        // The lookup receives the device ZIP index plus one; for example, device
                        // index 41 looks up entry 42. The country is passed as the first two
                        // characters of its list entry.
                        var current_cords = PLZKoordinatenDatenbank.GetPLZDataForIndexAndCountry(read_result.ZipIndex + 1, currentCountry.Substring(0, 2));

                        project.ClockOptions.ZIPString = current_cords.PLZ;
                        project.ClockOptions.ZIPIndex = current_cords.PLZIndex;
                        project.ClockOptions.Country = current_cords.Land;
                        project.ClockOptions.Longitude = current_cords.Laenge;
                        project.ClockOptions.Latitude = current_cords.Breite;
                        project.ClockOptions.GMT = current_cords.GMT;
                        project.ClockOptions.PosMethod = ClockPosMethods.en_PosMethods.ZIP;
                    }

                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    // The summer time read adds no TransferResult, so its outcome does not affect
                    // the final success check.
                    SummerTimes.en_SummerTimes summerTime = (SummerTimes.en_SummerTimes)await BLE?.ReadSummerTimesAsync();
                    project.ClockOptions.SummerTime = summerTime;

                    if (project.ClockSettings.clockOptions.DisplaybeleuchtungAvailable)
                    {
                        if (IsTransferCanceled)
                        {
                            return IsTransferCanceled;
                        }

                        // The display light time is changed only when the read succeeds, but a
                        // failed read is still recorded.
                        var result = await BLE?.ReadDisplayTimeAsync();

                        if (result.IsSuccessful)
                        {
                            project.ClockSettings.clockOptions.DisplayBeleuchtungTime = (int)result.ResultObject;
                        }

                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_DisplayLight, IsSuccessfull = result.IsSuccessful });
                    }

                    if (project.ClockSettings.clockOptions.IsAstroBlockingAvailable)
                    {
                        if (IsTransferCanceled)
                        {
                            return IsTransferCanceled;
                        }

                        var result = await BLE?.ReadBlockingTimeAsync();

                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_AstroBlocking, IsSuccessfull = result.IsSuccessful });

                        if (result.IsSuccessful)
                        {
                            AstroBlockingStructClass resultObj = ((AstroBlockingStructClass)result.ResultObject);
                            project.ClockSettings.clockOptions.SperrzeitMorgens = resultObj.AstroBlockingMorning;
                            project.ClockSettings.clockOptions.SperrzeitAbends = resultObj.AstroBlockingEvening;
                        }
                    }

                    if (project.ClockSettings.clockOptions.IsExternalInputAvailable)
                    {
                        // Channel i is read with byte index i. Only indexes 0 to 3 are mapped to
                        // ExtInput_Ch1 to ExtInput_Ch4; with a higher channel count the extra
                        // channels are read but not stored. Each channel's active state is read
                        // before the cancellation check, and its configuration is read after it.
                        for (int i = 0; i < project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
                        {
                            bool ExtInputActiveState = await BLE?.ReadExtInputActiveAsync((byte)i);

                            if (IsTransferCanceled)
                            {
                                return IsTransferCanceled;
                            }

                            var result = await BLE?.ReadExtInputConfigurationAsync((byte)i);

                            TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_ExtInput, IsSuccessfull = result.IsSuccessful });

                            ExtInputChannel extInputChannel = (ExtInputChannel)result.ResultObject;

                            // When the configuration object is null, its result is still recorded
                            // but the existing channel object is kept.
                            if (extInputChannel == null)
                                continue;

                            switch (i)
                            {
                                case 0:
                                    {
                                        project.ClockSettings.clockOptions.ExtInput_Ch1 = extInputChannel;
                                        project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive = ExtInputActiveState;

                                        break;
                                    }
                                case 1:
                                    {
                                        project.ClockSettings.clockOptions.ExtInput_Ch2 = extInputChannel;
                                        project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive = ExtInputActiveState;

                                        break;
                                    }
                                case 2:
                                    {
                                        project.ClockSettings.clockOptions.ExtInput_Ch3 = extInputChannel;
                                        project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive = ExtInputActiveState;
                                        break;
                                    }
                                case 3:
                                    {
                                        project.ClockSettings.clockOptions.ExtInput_Ch4 = extInputChannel;
                                        project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive = ExtInputActiveState;

                                        break;
                                    }
                            }

                        }
                    }

                    // RC clocks get three reads in this order: return impulse, shutter impulse and
                    // output mode. Each value is stored only when its read succeeds, and every
                    // outcome is recorded.
                    if (project.ClockSettings.clockFunctions.IsRCClock)
                    {
                        if (IsTransferCanceled)
                        {
                            return IsTransferCanceled;
                        }

                        UARTResponseClass result = await BLE?.ReadReturnImpulsAsync();

                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_ReturnImpuls, IsSuccessfull = result.IsSuccessful });

                        if (result.IsSuccessful)
                        {
                            project.ClockSettings.clockOptions.RückfahrimpulsTime = (int)result.ResultObject;
                        }

                        if (IsTransferCanceled)
                        {
                            return IsTransferCanceled;
                        }
                        UARTResponseClass result1 = await BLE?.ReadShutterImpulsAsync();

                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_ShutterImpuls, IsSuccessfull = result1.IsSuccessful });

                        if (result1.IsSuccessful)
                        {
                            project.ClockSettings.clockOptions.AbfahrdauerTime = (int)result1.ResultObject;
                        }

                        if (IsTransferCanceled)
                        {
                            return IsTransferCanceled;
                        }
                        UARTResponseClass result2 = await BLE?.ReadIsJalousieAsync();

                        TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_RCOutputMode, IsSuccessfull = result2.IsSuccessful });

                        if (result2.IsSuccessful)
                        {
                            project.ClockSettings.clockOptions.RCOutputMode = (RCOutputModeClass.en_OutputModes)result2.ResultObject;
                        }
                    }
                }

                // For these clock types, the astro flag of each channel is read one at a time. A
                // matching entry in ChannelFunctions is set to Astro or Normal. These reads add no
                // TransferResult.
                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                {
                    // The loop bound is Channels cast to byte; for example, a value of 4 reads
                    // channel indexes 0 to 3.
                    for (byte i = 0; i < (byte)project.ClockSettings.Channels; i++)
                    {
                        UARTResponseClass result = await BLE?.ReadSystemAstroAsync(i);

                        if (result.IsSuccessful)
                        {
                            IsAstroHelperClass resultIsAstro = (IsAstroHelperClass)result.ResultObject;

                            ClockChannelFunctions isAstroChannel = project.ClockSettings.clockFunctions.ChannelFunctions.FirstOrDefault(f => f.Channel == (Channels)i);
                            if (isAstroChannel != null)
                                isAstroChannel.CurrentFunction = resultIsAstro.IsAstro ? Available_Functions.Astro : Available_Functions.Normal;
                        }
                    }
                }

                if (IsTransferCanceled)
                {
                    return IsTransferCanceled;
                }

                int usedSWTs = await BLE?.ReadUsedSWTsAsync();

                if (IsTransferCanceled)
                {
                    return IsTransferCanceled;
                }

                // The SWT set index is written as 0 before the list is read, whether or not any
                // entries are in use.
                await BLE?.WriteSWTSetIndexAsync(0);


                // The read list replaces UserSWTList only when it contains entries. When it is
                // empty, or the device reports zero used entries, CheckAndChooseCorrectListMethod
                // is called instead.
                if (usedSWTs > 0)
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    var result = await BLE?.ReadSWTsAsync(project, usedSWTs, project.ClockSettings.Channels);

                    TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_SWTList, IsSuccessfull = result.Item2.IsSuccessful });

                    if (result.Item1.Count > 0)
                    {
                        project.UserSWTList.Clear();
                        result.Item1.ForEach(s => project.UserSWTList.Add(s));
                    }
                    else
                    {
                        CheckAndChooseCorrectListMethod();
                    }

                }
                else
                {
                    CheckAndChooseCorrectListMethod();
                }

                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                {
                    // After the list is read, each channel whose entries are flagged as astro
                    // (Item3) is switched to Astro. This can override a Normal value set by the
                    // per-channel read above; this loop never switches a channel back to Normal.
                    var Functions = SWTModel.CheckSWTListForAstroFunctions(project);

                    foreach (var foundFunction in Functions)
                    {
                        int channelValue = foundFunction.Item2;

                        if (foundFunction.Item3)
                        {
                            //get correct channel and change function to astro!

                            project.ChangeCurrentFunctionForChannel((Channels)channelValue, Available_Functions.Astro);
                        }
                    }
                }

                // The operating mode is read only for the three listed device IDs, and only when
                // the OEM is DE and the clock type is termin_battery or termin_230.
                if (project.ClockSettings.transferTechnology.OEM_ID == BLEProductDefines.en_oem_id.DE)
                {
                    if (project.ClockSettings.transferTechnology.OEM_ClockType == BLEProductDefines.en_Clock_type.termin_battery ||
                        project.ClockSettings.transferTechnology.OEM_ClockType == BLEProductDefines.en_Clock_type.termin_230)
                    {
                        if (project.ClockSettings.transferTechnology.OEM_ClockID == (int)BLEProductDefines.en_Device_ids.SC44PLUS_05 ||
                            project.ClockSettings.transferTechnology.OEM_ClockID == (int)BLEProductDefines.en_Device_ids.SC44PLUS_9999 ||
                            project.ClockSettings.transferTechnology.OEM_ClockID == (int)BLEProductDefines.en_Device_ids.SC44PLUS_28)
                        {
                            if (IsTransferCanceled)
                            {
                                return IsTransferCanceled;
                            }

                            TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_OperatingMode, IsSuccessfull = await ReadOperationModeAfterConnect() });
                        }
                    }
                }

                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Random) || project.ClockSettings.clockOptions.IsRandomAvailable)
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    // Convert.ToBoolean maps 0 to false and any other integer to true; for
                    // example, 1 gives true. The value is mirrored into OPModeBinding, and no
                    // TransferResult is recorded for it.
                    int result = await BLE?.ReadRandomAsync();
                    project.ClockOptions.Random = Convert.ToBoolean(result);

                    OPModeBinding.IsRandomActive = project.ClockOptions.Random;
                }

                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Zyklus1))
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    // Cycle indexes 0 to 3 correspond to Cycle1 to Cycle4. The on and off times
                    // are converted to seconds; for example, 1 h 30 min 15 s gives 3600 + 1800 +
                    // 15 = 5415.
                    var result = await BLE?.ReadCycleAsync(0);

                    TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_Cycle1, IsSuccessfull = result.TransferSuccessful });

                    ZyklusStruct zyklusZeitten = new ZyklusStruct(result.Cycle_Enabled,
                        (result.On_Hour * 3600) + (result.On_Minute * 60) + result.On_Second,
                        (result.Off_Hour * 3600) + (result.Off_Minute * 60) + result.Off_Second, true);
                    project.ClockOptions.Cycle1 = zyklusZeitten;
                }

                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Zyklus2))
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    var result = await BLE?.ReadCycleAsync(1);

                    TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_Cycle2, IsSuccessfull = result.TransferSuccessful });

                    ZyklusStruct zyklusZeitten = new ZyklusStruct(result.Cycle_Enabled,
                        (result.On_Hour * 3600) + (result.On_Minute * 60) + result.On_Second,
                        (result.Off_Hour * 3600) + (result.Off_Minute * 60) + result.Off_Second, true);
                    project.ClockOptions.Cycle2 = zyklusZeitten;
                }

                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Zyklus3))
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    var result = await BLE?.ReadCycleAsync(2);

                    TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_Cycle3, IsSuccessfull = result.TransferSuccessful });

                    ZyklusStruct zyklusZeitten = new ZyklusStruct(result.Cycle_Enabled,
                        (result.On_Hour * 3600) + (result.On_Minute * 60) + result.On_Second,
                        (result.Off_Hour * 3600) + (result.Off_Minute * 60) + result.Off_Second, true);
                    project.ClockOptions.Cycle3 = zyklusZeitten;
                }

                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Zyklus4))
                {
                    if (IsTransferCanceled)
                    {
                        return IsTransferCanceled;
                    }

                    var result = await BLE?.ReadCycleAsync(3);

                    TransferResults.Add(new TransferResult() { TransferItem = ProjectTransferEnum.en_Cycle4, IsSuccessfull = result.TransferSuccessful });

                    ZyklusStruct zyklusZeitten = new ZyklusStruct(result.Cycle_Enabled,
                        (result.On_Hour * 3600) + (result.On_Minute * 60) + result.On_Second,
                        (result.Off_Hour * 3600) + (result.Off_Minute * 60) + result.Off_Second, true);
                    project.ClockOptions.Cycle4 = zyklusZeitten;
                }

                // ReadTimeFromDeviceAndSetUI runs only for clocks that report no display.
                if (!project.ClockSettings.clockOptions.DisplayAvailabe)
                {
                    await ReadTimeFromDeviceAndSetUI();
                }

                //Transfer finish successfull ?
                if (!IsTransferCanceled)
                {
                    // All() is true for an empty list, so a model that records no results counts
                    // as successful. Only this path closes the popup after 0 and refreshes the SWT
                    // lists.
                    if (TransferResults.All(f => f.IsSuccessfull == true))
                    {
                        //Successfull Transfer! close popup page
                        BLEPopUp.BLEResult = NFCDialog.cb_Result_Successfull;

                        BLEPopUp.ClosePageAfter(0);

                        BLEPopUp.ActivityIndicatorIsRunning = false;

                        UpdateSWT_Lists(true);
                    }
                }

                //Transfer failed --> do most error handling stuff in here!
                if (IsTransferCanceled || TransferResults.Any(f => f.IsSuccessfull == false))
                {
                    #region TransferFailedHandling
                    // Collects the enum name of each failed item, one per line. If the transfer
                    // was only cancelled and no read failed, the alert text is empty.
                    string Error = string.Empty;

                    TransferResults.ForEach(f =>
                    {
                        if (!f.IsSuccessfull)
                            Error += f.TransferItem.ToString() + "\n";
                    });

                    await Application.Current.MainPage.DisplayAlert("Read error", Error, "Ok");

                    // Forcing true here makes ReadTask treat a failed read exactly like a
                    // cancellation.
                    IsTransferCanceled = true;

                    BLEPopUp.BLEResult = NFCDialog.cb_Result_Failed;
                    BLEPopUp.ClosePageAfter(60);

                    BLEPopUp.ActivityIndicatorIsRunning = false;

                    #endregion
                }
            }
            catch (Exception)
            {
                // Any exception counts as a failed transfer. It shows no alert but sets the same
                // failed popup state and leads to the true return.
                IsTransferCanceled = true;
                BLEPopUp.BLEResult = NFCDialog.cb_Result_Failed;
                BLEPopUp.ClosePageAfter(60);

                BLEPopUp.ActivityIndicatorIsRunning = false;
            }

            IsTransferFinished = true;

            // The awaited background task loops while the popup reports IsBusy and then hides the
            // loading indicator. IsBLEActive is cleared only after that.
            await Task.Factory.StartNew(() =>
            {
                while (BLEPopUp.IsBusy)
                {
                    Task.Delay(100);
                }

                UserDialogs.Instance.HideLoading();
            });

            IsBLEActive = false;

            return IsTransferCanceled;
        }

        /// <summary>
        /// Packs the operating mode into two bytes for the device. val is 1 whenever SWT mode is
        /// active. val2 is 1 only when random mode is both available and active. Examples: SWT
        /// active with random available but off gives (1, 0); SWT inactive gives (0, 0) regardless
        /// of random.
        /// </summary>
        private (byte, byte) ConvertOPModeForDevice()
        {
            //group 2: [val2] extended features available use all
            /*
             *              * 1 = OPMode Random active
             *              * <no value> = OPMode Random inactive
             */

            byte val = 0;
            byte val2 = 0;

            if (OPModeBinding.IsSWTActive)
            {
                if (OPModeBinding.IsRandomAvailable)
                {
                    val = 1;

                    if (OPModeBinding.IsRandomActive)
                    {
                        val2 = 1;
                    }
                }
                else
                    val = 1;
            }

            return (val, val2);
        }

        /// <summary>
        /// Disposes any previous BLE object, lets the user choose a device, stores it for the
        /// UART-ready handler and then connects. Returns false when no device was chosen or the
        /// connection failed. ReadDeviceAtStart is set to false, so the UART-ready handler passes
        /// false on to InitDevicesWithPinCode and ReadDevice.
        /// </summary>
        private async Task<bool> ScanAndConnectToDevice()
        {
            if (BLE != null)
            {
                BLE.Dispose();
            }

            ReadDeviceAtStart = false;

            BLEDeviceStruct Device = await ScanForBLEDevicesWithFilter();

            if (Device.BLEDevice == null)
                return false;

            BLEDeviceToConnectTo = Device;

            if (await ConnectToBLEDeviceAndSubscribeAsync(Device) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Returns an empty BLEDeviceStruct when adapter monitoring reports false or the scan page
        /// returns null. The filter restricts the scan to the app's OEM and the project's clock
        /// type, clock ID and hybrid types.
        /// </summary>
        private async Task<BLEDeviceStruct> ScanForBLEDevicesWithFilter()
        {
            if (await CoreBLE.MonitorAdapterStateAsync() == false)
                return new BLEDeviceStruct();

            BLEDeviceStruct filter = new BLEDeviceStruct()
            {
                OEM_ID = (int)OEMModel.OEMApp,
                DeviceType = (int)project.ClockSettings.transferTechnology.OEM_ClockType,
                Device_ID = project.ClockSettings.transferTechnology.OEM_ClockID,
                Hybrid_DeviceType_ID = (int)project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType,
                Hybrid_ClockType = project.ClockSettings.transferTechnology.OEM_Hybrid_ClockType
            };

            // The flag stays set while the scan page is open, and that page receives
            // ClosePopUpPageToken's token.
            IsUserChoicePopAlreadyOpen = true;
            BLEDeviceStruct Device = await DisplayActionModel.CreateBLEScanPage(ClosePopUpPageToken.Token, filter);
            IsUserChoicePopAlreadyOpen = false;

            if (Device == null)
                return new BLEDeviceStruct();

            return Device;
        }

        /// <summary>
        /// Creates a new BLEDevice and attaches the events before connecting, so that discovery
        /// events raised during the connection reach the handlers above. After the connect call, a
        /// 100 ms timer calls CheckAndFireUARTReadyEvent until it returns false. The timer is
        /// started whatever the connection result.
        /// </summary>
        private async Task<bool> ConnectToBLEDeviceAndSubscribeAsync(BLEDeviceStruct DeviceToConnectTo)
        {
            IsBLEActive = true;

            BLE = new BLEDevice(DeviceToConnectTo);

            Attach_BLEEvents();

            UARTResponseClass result = await BLE?.ConnectToDeviceAndSubscribeAsyncWithPopUp(ClosePopUpPageToken);

            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                return CheckAndFireUARTReadyEvent();
            });

            IsBLEActive = false;

            return result.IsSuccessful;
        }

        /// <summary>
        /// Timer callback: returning true keeps the 100 ms timer running and returning false stops
        /// it. It returns false once the GATT UART is ready or UART is subscribed, and also when
        /// the BLE calls throw, for example after BLE has been set to null. Otherwise it returns
        /// true and polls again.
        /// </summary>
        private bool CheckAndFireUARTReadyEvent()
        {
            try
            {
                if (BLE.CheckIfGattUARTIsReady())
                    return false;


                if (BLE.IsUARTSubscribed)
                    return false;

                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Disconnects, detaches the events and sets BLE to null, so later BLE?. calls do nothing.
        /// The status becomes Disconnected even when there was no BLE object to disconnect.
        /// </summary>
        public async Task DisconnectBLEDevice()
        {
            if (BLE != null)
            {
                await BLE?.DisconnectAndClear();
                Detach_BLEEvents();

                BLE = null;
                UhrenName = Localization.Disconnected ?? "";
            }

            BLEConnectionStatus = ConnectionStatus.Disconnected; // Interne status für close aktuallisieren
        }
        #endregion
    }
}
