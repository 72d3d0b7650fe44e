/*
 * Reads and writes the memory image of clocks that use NFC transfer, through the cross-platform
 * NFC plugin, and turns a read image into a UserProject. The constructor gives the plugin one
 * password per NFC clock, subscribes to the plugin's event callback and, on Android, opens a popup
 * page. ReadNFCDevice starts a read and then polls the shared NFCIsInaction flag; the plugin
 * callback clears that flag through NFCActionFinished and also stores the read bytes and the
 * password that worked. WriteNFCDevice first reads with the session kept open and checks the
 * password and PIN state. It then overwrites the selected memory ranges, their CRCs and a command
 * word, starts the write and waits on the same flag. Because that flag, the read buffers and the
 * cancellation source are instance state, only one read or write should run per instance at a
 * time.
 */
using Plugin.Clocks;
using Plugin.NFC;
using Plugin.OS_Version;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.BluetoothLE;
using Save_n_carry.Views.NFCViews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Save_n_carry.Models.Converter.TranscieveConverter;
using static Save_n_carry.Models.Converter.TransceiveDefines;
using NFCDialog = AppLanguages.AppResources.Notifications.NFC.NFCDialog;
using Notifications = AppLanguages.AppResources.Notifications;

namespace Save_n_carry.Models.NFC
{
    
    /// <summary>
    /// Holds the state of one NFC session shared by reads and writes. The constructor attaches an
    /// instance handler to the plugin object reached through CrossNFC.Current, and only Dispose
    /// removes it again, so an undisposed instance keeps receiving plugin events.
    /// </summary>
    public class NFCService : IDisposable
    {
        #region EventHandler
        /// <summary>
        /// Raised with a null sender from the plugin callback when the first event of a session
        /// arrives, that is, whenever NFCTagFound is still false.
        /// </summary>
        public event EventHandler NFC_ConnectedChanged;        
        /// <summary>
        /// Raised by the plugin callback with a boxed true as sender on reading or writing errors,
        /// on a finished write and on a successful or finished read. The constructor hooks
        /// NFCService_NFCReadFinished to it, and that handler clears NFCIsInaction, which ends the
        /// polling loops in ReadNFCDevice and WriteNFCDevice.
        /// </summary>
        public event EventHandler NFCActionFinished;
        #endregion
        #region Properties
        /// <summary>
        /// Set true just before a read or write is started and polled by the waiting loops. It is
        /// cleared by the finish event, by the Android cancel button and at the end of a closing
        /// read or a write. ReadNFCDevice gives up at once if it is still true after its 500 ms
        /// pause.
        /// </summary>
        private bool NFCIsInaction { get; set; } //is true while a read or write process is running
        /// <summary>
        /// Replaced with a copy of the event data on ReadSuccessfull. This class only replaces it
        /// and never empties it, so it holds the bytes of the last successful read.
        /// </summary>
        public List<byte> NFC_ReadData { get; set; } = new List<byte>(); //Here is Data from the device on a reading action
        /// <summary>
        /// Set on each UsedPasswort event: a copy of the event data when the indicator is true,
        /// otherwise null. A null value makes ReadNFCDevice return an unfilled result.
        /// </summary>
        public List<byte> NFC_UsedPassword { get; set; } = new List<byte>(); // This Password was used to get the device active
        /// <summary>
        /// Set to false by WriteNFCDevice before its preliminary read.
        /// </summary>
        private bool CloseNFCAfterRead { get; set; } = true; //if true the session will be closed, else not, this will be used if the process needs to read and write
        /// <summary>
        /// Cancelled by the Android cancel button and handed to ClosePage. It is never replaced
        /// here, so once cancelled it stays cancelled for the lifetime of the instance, and every
        /// later write result reads as false.
        /// </summary>
        private CancellationTokenSource cts { get; set; } = new CancellationTokenSource(); //to cancel the task if needed
        public BLETransceivePopUpPageV2 AndroidPopUp { get; private set; } //Android Popup that is used to show the actions of NFC process
        private NFCDescriptionPage descriptionPage { get; set; } //Ios Window that is used to show the actions of NFC process

        /// <summary>
        /// Created only on Android in the constructor and null on other systems, which is why only
        /// Android branches touch it.
        /// </summary>
        public NFcPopUpPage NFCPopUpPage { get; private set; } //Popup PopUp page the will show the NFC actions if running on Android
        /// <summary>
        /// Cleared on WriteFinished, so the next plugin event raises NFC_ConnectedChanged again.
        /// </summary>
        private bool NFCTagFound { get; set; } = false; //its checked if Tag was found to display this in UI
        /// <summary>
        /// Set on reading and writing errors. ReadNFCDevice and WriteNFCDevice read it to choose
        /// the longer popup close delay, and WriteNFCDevice also uses it for its result.
        /// </summary>
        private bool NFCErroFound { get; set; } = false; //its checked if Error was found to display this in UI

        /// <summary>
        /// One entry per NFC clock in AvailableClocks. It is used to map the password bytes that
        /// the plugin reports back to a password enum and a clock name.
        /// </summary>
        private List<EEPROM_Password_Class> EasyPasswordList = new List<EEPROM_Password_Class>(); //List of available NFCPasswords in EasyClock      
        #endregion
        #region Constructor
        /// <summary>
        /// Must run before any read or write, because it hands the password list to the plugin and
        /// attaches the event handlers that end the waiting loops.
        /// </summary>
        public NFCService()
        {
            EasyPasswordList = GenerateEasyClockPasswordList(); //Generating Passwordlist
            List<byte[]> Passwordlist = new List<byte[]>(); //Generatung Password list to use in NFC befor read or write action        
            // Only non-empty byte passwords reach the plugin's list. The plugin tries these
            // passwords on the tag before reading or writing.
            foreach (EEPROM_Password_Class item in EasyPasswordList) //Search for availabe passwords for NFC
            {
                if (item.BytePassword.Length != 0)
                    Passwordlist.Add(item.BytePassword);
            }                        
            CrossNFC.Current.PasswordList = Passwordlist; //NFC Password list to use befor read or write a device
            // Removing before adding leaves this instance's handler attached exactly once.
            CrossNFC.Current.OnEventAppeared -= Current_OnEventAppeared;
            CrossNFC.Current.OnEventAppeared += Current_OnEventAppeared; //Register NFC events
            // Without this subscription nothing would clear NFCIsInaction after a successful
            // action, and the waits would end only through cancellation.
            NFCActionFinished -= NFCService_NFCReadFinished; //Unregister NFC events
            NFCActionFinished += NFCService_NFCReadFinished; //Register NFC events
            if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
            {
                // The popup receives the full password list, including entries whose byte password
                // is empty.
                NFCPopUpPage = new NFcPopUpPage(EasyPasswordList, true);
                // Cancelling stops listening, cancels the token and clears the busy flag, so a
                // running wait loop leaves on its next check.
                NFCPopUpPage.CancelClick += (s, e) => { CrossNFC.Current.StopListening(); cts.Cancel(); NFCIsInaction = false; };
                // StartNew with an async lambda returns a task that wraps the inner task. WaitAll
                // therefore waits only until OpenPage reaches its first await, not until the page
                // is fully open, and it blocks the constructing thread until that point.
                var task = Task.Factory.StartNew(async () =>
                {
                    await NFCPopUpPage.OpenPage(true);
                });
                Task.WaitAll(task);
            }
        }        

