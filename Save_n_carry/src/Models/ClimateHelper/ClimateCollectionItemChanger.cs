/*
 * Lets the user pick a new climate value (temperature setpoint, humidity setpoint, temperature
 * offset or humidity offset) from a list and then either write it to a connected BLE device or
 * store it locally. All four methods follow the same path: read the current value from the
 * settings item by trimming its unit suffix, wrap the matching ClimateMinMaxValues list as indexed
 * picker entries, preselect the entry equal to the current value, and await the picker dialog. On
 * SAVE_CLICKED, the remote path changes ItemValue only after a successful
 * WriteClimateSetPointAsync and never raises the save event. The local path always updates
 * ItemValue and raises SettingsItemChangedForSaveEvent. The methods are async void, so callers
 * cannot await them or catch their exceptions, for example a failing float.Parse.
 */
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.DisplayActionModel;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.Views;
using System;
using System.Collections.Generic;

namespace Save_n_carry.Models.ClimateHelper
{
    public static class ClimateCollectionItemChanger
    {
        /// <summary>
        /// Signature for the save notification; it receives the same settings object whose
        /// ItemValue was just rewritten.
        /// </summary>
        public delegate void SettingsItemChangedDelegate(RemoteSettingsClass.RemoteSettings value);
        /// <summary>
        /// Raised only on the local path (SendViaRemote false) after ItemValue is updated;
        /// subscribers persist the change themselves.
        /// </summary>
        public static event SettingsItemChangedDelegate SettingsItemChangedForSaveEvent;

        /// <summary>
        /// For Type Ts_comfort and Ts_eco
        /// </summary>
        public async static void DoAction_SetNewTemperaturSetPoint(RemoteSettingsClass.RemoteSettings value, bool SendViaRemote = false, BLEDevice ConnectedDevice = null)
        {
            // TrimEnd strips any trailing run of space, degree sign and C, so "21.5 °C" becomes
            // "21.5" and parses as 21.5; a value with other trailing text makes float.Parse throw.
            float currentSetPoint = float.Parse(value.ItemValue.TrimEnd(new char[] { ' ', '°','C' }));

            //Items übertragen
            List<string> temperaturList = ClimateMinMaxValues.TemperaturChooseList;
            // Each picker entry keeps the list string as its text and its position as IntEnum, so
            // index 0 is the first (highest) value of the reversed list.
            List<CustomDisplayActionList> ItemsToChooseFrom = new List<CustomDisplayActionList>();
            int iterator = 0;
            temperaturList.ForEach((item) =>
            {
                ItemsToChooseFrom.Add(new CustomDisplayActionList() { DisplayText = item, IntEnum = iterator });
                iterator++;
            });

            //selectedItem suchen
            CustomDisplayActionList SelectedItem = ItemsToChooseFrom.Find((CustomDisplayActionList item) =>
            {
                // Compares the picker text with the parsed value formatted again with ToString, so
                // 21.5 matches the entry "21.5"; if nothing matches, SelectedItem is null and the
                // dialog gets no preselection.
                return item.DisplayText.Equals(currentSetPoint.ToString());
            });

            //item holen
            Item UserChoice = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.SollWertTemperatur_Equipment, ItemsToChooseFrom, SelectedItem, 10, 35);
            // Any other dialog result, such as cancel, leaves the settings item untouched.
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                //Choosed Item in remoteset schreiben

                byte type = 0xFF;
                // Only comfort and eco items map to a device type byte; the type byte is the
                // second argument of the write call below.
                if (value.ItemSettings == RemoteSettingsClass.en_Settings.en_ClimateTempKomfortValue)
                {
                    type = 0x43;
                }
                else if (value.ItemSettings == RemoteSettingsClass.en_Settings.en_ClimateTempECOValue)
                {
                    type = 0x45;
                }

                // Other item kinds stop here on both paths, so even the local value is not
                // changed.
                if (type == 0xFF)
                {
                    return;
                }

