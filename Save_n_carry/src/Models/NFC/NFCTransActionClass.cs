/*
 * Writes a project to an NFC tag and reads one back into a new project, using the NFCDataTransfer
 * plugin and two popup pages in turn. Both public methods pass the ChangeEvents instance to
 * NFCDefines, set the list of offered passwords and start the plugin. Each then awaits a spin loop
 * until an event handler clears WaitingForNFCAction, which a connection change does. A second spin
 * loop waits on WaitingForTransferToComplete, which the completion handler clears. Touches on a
 * popup's cancel element and the back button go through CancelNFCPopUps, which clears both flags
 * and sets CancelNFCAction. The clock matched from the tag's password is kept in clock, and its
 * name reaches the transceive popup through _ClockNameChanged.
 */
namespace Save_n_carry.Models.NFC
{
    using Plugin.NFCDataTransfer;
    using Plugin.NFCDataTransfer.Shared;
    using Plugin.NFCDataTransfer.Shared.ChangeEventEnums;
    using ReactiveUI;
    using Save_n_carry.Models.Project;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using static Plugin.NFCDataTransfer.Shared.NFCData;
    using Save_n_carry.Views.NFCViews;
    using Save_n_carry.Views.BluetoothLE;
    using Save_n_carry.Models.DisplayActionModel;
    using AppLanguages;
    using Save_n_carry.Models.ScreenSize;
    using Plugin.Clocks;
    using static Save_n_carry.Models.Project.Clocks;
    using Save_n_carry.Models.Converter;
    using static Save_n_carry.Models.Converter.TransceiveDefines;
    using static Save_n_carry.Models.Project.Optionen;

    public class NFCTransActionClass : IDisposable
    {
        /// <summary>
        /// Starts true and is cleared by ConnectionStateChangedEvent or CancelNFCPopUps. While it
        /// is true, the spin loop behind the description popup keeps running. The volatile backing
        /// field lets that background loop see writes made by event handlers.
        /// </summary>
        private bool WaitingForNFCAction { get => _waitingForNFCAction; set => _waitingForNFCAction = value; }
        private volatile bool _waitingForNFCAction = true;
        /// <summary>
        /// Starts true and is cleared by the completion handler of either transfer or by
        /// CancelNFCPopUps. It is the only exit condition of the second spin loop behind the
        /// transceive popup.
        /// </summary>
        private bool WaitingForTransferToComplete { get => _waitingForTransferToComplete; set => _waitingForTransferToComplete = value; }
        private volatile bool _waitingForTransferToComplete = true;

        /// <summary>
        /// Set only in CancelNFCPopUps. When true after the description popup, the transceive stage
        /// is skipped; WriteNFCAsync then returns false and ReadNFCAsync does not decode.
        /// </summary>
        private bool CancelNFCAction = false;

        /// <summary>
        /// Set by ClockFoundFromPasswordEvent to the AvailableClocks entry whose NFC password
        /// matches the reported one, or to null when none matches. ReadNFCAsync decodes data only
        /// when it is non-null.
        /// </summary>
        private IClockSettings clock { get; set; }

        /// <summary>
        /// The one ChangeEvents instance this class subscribes to. It is assigned to
        /// NFCDefines.changeEvents before each transfer is started, and its CancelNFCTransfer
        /// property is written to cancel.
        /// </summary>
        private ChangeEvents myEvents = new ChangeEvents();

        /// <summary>
        /// Text shown as the connected clock in the transceive popup. It holds either the matched
        /// clock's name or the wrong-time-switch text.
        /// </summary>
        private string ClockNameForUI;
        /// <summary>
        /// Raised with the new ClockNameForUI as sender, so an open transceive popup can replace
        /// its label after it has been created.
        /// </summary>
        private event EventHandler _ClockNameChanged;

        /// <summary>
        /// Non-null only while the description popup is open. TouchedScreenEvent checks it before
        /// _TransceivePage to find the cancel element.
        /// </summary>
        private NFCDescriptionPage _DescriptionPage;
        /// <summary>
        /// Non-null only while the transceive popup is open. TouchedScreenEvent uses it only when
        /// no description popup is set.
        /// </summary>
        private BLETransceivePopUpPageV2 _TransceivePage;