        /// <summary>
        /// This Event is called when a NFC action has finished
        /// </summary>
        /// <param name="sender">null = ignored, otherwise the running NFC action is marked as finished</param>
        /// <param name="e"></param>
        private void NFCService_NFCReadFinished(object sender, EventArgs e)
        {
            if(sender == null) { return; }
            var test = (bool)sender;
            // Clearing the flag is what lets the polling loops in ReadNFCDevice and WriteNFCDevice
            // finish normally.
            NFCIsInaction = false;            
        }
        #endregion
        #region NFC_Events
        /// <summary>
        /// Every NFC Action trigger this Event 
        /// </summary>
        /// <param name="Name">See <see cref="Plugin.NFC.Event_Names"/></param>
        /// <param name="indicator">True if a Password is received while searching for a NFC device</param>
        /// <param name="data">Byte Array of the Data that was read, Is NULL by default</param>
        private void Current_OnEventAppeared(Plugin.NFC.Event_Names Name, bool indicator = false, byte[] data = null)
        {
            // Any event, including one raised internally, counts as a found tag while the flag is
            // false.
            if (!NFCTagFound)
            {
                NFCTagFound = true;
                NFC_ConnectedChanged?.Invoke(null, EventArgs.Empty);
            }
            // With the indicator true, the data must not be null, since ToList on null throws
            // ArgumentNullException. With the indicator false, the stored password becomes null,
            // and ReadNFCDevice then returns an unfilled result.
            if(Name == Plugin.NFC.Event_Names.UsedPasswort)
                NFC_UsedPassword = indicator == true ? data.ToList<byte>() : null;
            switch (Name)
            {
                // A failed read marks the error, ends the wait and, on iOS, stops the session with
                // the failed-result text. On Android the popup is closed later by the waiting
                // method.
                case Plugin.NFC.Event_Names.ReadingError:
                    NFCErroFound = true;
                    NFCActionFinished?.Invoke(true, EventArgs.Empty);             
                    if(CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                        CrossNFC.Current.StopListening(NFCDialog.cb_Result_Failed);
                    break;
                // Same handling as a reading error. WriteNFCDevice sees the error flag afterwards
                // and returns false.
                case Plugin.NFC.Event_Names.WritingError:
                    NFCErroFound = true;
                    NFCActionFinished?.Invoke(true, EventArgs.Empty);
                    if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                        CrossNFC.Current.StopListening(NFCDialog.cb_Result_Failed);
                    break;
                // Resetting NFCTagFound makes the next session raise NFC_ConnectedChanged again.
                case Plugin.NFC.Event_Names.WriteFinished:
                    NFCTagFound = false;
                    NFCActionFinished?.Invoke(true, EventArgs.Empty);
                    break;
                // The read bytes are stored before the finish event is raised, so the waiting read
                // loop always finds them once it leaves.
                case Plugin.NFC.Event_Names.ReadSuccessfull:
                    NFC_ReadData = data.ToList<byte>();                                                        
                    NFCActionFinished?.Invoke(true, EventArgs.Empty);
                    break;
                // Ends the wait without new data, so NFC_ReadData keeps whatever an earlier event
                // stored.
                case Plugin.NFC.Event_Names.ReadFinished:
                    NFCActionFinished?.Invoke(true, EventArgs.Empty);
                    break;
                // These events need no action beyond the tag-found handling at the top.
                // PinCodeIsActive is raised by ReadNFCDevice itself.
                case Plugin.NFC.Event_Names.FoundNFC:
                    break;
                case Plugin.NFC.Event_Names.PinCodeIsActive:  
                    break;
                case Plugin.NFC.Event_Names.UsedPasswort:
                    break;
               
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creates a List of <see cref="EEPROM_Password_Class"/> for the Passwords of Easy Clocks
        /// Can be used to list the availabe NFC Passwords for use
        /// </summary>
        /// <returns></returns>
        public List<EEPROM_Password_Class>GenerateEasyClockPasswordList()
        {
            // The entries follow the order of AvailableClocks. Clocks that share a password each
            // get their own entry, and FindEnumPasswordForUsedNFCPassword takes the first of them.
            List<EEPROM_Password_Class> returnlist = new List<EEPROM_Password_Class>();
            foreach (IClockSettings _clock in Models.Project.Clocks.AvailableClocks.Where(x=>x.transferTechnology.Technology == TransferTechnology.en_Transfertechnology.NFC))
            {
                returnlist.Add(new EEPROM_Password_Class()
                {
                    IntPassword = (int)_clock.transferTechnology.NFC_Password,
                    ClockName = _clock.ClockName,
                    BytePassword = Helper.ConvertIntPasswordToHexBytes((int)_clock.transferTechnology.NFC_Password)
                });                
            }

            return returnlist;
        }

        /// <summary>
        /// This compares the used Password with the Passwordlist and returns the correct Enum comand of the Password
        /// </summary>
        /// <param name="UsedNFCPassword">the password to find in password list</param>
        /// <returns>the correct Enums See <see cref="TransferTechnology.en_NFCPasswords"/></returns>
        private (bool found, TransferTechnology.en_NFCPasswords _password,string ClockName) FindEnumPasswordForUsedNFCPassword(byte[] UsedNFCPassword)
        {
            // Defaults apply when no entry matches: found is false, the name is empty and the
            // password falls back to RequestTransceive. ReadNFCDevice uses the password and name
            // without checking found.
            TransferTechnology.en_NFCPasswords _password = TransferTechnology.en_NFCPasswords.RequestTransceive;
            bool found = false;
            string _name = string.Empty;
            foreach (EEPROM_Password_Class y in EasyPasswordList)
            {
                // The first matching entry wins, so its clock name is returned for shared
                // passwords.
                if(CompareUsedNFCPassword(y.BytePassword,UsedNFCPassword))
                {
                    // The enum values equal the clocks' NFC_Password numbers, because
                    // GenerateEasyClockPasswordList stored them through an int cast.
                    _password = (TransferTechnology.en_NFCPasswords)y.IntPassword;
                    found = true;
                    _name = y.ClockName;
                    break;
                }                
            }

            return (found, _password, _name);
        }

        /// <summary>
        /// Compares the used Nfc password with the Byte Array of Password
        /// </summary>
        /// <param name="BytePassword"></param>
        /// <param name="UsedNFCPassword"></param>
        /// <returns></returns>
        private bool CompareUsedNFCPassword(byte[] BytePassword, byte[] UsedNFCPassword)
        {
            // SequenceEqual is true only for equal length and equal bytes in order; a null
            // argument throws ArgumentNullException.
            if (BytePassword.SequenceEqual(UsedNFCPassword))
                return true;

            return false;
        }

        /// <summary>
        /// This is the Main Method to Read the NFC Device, its possible to overwrite the creation of the Page
        /// and can start a Reading action 2 times if the process before need more then just reading the device
        /// </summary>
        /// <param name="CloseSession">True = Close session, NFC device will not be active anymore false = just for additional reading needed</param>
        /// <returns><see cref="NFC_Read_Class"/></returns>
        public async Task<NFC_Read_Class>ReadNFCDevice(bool CloseSession = true)
        {
            // The empty description is passed unchanged to the plugin's StartReading call.
            string Description = string.Empty;
            NFC_Read_Class ReadResult = new NFC_Read_Class();
            // Without NFC hardware, iOS shows a demonstration alert while other systems return
            // silently. Both return an empty payload, which the callers treat as a failed read.
            if (!CrossNFC.Current.IsAvailable)
            {
                if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                {
                    await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AlertMessage: NFCDialog.Demonstration, Titel: "NFC");
                }
                ReadResult.Payload = new List<byte>();
                return ReadResult;
            }
            else
            {
                if (!CrossNFC.Current.IsEnabled)
                {
                    // Reuses the Bluetooth activation text with the word Bluetooth replaced by
                    // NFC.
                    await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AlertMessage: Notifications.Localization.ActivateBluetooth.Replace("Bluetooth", "NFC"), Titel: "NFC");
                    ReadResult.Payload = new List<byte>();
                    return (ReadResult);
                }                                
                switch (CrossOS_Version.Current.OS)
                {
                    case OSEnumClass.OSEnum.Android:                        
                        // Tells the Android popup whether to close itself after the read.
                        // WriteNFCDevice passes false so the same tag session can go on to the
                        // write.
                        NFCPopUpPage.SetClosePageAfterRead(value:CloseSession);                        
                        break;
                    case OSEnumClass.OSEnum.IOS:                        
                        break;
                    default:
                        break;
                }
                // Stops any earlier listening and then waits 500 ms. Only after that pause is the
                // busy flag checked, so a flag cleared by a late finish event in the meantime
                // still lets this read proceed.
                CrossNFC.Current.StopListening();
                await Task.Delay(500);
                // Another action is still marked as running, so the fresh, unfilled result is
                // returned without starting a read.
                if (NFCIsInaction)
                    return (ReadResult);

                NFCIsInaction = true;
                // StartReading runs on a worker task that is not awaited. Its outcome arrives only
                // through plugin events handled in Current_OnEventAppeared.
                Task NFCStartReadTask = Task.Factory.StartNew(() => 
                {                    
                    CrossNFC.Current.StartReading(CloseSession, Description);
                }); 

                // Polls every 100 ms on a worker until the finish event or the cancel button
                // clears the flag, or until the token is cancelled.
                await Task.Factory.StartNew(() => 
                { 
                    do
                    {
                        var t = Task.Delay(100);
                        Task.WaitAll(t);
                    } while (NFCIsInaction == true && !cts.IsCancellationRequested);                    
                }, cts.Token);
                
                // A null password means the plugin reported that no password was used. The result
                // is returned unfilled, and callers treat a null or empty payload as failure.
                if (NFC_UsedPassword == null || NFC_ReadData == null)
                    return ReadResult;

                // Both the password and the data must be non-empty before the result is filled.
                // Otherwise the payload stays as created.
                if (NFC_UsedPassword.Count() > 0 && NFC_ReadData.Count() > 0)
                {
                    ReadResult.Payload = NFC_ReadData;
                    
                    (bool foundPassword, TransferTechnology.en_NFCPasswords usedpassword, string ClockName) ClockPasswordInfo = FindEnumPasswordForUsedNFCPassword(NFC_UsedPassword.ToArray());

                    // An unmatched password comes back as RequestTransceive with an empty clock
                    // name, because of the defaults in FindEnumPasswordForUsedNFCPassword.
                    ReadResult.UsedPassword = ClockPasswordInfo.usedpassword;
                    ReadResult.ClockName = ClockPasswordInfo.ClockName;

                    // For ChangeTimeSwitch and TSEasyv2 this reads byte 128, so the payload must
                    // hold at least 129 bytes. Other passwords use the PinCode_Position of the
                    // project indices for the matching clock.
                    if(CheckIfPinCodeIsSet(ReadResult.Payload,ReadResult.UsedPassword))
                    {
                        ReadResult.IsPinCodeActive = true;                        
                        // Raised internally so the shared event path sees the PIN state. The
                        // handler treats it only as a tag-found event.
                        Current_OnEventAppeared(Plugin.NFC.Event_Names.PinCodeIsActive);
                    }
                                        
                }

                // A set PIN code ends the session even when the caller asked to keep it open.
                // WriteNFCDevice then stops at its own PIN check.
                if (CloseSession || (ReadResult?.IsPinCodeActive ?? false)) 
                {
                    NFCIsInaction = false;
                    // The PIN error text is passed only when a PIN is active; otherwise the stop
                    // call gets null.
                    CrossNFC.Current.StopListening(ReadResult.IsPinCodeActive ? NFCDialog.PinCode_Error : null);
                    if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                    {

                        // Errors and PIN warnings close the Android popup with a value of 60, so
                        // the warning stays readable. A normal read uses ClosePage's default.
                        if (NFCErroFound)
                            await NFCPopUpPage?.ClosePage(cts, 60);
                        else if (ReadResult.IsPinCodeActive)
                        {                            
                            NFCPopUpPage.SetPinCodeActiveWarning();
                            await NFCPopUpPage?.ClosePage(cts, 60);
                        }                        
                        else
                            await NFCPopUpPage?.ClosePage(cts);                         
                    }
                }
                    


                // With CloseSession false and no PIN set, listening and the Android popup stay
                // active so WriteNFCDevice can write to the same tag.
                return (ReadResult);
            }            
        }

        /// <summary>
        /// Writing the NFC Device to Transceive all Settings of Switchtime, Options and more
        /// </summary>
        /// <param name="UserPayLoad">Payload that needs to be transmitted</param>
        /// <param name="indizes">Indizes of the Device</param>
        /// <param name="ListOfTransferItems">List of all availabe TransferItems, <see cref="CheckItem"/></param>
        /// <param name="NFC_PasswordToUse">The Password that should be used to communicate with the device<see cref="TransferTechnology.en_NFCPasswords"/></param>
        /// <returns>Result of the writing process</returns>
        public async Task<bool> WriteNFCDevice(List<byte> UserPayLoad, EEPROM_Indizes indizes, List<CheckItem> ListOfTransferItems, TransferTechnology.en_NFCPasswords NFC_PasswordToUse)
        {
            // The empty description is passed unchanged to the plugin's StartWriting call.
            string Description = string.Empty;

            // Same availability and enablement checks as ReadNFCDevice, reporting false instead of
            // an empty payload.
            if (!CrossNFC.Current.IsAvailable)
            {
                if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                {
                    await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AlertMessage: NFCDialog.Demonstration, Titel: "NFC");
                }
                return false;
            }
            else
            {
                if (!CrossNFC.Current.IsEnabled)
                {
                    await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AlertMessage: Notifications.Localization.ActivateBluetooth.Replace("Bluetooth", "NFC"), Titel: "NFC");
                    return (false);
                }
                CloseNFCAfterRead = false;
                bool WriteResult = false;
                switch (CrossOS_Version.Current.OS)
                {
                    case OSEnumClass.OSEnum.Android:

                        break;
                    case OSEnumClass.OSEnum.IOS:
                        break;
                    default:
                        break;
                }                
                                
                // Reading first provides the current memory image that the new payload is built
                // on, plus the password that identifies the clock model.
                NFC_Read_Class ReadData = await ReadNFCDevice(false);


                // A null or empty payload means the read was skipped, failed or found no password,
                // so nothing is written.
                if (ReadData.Payload == null)
                    return false;

                if (ReadData.Payload.Count() == 0)
                    return false;

                // The tag must belong to the clock model being written. For example, a tag read
                // with TSEasyv2 while ChangeTimeSwitch is requested is rejected with the
                // wrong-clock warning.
                if(ReadData.UsedPassword != NFC_PasswordToUse)
                {
                    if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                    {
                        NFCPopUpPage?.SetWrongClockWarning();
                        await NFCPopUpPage?.ClosePage(cts, 60);
                    }
                    else if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                    {
                        CrossNFC.Current.StopListening(NFCDialog.NFC_WrongTimeSwitch);
                    }
                    return false;
                }

                // Writing is refused while the clock has a PIN code set. ReadNFCDevice has already
                // stopped listening in this case; this branch adds the warning.
                if (ReadData.IsPinCodeActive)
                {
                    if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                    {
                        NFCPopUpPage?.SetPinCodeActiveWarning();
                        await NFCPopUpPage?.ClosePage(cts, 60);
                    }
                    else if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.IOS)
                    {
                        CrossNFC.Current.StopListening(NFCDialog.PinCode_Error_Description);
                    }
                    return false;
                }



