/*
 * Lets the user rename a connected Bluetooth LE clock and keeps the project's weekly switching
 * times in sync with a seven-row list shown in the UI. Each weekday row has two entries, one for
 * channel 1 and one for channel 2. CreateCLDxFromSWTList turns the rows into two switching-time
 * records per row in project.UserSWTList. CreateSWTListFromProject goes the other way, rebuilding
 * SWT_List from those records and then calling CreateCLDxFromSWTList so the records come back in
 * row order. FillList adds blank rows, and the toolbar handlers pass a row and a weekday mask to
 * UserChangeSWT. All of these methods share project, SWT_List and the BLE connection object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AppLanguages;
using Plugin.Clocks;
using Save_n_carry.Models.RCHelper;
using Save_n_carry.Models.DisplayActionModel;
using Rg.Plugins.Popup.Services;
using static Save_n_carry.Models.RCHelper.Defines;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BTDatabase;
using Localization = AppLanguages.AppResources.Localization;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.BluetoothLE;
using System.Collections.Concurrent;
using Save_n_carry.Models.Project;
using Save_n_carry.Views;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Only runs when the project transfers over BLE. Without a BLE object it opens the system
        /// settings if the adapter is off, or else scans and connects and returns without renaming.
        /// A disconnected device is also only reconnected. Renaming happens only when already
        /// connected.
        /// </summary>
        private async Task CreateChangeClockNamePage()
        {
            if (project.ClockSettings.transferTechnology.Technology != TransferTechnology.en_Transfertechnology.BLE)
            {
                return;
            }

            // This call does not prompt for a name. The user has to start the rename again once
            // the scan and connect has finished.
            if (BLE == null)
            {
                if (CoreBLE.CheckAdapterState(CoreBLE.BLEAdapter.Status) == false)
                {
                    CoreBLE.OpenSettings();
                    return;
                }
                await ScanAndConnectToDevice();
            }
            else if ((BLE == null) || (BLE.myBLEDevice.Status != ConnectionStatus.Connected))
            {
                await ScanAndConnectToDevice();
            }
            else
            {
                // Checks the device against the stored known-device list by its device and MAC
                // address. The result decides the starting name and whether a friendly name and a
                // database update follow.
                List<BT_Device_db.bt_device_table> LoadedDevices = await BTKonfiguration.LoadKnownDevices();
                bool IsDeviceAlreadyKnown = BTKonfiguration.CheckIfDeviceIsKnown(BLE.myBLEDevice, BLE.MacAdress, LoadedDevices);
                string newClockName;

                if (IsDeviceAlreadyKnown == true)
                {
                    newClockName = BLE.BLEDeviceStruct.BT_DeviceSettings.technicalName;
                }
                else
                {
                    newClockName = BLE.BLEDeviceName;
                }

                // The rename prompt is offered only when the clock has no remote function
                // available; otherwise the method returns and nothing changes. The input field is
                // prefilled with project.BLEDeviceName. Any result other than Save ends the
                // method.
                if (project.ClockSettings.clockFunctions.IsRemoteAvailable == false)
                {
                    // User hat das Wechseln des Gerätenamens ausgewählt
                    Item DA = await DisplayActionModel.CreateInputPageAsync(AppLanguages.AppResources.Notifications.Localization.InputPopUp_GeräteName, project.BLEDeviceName, null, false, ClosePopUpPageToken.Token);
                    if (DA.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    {
                        return;
                    }
                    newClockName = DA.ItemText;
                }
                else
                {
                    return;
                }

                // Stops if the saved input gave no text.
                if (newClockName == null)
                {
                    return;
                }


                // Schreibe neuen Namen
                string DeviceName = newClockName.ToUpper();

                // An empty name is not written, but a known device still goes on to the
                // friendly-name step below.
                if (DeviceName.Length > 0)
                {
                    // Names are cut to 13 characters after being uppercased. For example,
                    // "LivingRoomClock1" becomes "LIVINGROOMCLOCK1", which is cut to
                    // "LIVINGROOMCLO".
                    if (DeviceName.Length > 13)
                    {
                        DeviceName = DeviceName.Substring(0, 13);
                    }
                    // The new name goes to the device first, then to the connection object, the
                    // connected label and the project, so they all show the same text.
                    if (BLE != null)
                    {
                        BLE.WriteBLEDeviceName(DeviceName);
                        BLE.BLEDeviceName = DeviceName;
                        UhrenName = Localization.Connected + ": "  + DeviceName;
                        project.BLEDeviceName = DeviceName;
                    }
                }

                // A known device also gets a friendly name. If that prompt is cancelled, the new
                // technical name stays on the device but the database record is left unchanged.
                if (IsDeviceAlreadyKnown == true)
                {
                    var FriendlyNameFlag = await BTKonfiguration.CreateFriendlyName(BLE.BLEDeviceStruct.BT_DeviceSettings.friendlyName);

                    if (FriendlyNameFlag.Item2 != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    { return; }

                    BLE.BLEDeviceStruct.BT_DeviceSettings.technicalName = DeviceName;
                    BLE.BLEDeviceStruct.BT_DeviceSettings.friendlyName = FriendlyNameFlag.Item1;
                    await BTKonfiguration.UpdateDeviceInDataBase(BLE.BLEDeviceStruct.BT_DeviceSettings);

                    // The label switches from the technical name to the friendly name once the
                    // database has been updated.
                    UhrenName = Localization.Connected + ": " + BLE.BLEDeviceStruct.BT_DeviceSettings.friendlyName;
                }
            }
        }

        #region private methods 

        /// <summary>
        /// Adds seven blank rows with IDs 0 to 6, Monday to Sunday in that order, and does not
        /// clear SWT_List first. Each row shows "--:--" with the invisible manual icon for both
        /// entries.
        /// </summary>
        private void FillList()
        {
            for (int i = 0; i <= 6; i++)
            {
                string weekday = null;

                switch (i)
                {
                    case 0:
                        weekday = Localization.Wochentage_kurz_Montag;
                        break;

                    case 1:
                        weekday = Localization.Wochentage_kurz_Dienstag;
                        break;

                    case 2:
                        weekday = Localization.Wochentage_kurz_Mittwoch;
                        break;

                    case 3:
                        weekday = Localization.Wochentage_kurz_Donnerstag;
                        break;

                    case 4:
                        weekday = Localization.Wochentage_kurz_Freitag;
                        break;

                    case 5:
                        weekday = Localization.Wochentage_kurz_Samstag;
                        break;

                    case 6:
                        weekday = Localization.Wochentage_kurz_Sonntag;
                        break;
                }

                SWT_List.Add(new RCListStruct
                {
                    ID = i,
                    WochentagBinding = weekday,
                    FunctionGrafic_FirstEntry = "ic_manual_invisible.png",
                    SWT_FirstEntry = "--:--",
                    FunctionGrafic_SecondEntry = "ic_manual_invisible.png",
                    SWT_SecondEntry = "--:--",
                    SWT_SecondEntry_TextColor = Xamarin.Forms.Color.Black,
                    SWT_FirstEntry_TextColor = Xamarin.Forms.Color.Black,
                    SWTBackgrounColor = "Transparent"
                });
            }
        }

        /// <summary>
        /// Rebuilds project.UserSWTList from scratch, adding two records per row. The channel 1
        /// record uses the first entry with an impulse of ClockOptions.MaxAbfahrdauer. The channel
        /// 2 record uses the second entry with the project's AbfahrdauerTime. The row ID selects
        /// the single weekday, so it must be 0 to 6 or indexing Weekday throws.
        /// </summary>
        private void CreateCLDxFromSWTList()
        {
            project.UserSWTList.Clear();

            foreach (var item in SWT_List)
            {
                bool[] Weekday = new bool[7]; // alle false
                int AbfahrDauer = project.ClockSettings.clockOptions.AbfahrdauerTime;
                int Impulsdauer = ClockOptions.MaxAbfahrdauer;

                // Both records of a row get the same Weekday array instance.
                Weekday[item.ID] = true;

                bool[] TransferChannelList_First = new bool[2] { true, false }; // Kanal 1 -
                SchalttypClass.en_UsedSchalttyp Schalttyp_First = SchalttypClass.en_UsedSchalttyp.EINSCHALTEN;
                SchaltfunktionClass.en_UsedSchaltfunktion Schaltfunktion_First = SchaltfunktionClass.en_UsedSchaltfunktion.EINMALIG;
                int Time_First = 0;
                // The entry's icon picks the function. The auto icon converts the time text. The
                // astro icon parses an offset. The invisible icon marks the slot as unused. Any
                // other icon keeps EINMALIG with time 0.
                switch (item.FunctionGrafic_FirstEntry)
                {
                    case "ic_auto_black.png":
                        {
                            Time_First = OptionsToUIConverter.ConvertRCOptionsStringToInt(item.SWT_FirstEntry, ClockOptions.RCOptionsEnum.AUTOMATIC);
                            break;
                        }
                    case "ic_astro.png":
                        {
                            Schaltfunktion_First = SchaltfunktionClass.en_UsedSchaltfunktion.ASTRO_ONE;
                            // The text is parsed by dropping " min" and then the first character,
                            // which is the sign. For example, "-30 min" gives 30, the minus turns
                            // it into -30, and adding 90 stores 60; "+15 min" stores 105. This
                            // also works when " min" has already been moved into the prefix, as
                            // CreateSWTListFromProject does. Text that is not a number makes
                            // short.Parse throw.
                            Time_First = short.Parse(item.SWT_FirstEntry.Replace(" min", "").Remove(0, 1));
                            // The check for a value above 0 keeps "-0" at 0.
                            if (item.SWT_FirstEntry.Contains("-") && Time_First > 0)
                            {
                                Time_First *= -1;
                            }
                            Time_First += 90;
                            break;
                        }
                    case "ic_manual_invisible.png":
                        {
                            Schaltfunktion_First = SchaltfunktionClass.en_UsedSchaltfunktion.KEINE_FUNKTION_GENUTZT;
                            break;
                        }
                }

                bool[] TransferChannelList_Second = new bool[2] { false, true }; // Kanal 2
                SchalttypClass.en_UsedSchalttyp Schalttyp_Second = SchalttypClass.en_UsedSchalttyp.EINSCHALTEN;
                SchaltfunktionClass.en_UsedSchaltfunktion Schaltfunktion_Second = SchaltfunktionClass.en_UsedSchaltfunktion.EINMALIG;
                int Time_Second = 0;

                switch (item.FunctionGrafic_SecondEntry)
                {
                    case "ic_auto_black.png":
                        {
                            Time_Second = OptionsToUIConverter.ConvertRCOptionsStringToInt(item.SWT_SecondEntry, ClockOptions.RCOptionsEnum.AUTOMATIC);
                            break;
                        }
                    case "ic_astro.png":
                        {
                            Schaltfunktion_Second = SchaltfunktionClass.en_UsedSchaltfunktion.ASTRO_TWO;
                            // Same offset encoding as channel 1, but the function is ASTRO_TWO.
                            Time_Second = short.Parse(item.SWT_SecondEntry.Replace(" min", "").Remove(0, 1));
                            if (item.SWT_SecondEntry.Contains("-") && Time_Second > 0)
                            {
                                Time_Second *= -1;
                            }
                            Time_Second += 90;
                            break;
                        }
                    case "ic_manual_invisible.png":
                        {
                            Schaltfunktion_Second = SchaltfunktionClass.en_UsedSchaltfunktion.KEINE_FUNKTION_GENUTZT;
                            break;
                        }
                }

                project.UserSWTList.Add(new SchaltzeitStructClass
                {
                    Kanal = TransferChannelList_First,
                    Schaltfunktion = Schaltfunktion_First,
                    Schalttyp = Schalttyp_First,
                    Schaltzeit = Time_First,
                    Wochentage = Weekday,
                    Impuls = Impulsdauer
                }, false);

                project.UserSWTList.Add(new SchaltzeitStructClass
                {
                    Kanal = TransferChannelList_Second,
                    Schaltfunktion = Schaltfunktion_Second,
                    Schalttyp = Schalttyp_Second,
                    Schaltzeit = Time_Second,
                    Wochentage = Weekday,
                    Impuls = AbfahrDauer
                }, false);
            }
        }

        /// <summary>
        /// Returns false without touching SWT_List if any record has no weekday array or no weekday
        /// set. Otherwise each record is placed in one of 14 slots, the empty slots are filled, and
        /// pairs of slots become the seven rows. It then calls CreateCLDxFromSWTList so UserSWTList
        /// is rebuilt in row order.
        /// </summary>
        private bool CreateSWTListFromProject()
        {
            List<RCListStruct> myList = new List<RCListStruct>();
            int RC_Listen_ID = 0;

            foreach (var item in project.UserSWTList)
            {
                if (item.Wochentage == null)
                { return false; }
                
                // Only the first weekday set in a record counts, and it gives slot 2 × day. For
                // example, a record for Wednesday and Thursday goes to slot 4 only.
                if (item.Wochentage[0]) { RC_Listen_ID = 0; }
                else if (item.Wochentage[1]) { RC_Listen_ID = 2; }
                else if (item.Wochentage[2]) { RC_Listen_ID = 4; }
                else if (item.Wochentage[3]) { RC_Listen_ID = 6; }
                else if (item.Wochentage[4]) { RC_Listen_ID = 8; }
                else if (item.Wochentage[5]) { RC_Listen_ID = 10; }
                else if (item.Wochentage[6]) { RC_Listen_ID = 12; }
                else { return false; }

                // A record that is channel 2 only takes the odd slot after its day; any other
                // channel pattern stays in the even slot. For example, Wednesday channel 2 gives 4
                // + 1 = 5.
                if ((item.Kanal[0] == false) && (item.Kanal[1] == true))
                {
                    // Dies ist - wie in der Liste die zweite Reihe der gleichen Uhr 
                    RC_Listen_ID += 1;
                }

                RCFunctionEnumList KlartextFunktion = RCDecoderClass.Encode_Function_CLDxStructToRCUIStruct(item);
                string KlartextZeit = RCDecoderClass.Encode_Time_CLDxStructToRCUIStruct(item.Schaltzeit, KlartextFunktion);
                string KlartextFunktionGrafik = RCDecoderClass.Decode_RC_en_FunctionToRCUIString(KlartextFunktion);

                // Only the first record for each slot is kept. Records whose time or icon decodes
                // to null are dropped, and their slot is filled below.
                if ((KlartextZeit != null) && (KlartextFunktionGrafik != null) && !myList.Any(x => x.ID == RC_Listen_ID))
                {
                    myList.Add(new RCListStruct
                    {
                        ID = RC_Listen_ID,
                        FunctionGrafic_FirstEntry = KlartextFunktionGrafik,
                        SWT_FirstEntry = KlartextZeit
                    });
                }
            }
            
            // Slot IDs are unique and run from 0 to 13, so after this fill the list always holds
            // exactly 14 entries. That makes the pairing by i and i + 1 below stay in range.
            if (myList.Count != 14)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (myList.FirstOrDefault(index => index.ID == i) == null)
                    {
                        myList.Add(new RCListStruct
                        {
                            ID = i,
                            FunctionGrafic_FirstEntry = "ic_manual_invisible.png",
                            FunctionGrafic_SecondEntry = "ic_manual_invisible.png",
                            SWT_FirstEntry = "--:--",
                            SWT_SecondEntry = "--:--"
                        });
                    }
                }
            }

            List<RCListStruct> sortedList = new List<RCListStruct>();
            sortedList = myList.OrderBy(x => x.ID).ToList<RCListStruct>();

            SWT_List.Clear();
            int RC_Listenplatz = 0;

            // Slots 2k and 2k + 1 become row k. The channel 2 slot's text and icon move into the
            // row's second entry, and row k takes WeekdayLabels[k].
            for (int i = 0; i < sortedList.Count; i = i + 2)
            {
                string FirstSecondEntryPreStatus = "";
                string SecondEntryPreStatus = "";

                // Die Astrozeiten sehen wirklich grottenschlecht aus, daher dürfen die Minuten nicht angezeigt werden.
                var FirstSecondEntry = sortedList.ElementAt(i).SWT_FirstEntry;
                var SecondSecondEntry = sortedList.ElementAt(i + 1).SWT_FirstEntry;
                // For astro entries, " min" is taken out of the time text and kept in the prefix
                // field, so the suffix is stored separately from the value.
                if (sortedList.ElementAt(i).FunctionGrafic_FirstEntry.Equals("ic_astro.png")) 
                {
                    FirstSecondEntry = FirstSecondEntry.Replace(" min", "");
                    FirstSecondEntryPreStatus = " min";
                }
                if (sortedList.ElementAt(i + 1).FunctionGrafic_FirstEntry.Equals("ic_astro.png"))
                {
                    SecondSecondEntry = SecondSecondEntry.Replace(" min", "");
                    SecondEntryPreStatus = " min";
                }

                SWT_List.Add(new RCListStruct
                {
                    ID = RC_Listenplatz,
                    SWT_FirstEntry = FirstSecondEntry,
                    FunctionGrafic_FirstEntry = sortedList.ElementAt(i).FunctionGrafic_FirstEntry,
                    SWT_SecondEntry = SecondSecondEntry,
                    FunctionGrafic_SecondEntry = sortedList.ElementAt(i + 1).FunctionGrafic_FirstEntry,
                    WochentagBinding = WeekdayLabels[RC_Listenplatz],
                    SWT_FirstEntryPreFix = FirstSecondEntryPreStatus,
                    SWT_SecondEntryPreFix = SecondEntryPreStatus
                });
                RC_Listenplatz++;
            }
            
            // Sortiere auch gleich die Project.Steuerung um
            CreateCLDxFromSWTList();
            return true;
        }

        /// <summary>
        /// Even IDs get the first entry's default and odd IDs get the second's. IDs of 10 and above
        /// use 09:00 and 22:00; lower IDs use 08:00 and 21:00. For example, 11 gives 22:00 and 4
        /// gives 08:00. In the 0 to 13 slot numbering of CreateSWTListFromProject, IDs 10 to 13 are
        /// the Saturday and Sunday slots.
        /// </summary>
        private TimeSpan GetDefaultTimeForCurrentSWT(int SWT_ID)
        {
            TimeSpan defaultSWT_Time = new TimeSpan();
            if (SWT_ID >= 10)
            {
                if (SWT_ID % 2 == 0)
                {
                    defaultSWT_Time = TimeSpan.Parse("09:00");
                }
                else
                {
                    defaultSWT_Time = TimeSpan.Parse("22:00");
                }
            }
            else
            {
                if (SWT_ID % 2 == 0)
                {
                    defaultSWT_Time = TimeSpan.Parse("08:00");
                }
                else
                {
                    defaultSWT_Time = TimeSpan.Parse("21:00");
                }
            }
            return defaultSWT_Time;
        }

        #endregion

        #region ToolbarItem Commands

        /// <summary>
        /// Applies the step to all seven weekdays, with no single row given.
        /// </summary>
        public void SWT_MultiUp_Clicked(Object sender, EventArgs e)
        {
            UserChangeSWT(null, UpDown.Up, new bool[7] { true, true, true, true, true, true, true });
        }

        public void SWT_MultiDown_Clicked(Object sender, EventArgs e)
        {
            UserChangeSWT(null, UpDown.Down, new bool[7] { true, true, true, true, true, true, true });
        }

        /// <summary>
        /// The tapped row comes from the TappedEventArgs parameter, and the mask is set only at
        /// that row's ID. The cast throws for any other event args, and the row ID must be 0 to 6.
        /// </summary>
        public void SWT_Up_Clicked(Object sender, EventArgs e)
        {
            bool[] SWT_ID = new bool[7];
            var X = (RCListStruct)((Xamarin.Forms.TappedEventArgs)e).Parameter;
            SWT_ID[X.ID] = true;
            UserChangeSWT(X, UpDown.Up, SWT_ID);
        }

        /// <summary>
        /// Same as SWT_Up_Clicked but steps down.
        /// </summary>
        public void SWT_Down_Clicked(Object sender, EventArgs e)
        {
            bool[] SWT_ID = new bool[7];
            var X = (RCListStruct)((Xamarin.Forms.TappedEventArgs)e).Parameter;
            SWT_ID[X.ID] = true;
            UserChangeSWT(X, UpDown.Down, SWT_ID);
        }

        #endregion
    }
}