        /// <summary>
        /// Returns false when NFC is unsupported (after a demonstration alert) or when the user
        /// cancels in the description popup. Otherwise it returns true once the transceive popup is
        /// done; NFCTransferSuccessful only changes how long the result stays on screen, not the
        /// return value.
        /// </summary>
        public async Task<bool> WriteNFCAsync(UserProject project, List<CheckItem> ListOfTransferItems)
        {
            if (CrossNFCDataTransfer.IsSupported == true)
            {
                // Assigned before StartNFCWrite, so that the events of this transfer arrive in
                // myEvents.
                NFCDefines.changeEvents = this.myEvents;

                NFCData.Transfer transfers = new NFCData.Transfer();

                #region TransferData and PasswordGeneration

                // Only checked items add flags, and Zufall moves on to the next item without
                // setting anything. For example, checked Schaltzeit and DatumZeit items set just
                // SWT and TimeDate.
                foreach (var item in ListOfTransferItems)
                {
                    if (item.Checked == true)
                    {
                        switch ((TransferEnum)item.ID)
                        {
                            case TransferEnum.Zufall:
                                continue;
                            case TransferEnum.Schaltzeit:
                                transfers.SWT = true;
                                break;
                            case TransferEnum.DatumZeit:
                                transfers.TimeDate = true;
                                break;
                            case TransferEnum.PosMethod:
                                transfers.PosMethod = true;
                                break;
                            case TransferEnum.SommerWinterRegel:
                                transfers.SummerwinterChange = true;
                                break;
                            case TransferEnum.UhrenSprache:
                                transfers.Language = true;
                                break;
                            // The settings item sets a group of flags, each gated by what the
                            // clock options report as available; SummerwinterChange is set
                            // whenever this item is checked.
                            case TransferEnum.Einstellungen:
                                #region Einstellungen
                                // PosMethod follows support for the sunrise-on/sunset-off switch
                                // type, the same test that later fills PosData.
                                if (project.ClockSettings.clockFunctions.Schalttypen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.on_at_sunrise_off_at_sunset))
                                {
                                    transfers.PosMethod = true;
                                }

                                if (project.ClockSettings.clockOptions.IsLanguageAvailable == true)
                                {
                                    transfers.Language = true;
                                }

                                transfers.SummerwinterChange = true;

                                if (project.ClockSettings.clockOptions.DisplaybeleuchtungAvailable == true)
                                {
                                    transfers.DisplayLight = true;
                                }

                                // Runtime and Shutterimpuls share one availability flag, as do
                                // JalousieRollladen and Returnimpuls below.
                                if (project.ClockSettings.clockOptions.IsAbfahrdauerAvailable == true)
                                {
                                    transfers.Runtime = true;
                                    transfers.Shutterimpuls = true;
                                }

                                if (project.ClockSettings.clockOptions.IsAstroBlockingAvailable == true)
                                {
                                    transfers.AstroBlocking = true;
                                }

                                if (project.ClockSettings.clockOptions.IsRueckfahrImpulsAvailable == true)
                                {
                                    transfers.JalousieRollladen = true;
                                    transfers.Returnimpuls = true;
                                }
                                #endregion
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (project.ClockSettings.transferTechnology.Technology == Plugin.Clocks.TransferTechnology.en_Transfertechnology.NFC)
                {
                    transfers.SWT = true; // Schaltzeiten immer mit übertragen, wenn die Uhr NFC kann.
                }

                var WriteData = TranscieveConverter.CreateDataArrayFromProject(project);

                // PosData keeps its defaults unless the clock supports sunrise/sunset switching;
                // in that case the GMT offset and coordinates are copied from the project options.
                NFCData.PosMethodFallback PosData = new NFCData.PosMethodFallback();

                if (project.ClockSettings.clockFunctions.Schalttypen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.on_at_sunrise_off_at_sunset))
                {
                    PosData.GMT = project.ClockOptions.GMT;
                    PosData.Latitude = project.ClockOptions.Latitude;
                    PosData.Longitude = project.ClockOptions.Longitude;
                }

                var WriteDataStruct = new NFCWriteDataStruct(WriteData, null, transfers, 19 /* Number of Projects in EEPROM*/, PosData);
                #endregion

                // The write offers only the target clock's password, while ReadNFCAsync offers the
                // passwords of every NFC clock.
                NFCData.ListOfAvailablePasswords = new List<PasswordAndNameClass>() {
                new PasswordAndNameClass(){ ClockName = project.ClockSettings.ClockName, PasswordID = (int)project.ClockSettings.transferTechnology.NFC_Password, Password = project.ClockSettings.transferTechnology.ConvertPasswortToString(project.ClockSettings.transferTechnology.NFC_Password) },
            };



                // Both locals are captured by the completion handler below and read after the
                // second wait loop.
                bool NFCTransferSuccessful = false;
                bool WaitForResultUI = true;

                // A transfer counts as successful only with a Successful result and a pin code
                // other than WrongPassword. Every non-null completion releases the second wait
                // loop, and a null sender leaves it waiting.
                myEvents.NFCTaskCompletedChanged += (s, e) =>
                {
                    if (s == null)
                    {
                        return;
                    }

                    if (myEvents.NFCResult == TransferResult.Successful)
                    {
                        if (myEvents.NFCPinCode != PinCodeEnum.WrongPassword)
                        {
                            WaitForResultUI = true;
                            NFCTransferSuccessful = true;
                            WaitingForTransferToComplete = false;
                        }
                    }

                    WaitingForTransferToComplete = false;
                };

                // Subscribed before StartNFCWrite and removed again after the transceive stage, so
                // the clock name can be set while the description popup is still showing.
                myEvents.NFCClockChanged += ClockFoundFromPasswordEvent;
                CrossNFCDataTransfer.Current.StartNFCWrite(OEMModel.myContext, WriteDataStruct);

                // Any non-null connection-state change ends the description popup's wait; see
                // ConnectionStateChangedEvent.
                myEvents.NFCConnectionChanged += ConnectionStateChangedEvent;
                //Show PopUp and wait until is disconnected
                using (NFCDescriptionPage popup = new NFCDescriptionPage(true))
                {
                    _DescriptionPage = popup;
                    myEvents.TouchedPositionEvent += TouchedScreenEvent;
                    myEvents.BackButtonPressedEvent += NFCCancelEvent;

                    // Busy-waits inside a started task until the connection handler or
                    // CancelNFCPopUps clears WaitingForNFCAction.
                    await Task.Factory.StartNew(() =>
                    {
                        do
                        {
                            //Warte auf User
                        } while (WaitingForNFCAction);
                    });

                    // The page is closed before the touch and back handlers are removed. Clearing
                    // _DescriptionPage lets TouchedScreenEvent fall through to _TransceivePage
                    // later.
                    await popup.ClosePage();

                    myEvents.TouchedPositionEvent -= TouchedScreenEvent;
                    myEvents.BackButtonPressedEvent -= NFCCancelEvent;
                    _DescriptionPage = null;
                }



                // A cancel during the description popup skips the transceive stage and ends with
                // false. In that case ClockFoundFromPasswordEvent stays subscribed.
                if (CancelNFCAction == false)
                {
                    using (BLETransceivePopUpPageV2 popup = new BLETransceivePopUpPageV2(false, true))
                    {
                        // This is the number of seconds the result stays visible: 3 on success,
                        // doubled to 6 when NFCTransferSuccessful is false.
                        int WaitTimeForResult = 3;
                        _TransceivePage = popup;

                        myEvents.TouchedPositionEvent += TouchedScreenEvent;
                        myEvents.BackButtonPressedEvent += NFCCancelEvent;

                        // Shows the name known so far; later changes arrive through the
                        // _ClockNameChanged handler below.
                        popup.BLEConnected = ClockNameForUI;
                        bool IsPageCanceld = false;
                        // The page's own cancel records that the page is already closed, so it is
                        // not closed again, and sets the plugin's cancel flag. It does not clear
                        // WaitingForTransferToComplete.
                        popup.CancelEvent += (s, e) => { IsPageCanceld = true; myEvents.CancelNFCTransfer = true; };

                        myEvents.NFCPinCodeChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }

                            switch ((PinCodeEnum)s)
                            {
                                case PinCodeEnum.NotWritten:
                                    break;
                                case PinCodeEnum.WrongPassword:
                                    break;
                                case PinCodeEnum.Written:
                                    break;
                            }
                        };

                        // A sender that is not a string makes the cast throw, and that exception
                        // is swallowed, so the label stays as it was.
                        _ClockNameChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }
                            try
                            {
                                popup.BLEConnected = (string)s;
                            }
                            catch { }
                        };

                        // Disconnected shows the localized text, and NFC_TouchTag puts the clock
                        // name back.
                        myEvents.NFCConnectionChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }
                            switch ((ConnectionEnum)s)
                            {
                                case ConnectionEnum.Connected:
                                    break;
                                case ConnectionEnum.Disconnected:
                                    popup.BLEConnected = AppResources.Localization.Disconnected;
                                    break;
                                case ConnectionEnum.NFC_TouchTag:
                                    popup.BLEConnected = ClockNameForUI;
                                    break;
                                default:
                                    break;
                            }
                        };