                // An unaltered copy of the read is needed because OverwritePayLoad writes into the
                // list it receives, which is ReadData.Payload itself.
                List<byte> copyOfRead = new List<byte>(ReadData.Payload);                        
                List<byte> WritePayLoadWithCMD = GenerateNewPayLoad(OldPayLoad: ReadData.Payload, UserPayLoad, indizes, ListOfTransferItems, NFC_PasswordToUse);

                // Both images are capped at 512 bytes, so the arrays passed to the plugin never
                // exceed that length.
                WritePayLoadWithCMD = WritePayLoadWithCMD.Count() > 512 ? WritePayLoadWithCMD.Take(512).ToList() : WritePayLoadWithCMD;
                copyOfRead = copyOfRead.Count() > 512 ? copyOfRead.Take(512).ToList() : copyOfRead;

                // Gets the new data with the command bytes put back to their read values. The
                // plugin then receives three images: data without command, data with command, and
                // the original read.
                List<byte> WritePayloadWithoutCMD = new List<byte>(WritePayLoadWithCMD);

                (int CommandPosition, int CMD_ReqeustPosition, int CMD_No_Position) PasswordSpecificIndexing = GetCommandPositionForNFCPassword(NFC_PasswordToUse);

                // Restores four bytes: the command counter, both command word bytes and the
                // request byte. For the default passwords these are indices 9, 10, 11 and 8.
                WritePayloadWithoutCMD[PasswordSpecificIndexing.CMD_No_Position] = copyOfRead[PasswordSpecificIndexing.CMD_No_Position];//Remove CMD NO            
                WritePayloadWithoutCMD[PasswordSpecificIndexing.CommandPosition] = copyOfRead[PasswordSpecificIndexing.CommandPosition];//Remove CMD        
                WritePayloadWithoutCMD[PasswordSpecificIndexing.CommandPosition + 1] = copyOfRead[PasswordSpecificIndexing.CommandPosition + 1];//Remove CMD                  
                WritePayloadWithoutCMD[PasswordSpecificIndexing.CMD_ReqeustPosition] = copyOfRead[PasswordSpecificIndexing.CMD_ReqeustPosition];//Remove CMD Request            

