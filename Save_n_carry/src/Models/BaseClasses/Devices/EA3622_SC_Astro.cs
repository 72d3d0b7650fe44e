/*
 * Configures the astro variant of the BLE 36.22 clock: two channels, summer-time defaults,
 * transfer identifiers and astro position methods. It also extends the base settings and options
 * lists. Constructor values are set after the base constructor, so they replace any base defaults,
 * and EA4622_SC_Astro then overwrites the name and clock ID in turn. Its options add only the
 * external-input item.
 */
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.Project;
using System.Collections.Generic;
using Save_n_carry.Models.RemoteSettings;
using Plugin.Clocks;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;
using Save_n_carry.Models.BaseClasses.Helper;

namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA3622_SC_Astro : CoreBLEAstroDevice

    {
        public EA3622_SC_Astro()
        {
            ChannelCount = 2;
            Clockname = $"EA 36.22 pro4 [SC Astro]";
            SummertimeProps.SummertimeRule = SummerTimes.en_SummerTimes.Mitteleuropa;
            SummertimeProps.AvailableSummertimeRules = new List<SummerTimes.en_SummerTimes>()
            {
                    SummerTimes.en_SummerTimes.ohne,
                    SummerTimes.en_SummerTimes.Mitteleuropa,
            };
            MaxSWTs = 100;
            SWTList = new SWTListClass();

            TransferTechnology.OEM_ID = BLEProductDefines.en_oem_id.OEM_ID;
            TransferTechnology.OEM_ClockType = BLEProductDefines.en_Clock_type.BLE_3622_RC;
            TransferTechnology.OEM_ClockID = 0;
            TransferTechnology.OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Defs_Design3622;
            // Shares OEM_ClockType and OEM_Hybrid_DeviceType with the Week model, and differs from
            // it only in this value, which is 0 there.
            TransferTechnology.OEM_Hybrid_ClockType = 1;

            Astro_Props.iPosMethod = ClockPosMethods.en_PosMethods.ON_TIME_ZONE;
            // Clearing before adding leaves exactly ON_TIME_ZONE and USER as the choices.
            Astro_Props.AvailablePosMethods.Clear();
            Astro_Props.AvailablePosMethods.Add(ClockPosMethods.en_PosMethods.ON_TIME_ZONE);
            Astro_Props.AvailablePosMethods.Add(ClockPosMethods.en_PosMethods.USER);

        }

        public override RemoteSettingsClass.RemoteSettingsList GetUISettings()
        {
            var List = base.GetUISettings();

            // Longitude, latitude and GMT items are appended only for ON_TIME_ZONE or USER, the
            // two methods the constructor makes available.
            if ((Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.ON_TIME_ZONE) || (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.USER))
            {
                SettingsToUiConverter.Create_KoorindateItems(Astro_Props.iLongitude, Astro_Props.iLatitude, Astro_Props.iGMT).ForEach(item => List.Add(item));
            }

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