                        // A WrongPassword pin code turns even a Successful result into the failure
                        // text with the pin-code error shown. Without it, Err shows failure and
                        // Successful shows success.
                        myEvents.NFCResultChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }

                            switch ((TransferResult)s)
                            {
                                case TransferResult.NotStarted:
                                    break;
                                case TransferResult.Err:
                                    if (myEvents.NFCPinCode == PinCodeEnum.WrongPassword)
                                    {
                                        popup.IsErrorVisible = true;
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                        popup.ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error + "\n" + AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
                                    }
                                    else
                                    {
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                    }
                                    break;
                                case TransferResult.Successful:
                                    if (myEvents.NFCPinCode == PinCodeEnum.WrongPassword)
                                    {
                                        popup.IsErrorVisible = true;
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                        popup.ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error + "\n" + AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
                                    }
                                    else
                                    {
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull}";
                                    }

                                    break;
                                default:
                                    break;
                            }
                        };

                        myEvents.ErrorCodesChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }

                            var errorCode = (en_ErrorCode)s;
                        };


                        // Released by the completion handler or by CancelNFCPopUps.
                        await Task.Factory.StartNew(() =>
                        {
                            do
                            {
                                //Warte auf User
                            } while (WaitingForTransferToComplete);
                        });

                        popup.ProgressIsVisible = false;

                        // WaitForResultUI is true in this method whenever this line is reached, so
                        // only a cancel skips the result delay. Example: a failed write waits 3 ×
                        // 2 = 6 seconds.
                        if (WaitForResultUI == true && CancelNFCAction == false)
                        {
                            if (NFCTransferSuccessful == false)
                            {
                                WaitTimeForResult *= 2;
                            }
                            await Task.Delay(WaitTimeForResult * 1000);
                        }

                        // The page reference and handlers are cleared before closing, so a late
                        // touch cannot reach a closing page.
                        _TransceivePage = null;
                        myEvents.TouchedPositionEvent -= TouchedScreenEvent;
                        myEvents.BackButtonPressedEvent -= NFCCancelEvent;

                        try
                        {
                            // A page closed by its own cancel is not closed again, and any
                            // exception from ClosePage is swallowed.
                            if (IsPageCanceld == false)
                            {
                                await popup?.ClosePage();
                            }
                        }
                        catch(Exception) { }

                        // Sets the plugin's cancel flag once this stage ends, whether the write
                        // succeeded or not.
                        myEvents.CancelNFCTransfer = true;
                    }
                }
                else
                {
                    return false;
                }

                myEvents.NFCClockChanged -= ClockFoundFromPasswordEvent;

            }
            else
            {
                await DisplayActionModel.CreateAlertPopUpPageAsync("NFC", $"{AppResources.Notifications.NFC.NFCDialog.Demonstration}", false, default(CancellationToken), true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when NFC is unsupported, when the user cancels, when no clock matched the
        /// tag's password, when the transfer did not succeed, or when decoding throws. When the
        /// read data is null it returns a project that holds only the clock name.
        /// </summary>
        public async Task<UserProject> ReadNFCAsync()
        {
            UserProject project = null;

            if (CrossNFCDataTransfer.IsSupported == true)
            {
                //get data from nfc

                NFCReadDataStruct ReadResult = new NFCReadDataStruct();

                bool NFCTransferSuccessful = false;
                bool WaitForResultUI = true;
                // Seconds the result stays visible: 1 on success, 5 on failure.
                int WaitTimeForResult = 1;

                NFCDefines.changeEvents = this.myEvents;

                // The read requests the Swt, Jalorlad, DatetimeM and Language flags.
                Transfer transfers = new Transfer(Swt: true,
                                                        Jalorlad: true,
                                                        DatetimeM: true,
                                                        Language: true);

                NFCReadDataStruct ReadDataStruct = new NFCReadDataStruct(transfers, null, null);

                // Every NFC clock's password is offered because the tag's clock is not known
                // beforehand. ClockFoundFromPasswordEvent then matches the reported password
                // against AvailableClocks.
                NFCData.ListOfAvailablePasswords = GenerateListOfAvailableNFCClocksAndPasswords();

                // Unlike the write handler, this one also copies SharedCodeDataToRead into
                // ReadResult. It does so even on failure, but decoding later requires
                // NFCTransferSuccessful.
                myEvents.NFCTaskCompletedChanged += (s, e) =>
                {
                    if (s == null)
                    {
                        return;
                    }

                    if (myEvents.NFCResult == TransferResult.Successful)
                    {
                        if (myEvents.NFCPinCode != PinCodeEnum.WrongPassword)
                        {
                            NFCTransferSuccessful = true;
                        }
                    }

                    ReadResult = SharedCodeDataToRead;
                    WaitingForTransferToComplete = false;
                };

                myEvents.NFCClockChanged += ClockFoundFromPasswordEvent;
                CrossNFCDataTransfer.Current.StartNFCRead(OEMModel.myContext, ReadDataStruct);
                myEvents.NFCConnectionChanged += ConnectionStateChangedEvent;
                using (NFCDescriptionPage popup = new NFCDescriptionPage(true))
                {
                    _DescriptionPage = popup;
                    myEvents.TouchedPositionEvent += TouchedScreenEvent;
                    myEvents.BackButtonPressedEvent += NFCCancelEvent;

                    //Show PopUp and wait until is disconnected
                    await Task.Factory.StartNew(() =>
                    {
                        do
                        {
                            //Warte auf User
                        } while (WaitingForNFCAction);
                    });

                    await popup.ClosePage();

                    myEvents.TouchedPositionEvent -= TouchedScreenEvent;
                    myEvents.BackButtonPressedEvent -= NFCCancelEvent;
                    _DescriptionPage = null;
                }

                if (CancelNFCAction == false)
                {
                    using (BLETransceivePopUpPageV2 popup = new BLETransceivePopUpPageV2(false, true))
                    {
                        _TransceivePage = popup;
                        myEvents.TouchedPositionEvent += TouchedScreenEvent;
                        myEvents.BackButtonPressedEvent += NFCCancelEvent;

                        popup.BLEConnected = ClockNameForUI;
                        bool IsPageCanceld = false;
                        // Here the page's cancel only records that the page is closed; it neither
                        // sets CancelNFCTransfer nor clears WaitingForTransferToComplete.
                        popup.CancelEvent += (s, e) => { IsPageCanceld = true; };

                        _ClockNameChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }
                            try
                            {
                                popup.BLEConnected = (string)s;
                            }
                            catch { }
                        };

                        // A wrong password shows the pin-code error as soon as the pin code
                        // changes, without waiting for the result.
                        myEvents.NFCPinCodeChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }

                            switch ((PinCodeEnum)s)
                            {
                                case PinCodeEnum.NotWritten:
                                    break;
                                case PinCodeEnum.WrongPassword:
                                    popup.IsErrorVisible = true;
                                    popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                    popup.ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error + "\n" + AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
                                    break;
                                case PinCodeEnum.Written:
                                    break;
                            }
                        };

                        // Successful shows the success text regardless of the pin code. Decoding
                        // still relies on NFCTransferSuccessful, which excludes WrongPassword.
                        myEvents.NFCResultChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }

                            switch ((TransferResult)s)
                            {
                                case TransferResult.NotStarted:
                                    break;
                                case TransferResult.Err:
                                    if (myEvents.NFCPinCode == PinCodeEnum.WrongPassword)
                                    {
                                        popup.IsErrorVisible = true;
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                        popup.ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error + "\n" + AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
                                    }
                                    else
                                    {
                                        popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed}";
                                    }
                                    break;
                                case TransferResult.Successful:
                                    popup.BLEResult = $"{AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull}";
                                    break;
                                default:
                                    break;
                            }
                        };

                        myEvents.NFCConnectionChanged += (s, e) =>
                        {
                            if (s == null)
                            {
                                return;
                            }
                            switch ((ConnectionEnum)s)
                            {
                                case ConnectionEnum.Disconnected:
                                    popup.BLEConnected = AppResources.Localization.Disconnected;
                                    break;
                                case ConnectionEnum.Connected:
                                    break;
                                case ConnectionEnum.NFC_TouchTag:
                                    popup.BLEConnected = ClockNameForUI;
                                    break;
                                default:
                                    break;
                            }
                        };

                        await Task.Factory.StartNew(() =>
                        {
                            do
                            {
                                //Warte auf User
                            } while (WaitingForTransferToComplete);
                        });

                        popup.ProgressIsVisible = false;

                        // WaitForResultUI is never changed in this method, so the result always
                        // stays on screen: 1 s on success, 1 × 5 = 5 s otherwise.
                        if (WaitForResultUI == true)
                        {
                            if (NFCTransferSuccessful == false)
                            {
                                WaitTimeForResult *= 5;
                            }
                            await Task.Delay(WaitTimeForResult * 1000);
                        }

                        _TransceivePage = null;

                        myEvents.TouchedPositionEvent -= TouchedScreenEvent;
                        myEvents.BackButtonPressedEvent -= NFCCancelEvent;

                        try
                        {
                            if (IsPageCanceld == false)
                            {
                                await popup?.ClosePage();
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                #region convert to project
                // Decoding runs only when a clock matched the tag's password and the completion
                // handler marked success.
                if (clock != null && NFCTransferSuccessful == true)
                {
                    try
                    {
                        project = new UserProject(clock.ClockName, 0);

                        // The two values go to DecodeByteArrayToSWTs as Item1 and Item2; see
                        // GetEEPROM_IndexesForClock for the values per clock.
                        var IndexAndLength = GetEEPROM_IndexesForClock(clock);

                        // With no data, the caller gets the named project without switch times or
                        // options.
                        if (ReadResult.Data == null)
                        {
                            return project;
                        }

                        //SWTs
                        (await TranscieveConverter.DecodeByteArrayToSWTs(project, ReadResult.Data, IndexAndLength.Item1, IndexAndLength.Item2)).ForEach(x =>
                        {
                            project.UserSWTList.Add(x, false);
                        });

                        //Options

                        var options = TranscieveConverter.DecodeEEPROMOptionsNFC(project, ReadResult.Data);
                        // The options decoded from the same byte array replace the new project's
                        // options.
                        project.ClockOptions = options;
                    }
                    catch(Exception)
                    {
                        // Any exception during decoding discards the partly filled project, so the
                        // caller receives null.
                        project = null;
                    }
                }
                #endregion

                myEvents.NFCClockChanged -= ClockFoundFromPasswordEvent;
                myEvents.NFCConnectionChanged -= ConnectionStateChangedEvent;
            }

            return project;
        }

        /// <summary>
        /// Releases the description popup's wait for any non-null connection state; the value
        /// itself is not used to decide anything.
        /// </summary>
        private void ConnectionStateChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            var val = (ConnectionEnum)sender;

            WaitingForNFCAction = false;
        }

        /// <summary>
        /// The sender is the password ID as an int. -1 shows the wrong-time-switch text; any other
        /// value looks up the clock. If no clock matches, clock becomes null and the name shown
        /// stays as it was.
        /// </summary>
        private void ClockFoundFromPasswordEvent(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            int NFCPassword = (int)sender;

            if (NFCPassword == -1)
            {
                ClockNameForUI = AppResources.Notifications.NFC.NFCDialog.NFC_WrongTimeSwitch;
                _ClockNameChanged?.Invoke(ClockNameForUI, EventArgs.Empty);
                return;
            }

            clock = AvailableClocks.Find(x => (int)x.transferTechnology.NFC_Password == NFCPassword);

            if (clock != null)
            {
                ClockNameForUI = clock.ClockName;
                _ClockNameChanged?.Invoke(ClockNameForUI, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The back button cancels the same way a tap on the cancel element does.
        /// </summary>
        private void NFCCancelEvent(object sender, EventArgs e)
        {
            CancelNFCPopUps();
        }

        /// <summary>
        /// Each touch first updates ScreenSize with the display's pixel size and, where the DPI
        /// value is nonzero, the pixel-to-DPI factors; a zero DPI value leaves the old factor in
        /// place. It then tests the touch against the cancel element of the open popup, checking
        /// the description popup first.
        /// </summary>
        private void TouchedScreenEvent(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            var TouchedPosition = (TouchStruct)sender;

            ScreenSize.HeightInPixel = TouchedPosition.DisplayHeight;
            ScreenSize.WidthInPixel = TouchedPosition.DisplayWidth;

            if (ScreenSize.HeightInDPI != 0)
            {
                ScreenSize.PixelToDPIFactor_Height = ScreenSize.HeightInPixel / ScreenSize.HeightInDPI;
            }

            if (ScreenSize.WidthInDPI != 0)
            {
                ScreenSize.PixelToDPIFactor_Width = ScreenSize.WidthInPixel / ScreenSize.WidthInDPI;
            }

            if (_DescriptionPage != null)
            {
                var PositionOfCancel = _DescriptionPage.GetPositionOfCancelElement();

                if (CheckIfCancelShouldBeClicked(TouchedPosition, PositionOfCancel) == true)
                {
                    CancelNFCPopUps();
                }
            }
            else if (_TransceivePage != null)
            {
                var PositionOfCancel = _TransceivePage.GetPositionOfCancelElement();

                if (CheckIfCancelShouldBeClicked(TouchedPosition, PositionOfCancel) == true)
                {
                    CancelNFCPopUps();
                }
            }

        }

        /// <summary>
        /// CancelNFCAction is written before the volatile WaitingForNFCAction is cleared. Code that
        /// exits the first wait loop then reads the cancel as true. Both flags are cleared, so
        /// whichever spin loop is running ends.
        /// </summary>
        private void CancelNFCPopUps()
        {
            CancelNFCAction = true;
            WaitingForTransferToComplete = false;
            myEvents.CancelNFCTransfer = true;
            WaitingForNFCAction = false;
        }

        /// <summary>
        /// Builds one entry per NFC clock in AvailableClocks, holding its name, numeric password ID
        /// and password string; the list is empty when no clock uses NFC.
        /// </summary>
        private static List<PasswordAndNameClass> GenerateListOfAvailableNFCClocksAndPasswords()
        {
            List<PasswordAndNameClass> TempList = new List<PasswordAndNameClass>();

            foreach (IClockSettings settings in AvailableClocks)
            {
                if (settings.transferTechnology.Technology == Plugin.Clocks.TransferTechnology.en_Transfertechnology.NFC)
                {
                    var password = settings.transferTechnology.ConvertPasswortToString(settings.transferTechnology.NFC_Password);
                    TempList.Add(new PasswordAndNameClass() { ClockName = settings.ClockName, PasswordID = (int)settings.transferTechnology.NFC_Password, Password = password });

                }
            }

            return TempList;
        }

        /// <summary>
        /// The hit box is a square of ±80 on both axes around the cancel element, with inclusive
        /// bounds. Example: for a cancel element at (500, 1200), touches with x from 420 to 580 and
        /// y from 1120 to 1280 hit, and (581, 1200) misses.
        /// </summary>
        private static bool CheckIfCancelShouldBeClicked(TouchStruct TouchedPosition, TouchStruct CancelPosition)
        {
            var PosToleranze = 80;
            var CancelPositionLeft = CancelPosition.TouchedXPosition - PosToleranze;
            var CancelPositionRight = CancelPosition.TouchedXPosition + PosToleranze;
            var CancelPositionBottom = CancelPosition.TouchedYPosition - PosToleranze;
            var CancelPositionTop = CancelPosition.TouchedYPosition + PosToleranze;

            if (TouchedPosition.TouchedXPosition <= CancelPositionRight && TouchedPosition.TouchedXPosition >= CancelPositionLeft
                && TouchedPosition.TouchedYPosition <= CancelPositionTop && TouchedPosition.TouchedYPosition >= CancelPositionBottom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// is1813Easy is checked before the password and gives (76, 80). PW_1261400 starts at 12 ×
        /// 7 = 84 and adds MaxSWTs × 8; for example, 20 switch times give (84, 244). The listed
        /// passwords and every other password give (64, 64 + 448) = (64, 512).
        /// </summary>
        private (int, int) GetEEPROM_IndexesForClock(IClockSettings clock)
        {
            if (clock.is1813Easy == true)
            {
                return (76, 80);
            }
            switch (clock.transferTechnology.NFC_Password)
            {
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_1261400:

                    var Index = 12 * 7;
                    return (Index, Index + (clock.MaxSWTs * 8));
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_1181000:
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_1181400:
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_1182000:
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_1182400:
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_2181000:
                case Plugin.Clocks.TransferTechnology.en_NFCPasswords.PW_2181400:
                    return (64, 64 + (7 * 64));
                default:
                    break;
            }
            return (64, 64 + (7 * 64));
        }

        #region IDisposable Support
        /// <summary>
        /// Dispose only records that it ran; it does not remove event subscriptions or close pages.
        /// </summary>
        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