                // The flag must be set before the write starts, so a quick finish event clears it
                // after the wait has begun checking.
                NFCIsInaction = true;
                Task WriteTask = Task.Factory.StartNew(() =>
                {
                    // Writing is started on a worker task that is not awaited. Completion or an
                    // error arrives through the plugin events.
                    CrossNFC.Current.StartWriting(WritePayloadWithoutCMD.ToArray(), WritePayLoadWithCMD.ToArray(), copyOfRead.ToArray(), Description);
                }); 
                                
                // Checks the flag continuously, with no delay between checks, until the finish
                // event or the cancel button clears it or the token is cancelled.
                await Task.Factory.StartNew(() => 
                {
                    do
                    {
                        
                    } while (NFCIsInaction == true && !cts.IsCancellationRequested);
                }, cts.Token);

                // The write counts as successful only if no error flag is set and the token was
                // not cancelled.
                WriteResult = !NFCErroFound && !cts.IsCancellationRequested;
                CrossNFC.Current.StopListening();
                if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.Android)
                {
                    // As for reads, an error keeps the Android popup open with the value 60 before
                    // it closes.
                    if(NFCErroFound)
                        await NFCPopUpPage?.ClosePage(cts, 60);
                    else
                        await NFCPopUpPage?.ClosePage(cts);
                }
                // Clears the flag even when the wait ended through cancellation alone.
                NFCIsInaction = false;