                // Remote path: the device is written first and the displayed value follows only on
                // success.
                if (SendViaRemote)
                {
                    // Without a device the choice is dropped silently; no value changes and no
                    // event is raised.
                    if (ConnectedDevice == null)
                    {
                        return;
                    }

                    // The chosen text is parsed back to a float for the write; ItemValue gets the
                    // unit suffix again only if the result reports IsSuccessful, otherwise the old
                    // value stays.
                    if ((await ConnectedDevice.WriteClimateSetPointAsync(0x54, type, float.Parse(UserChoice.ItemText))).IsSuccessful)
                    {
                        value.ItemValue = UserChoice.ItemText + " °C";
                    }
                }
                else
                {
                    // Local path: the suffix is added back so the next call's TrimEnd can parse it
                    // again.
                    value.ItemValue = UserChoice.ItemText + " °C";

                    //Event Methode in Periphal Settings
                    SettingsItemChangedForSaveEvent?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Same flow as the temperature setpoint, but with the humidity list, a "%" suffix and
        /// fixed command bytes, without the item-type check.
        /// </summary>
        public async static void DoAction_SetNewHumiditySetPoint(RemoteSettingsClass.RemoteSettings value, bool SendViaRemote = false, BLEDevice ConnectedDevice = null)
        {
            // "55 %" trims to "55" and parses as 55.
            float currentSetPoint = float.Parse(value.ItemValue.TrimEnd(new char[] { ' ', '%' }));

            //Items übertragen
            List<string> temperaturList = ClimateMinMaxValues.HumidityChooseList;
            List<CustomDisplayActionList> ItemsToChooseFrom = new List<CustomDisplayActionList>();
            int iterator = 0;
            temperaturList.ForEach((item) =>
            {
                ItemsToChooseFrom.Add(new CustomDisplayActionList() { DisplayText = item, IntEnum = iterator });
                iterator++;
            });

            //selectedItem suchen
            CustomDisplayActionList SelectedItem = ItemsToChooseFrom.Find((CustomDisplayActionList item) =>
            {
                return item.DisplayText.Equals(currentSetPoint.ToString());
            });

            //item holen
            Item UserChoice = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.HumidityThershold, ItemsToChooseFrom, SelectedItem, 10, 35);
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                //Choosed Item in remoteset schreiben
                if (SendViaRemote)
                {
                    if (ConnectedDevice == null)
                    {
                        return;
                    }

                    // Both command bytes are fixed here, since only one humidity setpoint kind
                    // exists.
                    if ((await ConnectedDevice.WriteClimateSetPointAsync(0x48, 0x53, float.Parse(UserChoice.ItemText))).IsSuccessful)
                    {
                        value.ItemValue = UserChoice.ItemText + " %";
                    }
                }
                else
                {
                    value.ItemValue = UserChoice.ItemText + " %";

                    //Event Methode in Periphal Settings
                    SettingsItemChangedForSaveEvent?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Offsets can be negative; TrimEnd removes only the trailing unit, so "-1.5 °C" parses as
        /// -1.5.
        /// </summary>
        public async static void DoAction_SetNewTemperaturOffset(RemoteSettingsClass.RemoteSettings value, bool SendViaRemote = false, BLEDevice ConnectedDevice = null)
        {
            //Current offset für Eigenschaft nach klick holen
            float currentOffset = float.Parse(value.ItemValue.TrimEnd(new char[] { ' ', '°','C' }));

            //Items übertragen
            List<string> temperaturList = ClimateMinMaxValues.TemperaturOffsetChooseList;
            List<CustomDisplayActionList> ItemsToChooseFrom = new List<CustomDisplayActionList>();
            int iterator = 0;
            temperaturList.ForEach((item) =>
            {
                ItemsToChooseFrom.Add(new CustomDisplayActionList() { DisplayText = item, IntEnum = iterator });
                iterator++;
            });

            //selectedItem suchen
            CustomDisplayActionList SelectedItem = ItemsToChooseFrom.Find((CustomDisplayActionList item) =>
            {
                // The parsed offset is matched the same way as a setpoint; for example -1.5
                // formats as "-1.5", which is an entry of the offset list.
                return item.DisplayText.Equals(currentOffset.ToString());
            });

            //item holen
            Item UserChoice = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.TemperaturOffset, ItemsToChooseFrom, SelectedItem, 10, 35);
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                //Choosed Item in remoteset schreiben
                if (SendViaRemote)
                {
                    if (ConnectedDevice == null)
                    {
                        return;
                    }

                    // Uses the same second byte as the humidity offset write; only the first byte
                    // tells the two offsets apart.
                    if ((await ConnectedDevice.WriteClimateSetPointAsync(0x74, 0x6F, float.Parse(UserChoice.ItemText))).IsSuccessful)
                    {
                        value.ItemValue = UserChoice.ItemText + " °C";
                    }
                }
                else
                {
                    value.ItemValue = UserChoice.ItemText + " °C";

                    //Event Methode in Periphal Settings
                    SettingsItemChangedForSaveEvent?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Humidity offset: same flow with the humidity offset list and a "%" suffix.
        /// </summary>
        public async static void DoAction_SetNewHumidtyOffset(RemoteSettingsClass.RemoteSettings value, bool SendViaRemote = false, BLEDevice ConnectedDevice = null)
        {
            //Current offset für Eigenschaft nach klick holen
            float currentOffset = float.Parse(value.ItemValue.TrimEnd(new char[] { ' ', '%' }));

            //Items übertragen
            List<string> temperaturList = ClimateMinMaxValues.HumidityOffsetChooseList;
            List<CustomDisplayActionList> ItemsToChooseFrom = new List<CustomDisplayActionList>();
            int iterator = 0;
            temperaturList.ForEach((item) =>
            {
                ItemsToChooseFrom.Add(new CustomDisplayActionList() { DisplayText = item, IntEnum = iterator });
                iterator++;
            });

            //selectedItem suchen
            CustomDisplayActionList SelectedItem = ItemsToChooseFrom.Find((CustomDisplayActionList item) =>
            {
                return item.DisplayText.Equals(currentOffset.ToString());
            });

            //item holen
            Item UserChoice = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.HumidityOffset, ItemsToChooseFrom, SelectedItem, 10, 35);
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                //Choosed Item in remoteset schreiben
                if (SendViaRemote)
                {
                    if (ConnectedDevice == null)
                    {
                        return;
                    }

                    // The chosen offset is written as a float; ItemValue changes only when the
                    // device reports success.
                    if ((await ConnectedDevice.WriteClimateSetPointAsync(0x68, 0x6F, float.Parse(UserChoice.ItemText))).IsSuccessful)
                    {
                        value.ItemValue = UserChoice.ItemText + " %";
                    }
                }
                else
                {
                    value.ItemValue = UserChoice.ItemText + " %";

                    //Event Methode in Periphal Settings
                    SettingsItemChangedForSaveEvent?.Invoke(value);
                }
            }
        }
    }
}
