/*
 * Configures a BLE device of the TS kind. After the base constructor it sets the name, clock ID 1
 * and summer-time defaults, offering two rules. Its settings list is the base list unchanged, and
 * its options list adds the external-input item at the end.
 */
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using System.Collections.Generic;

namespace Save_n_carry.Models.BaseClasses.Devices
{

    public class EA46_TS : CoreBLETSDevice
    {
        public EA46_TS()
        {
            Clockname = $"EA 46.22 pro4 [Klima]";
            TransferTechnology.OEM_ClockID = 1;
            SummertimeProps.SummertimeRule = SummerTimes.en_SummerTimes.Mitteleuropa;
            SummertimeProps.AvailableSummertimeRules = new List<SummerTimes.en_SummerTimes>()
            {
                    SummerTimes.en_SummerTimes.ohne,
                    SummerTimes.en_SummerTimes.Mitteleuropa,
            };
        }

        public override RemoteSettingsClass.RemoteSettingsList GetUISettings()
        {
            var List = base.GetUISettings();

            // No items are added, and the base settings list is returned as it is.
            return List;
        }

        public override RemoteSettingsClass.RemoteSettingsList GetUIOptions()
        {
            var List = base.GetUIOptions();

            List.Add(SettingsToUiConverter.Create_ExtInput());
            return List;
        }
    }
}