                return WriteResult;
            }
        }

        /// <summary>
        /// Checks if Clock needs a Pincode to connect
        /// </summary>
        /// <param name="data"></param>
        /// <param name="UsedNFCPassword"></param>
        /// <returns></returns>
        private bool CheckIfPinCodeIsSet(List<byte> data, TransferTechnology.en_NFCPasswords UsedNFCPassword)
        {
            
            // Only the byte value 1 at the PIN position counts as a set PIN; any other value means
            // no PIN.
            EEPROM_Indizes indizes = GetEEPROMIndizesForNFCPassword(UsedNFCPassword);
            if (data[indizes.PinCode_Position] == 1)
                return true;

            return false;            
        }

        /// <summary>
        /// Get Certain EEPROM Indixes based on the NFC Password
        /// </summary>
        /// <param name="UsedNFCPassword"></param>
        /// <returns></returns>
        private EEPROM_Indizes GetEEPROMIndizesForNFCPassword(TransferTechnology.en_NFCPasswords UsedNFCPassword)
        {
            // The two easy models keep the PIN flag at the fixed index 128.
            if(UsedNFCPassword == TransferTechnology.en_NFCPasswords.ChangeTimeSwitch || UsedNFCPassword == TransferTechnology.en_NFCPasswords.TSEasyv2)
            {
                return new EEPROM_Indizes() { PinCode_Position = 128 };
            }
            else
            {
                // Other passwords take the first clock with that password and look up its indices
                // through a temporary project. When no clock matches, the method returns null.
                IClockSettings clock = Models.Project.Clocks.AvailableClocks.FirstOrDefault(pw => pw.transferTechnology.NFC_Password == UsedNFCPassword);
                if (clock == null)
                    return null;

                return GetCorrectIndizesForProject(new UserProject(clock.ClockName, 0, false));      

            }
        }

        /// <summary>
        /// Generation of New Payload for NFCDevice
        /// </summary>
        /// <param name="OldPayLoad">Payload of the Device that was read before</param>
        /// <param name="UserPayLoad">PayLoad that the user has choosen to change</param>
        /// <param name="indizes"></param>
        /// <param name="ListOfTransferItems">The choosen List of TransferItems</param>
        /// <returns></returns>
        public List<byte> GenerateNewPayLoad(List<byte> OldPayLoad, List<byte> UserPayLoad, EEPROM_Indizes indizes, List<CheckItem> ListOfTransferItems, TransferTechnology.en_NFCPasswords nFC_PasswordToUse)
        {
            List<byte> RetrunList = new List<byte>();
            List<EEPROM_Helper_Class> IndizesToOverwrite = new List<EEPROM_Helper_Class>();
            // Each checked item adds its ranges in list order, which is also the order in which
            // OverwritePayLoad writes them. Unchecked items add nothing. The builder is chosen per
            // password: TSEasyv2 and ChangeTimeSwitch use fixed addresses, and all other passwords
            // use the passed indices.
            ListOfTransferItems.ForEach((item) =>
            {                
                switch (nFC_PasswordToUse)
                {
                    case TransferTechnology.en_NFCPasswords.TSEasyv2:
                        GetEEPROMIndizesForTransferItemSC1813easy(indizes, item).ForEach(x => IndizesToOverwrite.Add(x));
                        break;
                    case TransferTechnology.en_NFCPasswords.ChangeTimeSwitch:
                        GetEEPROMIndizesForTransferItemTwilightSwitcheasy(indizes, item).ForEach(x => IndizesToOverwrite.Add(x)); 
                        break;
                    default:
                        GetEEPROMIndizesForTransferItem(indizes, item).ForEach(x => IndizesToOverwrite.Add(x));
                        break;
                }                
            });

            (int CommandPosition, int CMD_ReqeustPosition, int CMD_No_Position) PasswordSpecificIndexing = GetCommandPositionForNFCPassword(nFC_PasswordToUse);
            // The command positions must match those used later in WriteNFCDevice to strip the
            // command bytes again.
            return OverwritePayLoad(OldPayLoad, UserPayLoad, IndizesToOverwrite, PasswordSpecificIndexing.CommandPosition, PasswordSpecificIndexing.CMD_ReqeustPosition, PasswordSpecificIndexing.CMD_No_Position);
        }

        /// <summary>
        /// Get Position of Command Indizes in Byte Array based on the clocks nfx password
        /// </summary>
        /// <param name="nFC_PasswordToUse"></param>
        /// <returns></returns>
        private (int CommandPosition, int CMD_ReqeustPosition, int CMD_No_Position) GetCommandPositionForNFCPassword(TransferTechnology.en_NFCPasswords nFC_PasswordToUse)
        {
            // The request, counter and command bytes sit at 8, 9 and 10. The command word also
            // uses the next byte, 11. The two easy models shift all of them by 56, to 64, 65 and
            // 66.
            int CommandPosition = 10;
            int CMD_ReqeustPosition = 8;
            int CMD_No_Position = 9;
            switch (nFC_PasswordToUse)
            {
                case TransferTechnology.en_NFCPasswords.ChangeTimeSwitch:
                case TransferTechnology.en_NFCPasswords.TSEasyv2:
                    CommandPosition = 66;
                    CMD_ReqeustPosition = 64;
                    CMD_No_Position = 65;
                    break;
                case TransferTechnology.en_NFCPasswords.RequestTransceive:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_E14:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_LB:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_E14_LB:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_3_Störsender:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_1_Scheinwerfer:
                case TransferTechnology.en_NFCPasswords.RequestTransceive_1_Scheinwerfer_3_Stoersender:
                default:
                    break;
            }
            return (CommandPosition, CMD_ReqeustPosition, CMD_No_Position);
        }

        /// <summary>
        /// Get Indizes for certain TransferItem
        /// </summary>
        /// <param name="indizes">All <see cref="EEPROM_Indizes"/></param>
        /// <param name="TransferItem">Item that has been selected to transfer</param>
        /// <returns></returns>
        private List<EEPROM_Helper_Class> GetEEPROMIndizesForTransferItem(EEPROM_Indizes indizes, CheckItem TransferItem)
        {
            List<EEPROM_Helper_Class> returnlist = new List<EEPROM_Helper_Class>();
            // An unchecked item yields an empty list. The item ID is cast directly to
            // TransferEnum.
            if (TransferItem.Checked)
            {
                TransferEnum _transferEnum = (TransferEnum)TransferItem.ID;
                switch (_transferEnum)
                {
                    // Zufall has no memory range here, so it never changes the payload or the
                    // command word.
                    case TransferEnum.Zufall:
                        break;
                    case TransferEnum.Schaltzeit:

                        // The end index is treated as exclusive, so one is subtracted for the
                        // inclusive write loop; for example, an end index of 100 makes 99 the last
                        // byte written. The CRC starts at the first switching-time byte.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.DataBufferSWT_StartIndex,
                            EEPROM_EndAdress = indizes.DataBufferSWT_EndIndex - 1,
                            CRC_Adress = indizes.SWT_CRC_StartIndex,
                            CRC_Range = indizes.SWT_CRC_Range,
                            CRC_StartRange = indizes.DataBufferSWT_StartIndex,
                            Command = 0x01
                        });
                        break;
                    case TransferEnum.DatumZeit:
                        // Six bytes from the start index. OverwritePayLoad fills them from the
                        // current time, not from the user payload.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.TimeDate_StartIndex,
                            EEPROM_EndAdress = indizes.TimeDate_StartIndex + 5,
                            CRC_Adress = indizes.TimeDate_CRCIndex,
                            CRC_Range = indizes.TimeDate_CRC_Range,
                            CRC_StartRange = indizes.TimeDate_CRC_StartRange,
                            Command = 0x02
                        });
                        break;
                    case TransferEnum.PosMethod:
                        // Five bytes, from the start index to four beyond it, with command bit
                        // 0x04.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.PosMethod_StartIndex,
                            EEPROM_EndAdress = indizes.PosMethod_StartIndex + 4,
                            CRC_Adress = indizes.PosMethod_CRCIndex,
                            CRC_Range = indizes.PosMethod_CRC_Range,
                            CRC_StartRange = indizes.PosMethod_CRC_StartRange,
                            Command = 0x04
                        });
                        break;
                    case TransferEnum.SommerWinterRegel:
                        // A single byte, because start and end are equal.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.SoWi_StartIndex,
                            EEPROM_EndAdress = indizes.SoWi_StartIndex,
                            CRC_Adress = indizes.SoWi_CRCIndex,
                            CRC_Range = indizes.SoWi_CRC_Range,
                            CRC_StartRange = indizes.SoWi_CRC_StartRange,
                            Command = 0x08
                        });
                        break;
                    case TransferEnum.UhrenSprache:
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.Language_StartIndex,
                            EEPROM_EndAdress = indizes.Language_StartIndex,
                            CRC_Adress = indizes.Language_CRCIndex,
                            CRC_Range = indizes.Language_CRC_Range,
                            CRC_StartRange = indizes.Language_CRC_StartRange,
                            Command = 0x10
                        });
                        break;
                    // Adds the position method, summer/winter rule and language entries, so the
                    // command word sum becomes 0x04 + 0x08 + 0x10 = 0x1C.
                    case TransferEnum.Einstellungen:
                        
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.PosMethod_StartIndex,
                            EEPROM_EndAdress = indizes.PosMethod_StartIndex + 4,
                            CRC_Adress = indizes.PosMethod_CRCIndex,
                            CRC_Range = indizes.PosMethod_CRC_Range,
                            CRC_StartRange = indizes.PosMethod_CRC_StartRange,
                            Command = 0x04
                        });

                        
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.SoWi_StartIndex,
                            EEPROM_EndAdress = indizes.SoWi_StartIndex,
                            CRC_Adress = indizes.SoWi_CRCIndex,
                            CRC_Range = indizes.SoWi_CRC_Range,
                            CRC_StartRange = indizes.SoWi_CRC_StartRange,
                            Command = 0x08
                        });

                        
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = indizes.Language_StartIndex,
                            EEPROM_EndAdress = indizes.Language_StartIndex,
                            CRC_Adress = indizes.Language_CRCIndex,
                            CRC_Range = indizes.Language_CRC_Range,
                            CRC_StartRange = indizes.Language_CRC_StartRange,
                            Command = 0x10
                        });

                        break;
                    default:
                        break;
                }               
                
            }
            return returnlist;
        }

        /// <summary>
        /// Get Indizes for certain TransferItem for Switch Controll 1813 easy
        /// </summary>
        /// <param name="indizes">All <see cref="EEPROM_Indizes"/></param>
        /// <param name="TransferItem">Item that has been selected to transfer</param>
        /// <returns></returns>
        private List<EEPROM_Helper_Class> GetEEPROMIndizesForTransferItemSC1813easy(EEPROM_Indizes indizes, CheckItem TransferItem)
        {
            // Uses fixed addresses and ignores the passed indices. Each CRC is stored in the two
            // bytes at CRC_Adress; for example, switching times fill 76 to 81 and their CRC over
            // 76 to 81 goes to 82 and 83.
            List<EEPROM_Helper_Class> returnlist = new List<EEPROM_Helper_Class>();
            if (TransferItem.Checked)
            {
                TransferEnum _transferEnum = (TransferEnum)TransferItem.ID;
                switch (_transferEnum)
                {
                    case TransferEnum.Schaltzeit:

                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 76,
                            EEPROM_EndAdress = 81,
                            CRC_Adress = 82,
                            CRC_Range = 6,
                            CRC_StartRange = 76,
                            Command = 0x01
                        });
                        break;
                    case TransferEnum.DatumZeit:
                        // Time and date fill 84 to 89, and the CRC over those six bytes goes to 90
                        // and 91.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 84,
                            EEPROM_EndAdress = 89,
                            CRC_Adress = 90,
                            CRC_Range = 6,
                            CRC_StartRange = 84,
                            Command = 0x02
                        });
                        break;
                    case TransferEnum.PosMethod:
                        // Position method and summer/winter rule share one CRC block: 68 to 73,
                        // stored at 74 and 75. Writing either one recomputes the same checksum.
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 68,
                            EEPROM_EndAdress = 72,
                            CRC_Adress = 74,
                            CRC_Range = 6,
                            CRC_StartRange = 68,
                            Command = 0x04
                        });
                        break;
                    case TransferEnum.SommerWinterRegel:
                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 73,
                            EEPROM_EndAdress = 73,
                            CRC_Adress = 74,
                            CRC_Range = 6,
                            CRC_StartRange = 68,
                            Command = 0x08
                        });
                        break;
                    // Language has no range for this model, so selecting it changes nothing.
                    case TransferEnum.UhrenSprache:
                        break;
                    // Adds the entries for 0x04 and 0x08, giving a command sum of 0x0C.
                    case TransferEnum.Einstellungen:

                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 68,
                            EEPROM_EndAdress = 72,
                            CRC_Adress = 74,
                            CRC_Range = 6,
                            CRC_StartRange = 68,
                            Command = 0x04
                        });


                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 73,
                            EEPROM_EndAdress = 73,
                            CRC_Adress = 74,
                            CRC_Range = 6,
                            CRC_StartRange = 68,
                            Command = 0x08
                        });
                        break;
                    default:
                        break;
                }

            }
            return returnlist;
        }

        /// <summary>
        /// Get Indizes for certain TransferItem for Twilight Switch easy
        /// </summary>
        /// <param name="indizes">All <see cref="EEPROM_Indizes"/></param>
        /// <param name="TransferItem">Item that has been selected to transfer</param>
        /// <returns></returns>
        private List<EEPROM_Helper_Class> GetEEPROMIndizesForTransferItemTwilightSwitcheasy(EEPROM_Indizes indizes, CheckItem TransferItem)
        {
            // Starts from the SC1813 easy entries and changes only the Einstellungen case.
            List<EEPROM_Helper_Class> returnlist = GetEEPROMIndizesForTransferItemSC1813easy(indizes, TransferItem);
            if (TransferItem.Checked)
            {
                TransferEnum _transferEnum = (TransferEnum)TransferItem.ID;
                switch (_transferEnum)
                {
                    case TransferEnum.Einstellungen:
                        // Swaps the position method entry for the block 92 to 99, with its CRC
                        // over eight bytes stored at 100 and 101. The command sum becomes 0x08 +
                        // 0x10 = 0x18, and the summer/winter entry still recomputes the CRC over
                        // 68 to 73.
                        var PosMethodToRemove = returnlist.Where(x => x.Command == 0x04).FirstOrDefault();
                        if (PosMethodToRemove != null)
                            returnlist.Remove(PosMethodToRemove);

                        returnlist.Add(new EEPROM_Helper_Class()
                        {
                            ItemType = _transferEnum,
                            EEPROM_StartAdress = 92,
                            EEPROM_EndAdress = 99,
                            CRC_Adress = 100,
                            CRC_Range = 8,
                            CRC_StartRange = 92,
                            Command = 0x10
                        });
                        break;
                }

            }
            return returnlist;
        }

        /// <summary>
        /// This Class describes indizies of the Clock to Overwrite with input data  
        /// </summary>
        private class EEPROM_Helper_Class
        {
            /// <summary>
            /// Entries of type DatumZeit take their bytes from the current time instead of from the
            /// user payload.
            /// </summary>
            public TransferEnum ItemType { get; set; }
            /// <summary>
            /// First byte index written, inclusive.
            /// </summary>
            public int EEPROM_StartAdress { get; set; } = -1;

            /// <summary>
            /// Last byte index written, also inclusive; equal start and end write one byte.
            /// </summary>
            public int EEPROM_EndAdress { get; set; } = -1;

            /// <summary>
            /// The CRC low byte goes here and the high byte to the next index.
            /// </summary>
            public int CRC_Adress { get; set; } = -1;

            /// <summary>
            /// Number of bytes, counted from CRC_StartRange, that are fed into the checksum.
            /// </summary>
            public int CRC_Range { get; set; } = -1;
            public int CRC_StartRange { get; set; } = -1;
            /// <summary>
            /// Added into the command word. Values are single bits such as 0x01 and 0x10, so
            /// distinct entries do not overlap.
            /// </summary>
            public int Command { get; set; } = 0x00;
        }






        /// <summary>
        /// Overwrites Payload with input data
        /// </summary>
        /// <param name="oldPayLoad">Old data read out from device</param>
        /// <param name="userPayLoad">Data that the user has choosen to change</param>
        /// <param name="indizesToOverwrite">List of a class that describes what indizes will be overwritten with userdefined data</param>
        /// <param name="CommandPosition"></param>
        /// <param name="CMD_ReqeustPosition"></param>
        /// <param name="CMD_No_Position"></param>
        /// <returns></returns>
        private List<Byte>OverwritePayLoad(List<Byte> oldPayLoad, List<Byte> userPayLoad, List<EEPROM_Helper_Class> indizesToOverwrite, int CommandPosition = 0x0A, int CMD_ReqeustPosition = 0x08, int CMD_No_Position = 0x09)
        {
            // This is the caller's list itself, not a copy, so every change below also shows in
            // oldPayLoad.
            var RetrunList = oldPayLoad;
            try
            {
                // Commands are added, not combined with OR, so an entry that appears twice adds
                // its value twice; for example, 0x04 + 0x04 = 0x08.
                int TransmitCommandByteOfAllItems = 0;
                List<Byte> TimeDate = new List<Byte>();
                // Builds six bytes in the order hour, minute, second, year minus 2000, month and
                // day. Convert.ToByte throws for values outside 0 to 255, which the catch below
                // handles.
                DateTime SendetTime = DateTime.Now;
                TimeDate.Add(Convert.ToByte(SendetTime.Hour));
                TimeDate.Add(Convert.ToByte(SendetTime.Minute));
                TimeDate.Add(Convert.ToByte(SendetTime.Second));
                TimeDate.Add(Convert.ToByte(SendetTime.Year - 2000));
                TimeDate.Add(Convert.ToByte(SendetTime.Month));
                TimeDate.Add(Convert.ToByte(SendetTime.Day));
                // Shared across all entries and never reset, so a second DatumZeit entry would
                // read past the six bytes and throw.
                int TimeDateCounter = 0;
                foreach (EEPROM_Helper_Class item in indizesToOverwrite)
                {
                    TransmitCommandByteOfAllItems += item.Command;

                    // The user byte is taken from the same index it is written to, so userPayLoad
                    // must reach at least the highest end address.
                    for (int EEPROM_Counter = item.EEPROM_StartAdress; EEPROM_Counter <= item.EEPROM_EndAdress; EEPROM_Counter++)
                    {
                        if (item.ItemType == TransferEnum.DatumZeit)
                        {
                            RetrunList[EEPROM_Counter] = TimeDate.ElementAt(TimeDateCounter);
                            TimeDateCounter++;
                        }
                        else
                            RetrunList[EEPROM_Counter] = userPayLoad.ElementAt(EEPROM_Counter);
                    }
                    Byte[] _CRC_Array = null;
                    // GetRange throws if the CRC range runs past the end of the list; the catch
                    // turns that into a userPayLoad return.
                    _CRC_Array = RetrunList.GetRange(item.CRC_StartRange, item.CRC_Range).ToArray();
                    if (_CRC_Array != null)
                    {
                        // The checksum is stored little-endian; for example, 0x1234 puts 0x34 at
                        // CRC_Adress and 0x12 after it.
                        int CRC_Value = CheckSummHelper.GenerateChecksumCRC16(_CRC_Array, 0, _CRC_Array.Length);
                        RetrunList[item.CRC_Adress] = (byte)(CRC_Value & 255);
                        RetrunList[item.CRC_Adress + 1] = (byte)((CRC_Value >> 8) & 255);
                    }
                }
                // For example, Einstellungen alone on a default clock writes 0x1C to index 10 and
                // 0x00 to index 11.
                RetrunList[CommandPosition] = (byte)(TransmitCommandByteOfAllItems & 255);
                RetrunList[CommandPosition + 1] = (byte)((TransmitCommandByteOfAllItems >> 8) & 255);
                // Increments the previous counter byte from the same list. In the default
                // unchecked context, a counter of 255 wraps to 0.
                RetrunList[CMD_No_Position] = (byte)(oldPayLoad.ElementAt(CMD_No_Position) + 1);

                return RetrunList;


            }
            catch (Exception)
            {
                // On any exception the user payload is returned instead. The read list may by then
                // already be partly overwritten.
                return userPayLoad;
            }
        }

        /// <summary>
        /// Generate a projet from the returndata of NFC device 
        /// </summary>
        /// <param name="ReadData">Readdata from NFC device <see cref="NFC_Read_Class"/></param>
        /// <returns></returns>
        public async Task<(UserProject clock, bool success)>GenerateProjectFromReadData(NFC_Read_Class ReadData)
        {   
            // Returns a null project when no clock matches the password or the name is null. It
            // returns the project with false when the payload is missing or empty.
            bool NFC_ProjectSuccessFullyLoaded = false;
            // Finds the clock by the password the read reported. An unmatched password has already
            // become RequestTransceive in ReadNFCDevice, so that clock is looked up.
            IClockSettings _clock = Models.Project.Clocks.AvailableClocks.Find(x=> x.transferTechnology.NFC_Password == ReadData.UsedPassword);
            if(_clock == null) { return (null,false); }

            if (ReadData == null) { return (null, false); } //No clock found
            if (ReadData.ClockName == null) { return (null, false); } //No clock found
            // The project is created from the clock name that FindEnumPasswordForUsedNFCPassword
            // returned.
            UserProject retrunproject = new UserProject(ReadData.ClockName, 0, false);

            (int StartIndex, int EndIndex) SWTIndexes = GetEEPROM_SWTIndexesForClock(_clock);
            if (ReadData == null) { return (retrunproject, NFC_ProjectSuccessFullyLoaded); } //No clock found
            // A project without switching times is returned together with false, so callers can
            // tell it was not loaded.
            if (ReadData.Payload == null) { return (retrunproject, NFC_ProjectSuccessFullyLoaded); } //Error while reading Data          
            if (ReadData?.Payload?.Count() == 0) { return (retrunproject, NFC_ProjectSuccessFullyLoaded); } //Error while reading Data

            (await TranscieveConverter.DecodeByteArrayToSWTs(retrunproject, ReadData.Payload.ToArray(),
                                                                SWTIndexes.StartIndex,
                                                                SWTIndexes.EndIndex)).ForEach(x => retrunproject.UserSWTList.Add(x, false));

            // Options are decoded from the whole payload, independent of the switching-time range.
            var Options = TranscieveConverter.DecodeEEPROMOptionsNFC(retrunproject, ReadData.Payload.ToArray());

            retrunproject.ClockOptions = Options;            
            // Success is reported only after both decoders have run.
            NFC_ProjectSuccessFullyLoaded = true;
            return (retrunproject, NFC_ProjectSuccessFullyLoaded);
        }

        /// <summary>
        /// Gets the Indexes of the SWTs for certain clock
        /// </summary>
        /// <param name="clock"></param>
        /// <returns></returns>
        private (int StartIndex, int EndIndex) GetEEPROM_SWTIndexesForClock(IClockSettings clock)
        {
            // SC1813 easy clocks hold their switching times at the fixed range 76 to 80, which is
            // checked before any password.
            if (clock.is1813Easy)
                return (76, 80);            

            // Every technology value reaches the same password check, so the technology does not
            // change the result.
            switch (clock.transferTechnology.Technology)
            {
                case TransferTechnology.en_Transfertechnology.Infrarot:
                case TransferTechnology.en_Transfertechnology.NFC:
                default:

                    switch (clock.transferTechnology.NFC_Password)
                    {
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_3_Störsender:
                            // Eight bytes per switching time from index 84; for example, MaxSWTs
                            // of 20 gives the range 84 to 244.
                            return (84, (84 + (clock.MaxSWTs * 8)));
                        case TransferTechnology.en_NFCPasswords.RequestTransceive:
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_E14:
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_LB:
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_E14_LB:
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_1_Scheinwerfer:
                        case TransferTechnology.en_NFCPasswords.RequestTransceive_1_Scheinwerfer_3_Stoersender:
                        default:
                            break;
                    }
                    break;

            }
            
            // All other clocks use the range 64 to 512.
            return (64, 512);

        }
        #endregion
        #region IDisposeables
        /// <summary>
        /// Guards against detaching the handler twice when Dispose is called more than once.
        /// </summary>
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only the plugin subscription is removed. The NFCActionFinished handler and the
                // Android popup are left as they are.
                CrossNFC.Current.OnEventAppeared -= Current_OnEventAppeared;
                disposedValue = true;
            }
        }        
        /// <summary>
        /// Calls Dispose(true); the disposing flag does not change what Dispose(bool) does.
        /// </summary>
        public void Dispose()
        {            
            Dispose(true);
        }
        #endregion
    }
}
