/*
 * Configures the RC variant of the BLE shutter clock with two channels and builds its settings and
 * options lists for the UI. The constructor fills in defaults on properties the base class
 * provides. GetUISettings and GetUIOptions each start from the base list and append this model's
 * items, so base items always come first. EA46_RC derives from this class and overwrites the name
 * and clock ID afterwards.
 */
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.Project;
using System.Collections.Generic;
using Plugin.Clocks;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;
using Save_n_carry.Models.BaseClasses.Helper;

namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA3622_RC : CoreBLEShutterDevice
    {
        public EA3622_RC()
        {
            ChannelCount = 2;
            SummertimeProps.SummertimeRule = SummerTimes.en_SummerTimes.Mitteleuropa;
            SummertimeProps.AvailableSummertimeRules = new List<SummerTimes.en_SummerTimes>()
            {
                SummerTimes.en_SummerTimes.ohne,
                SummerTimes.en_SummerTimes.Mitteleuropa,
            };
            Clockname = $"EA 36.22 pro4 [RC]";
            MaxSWTs = 100;
            SWTList = new SWTListClass();

            TransferTechnology.OEM_ID = BLEProductDefines.en_oem_id.OEM_ID;
            TransferTechnology.OEM_ClockType = BLEProductDefines.en_Clock_type.BLE_3622_RC;
            TransferTechnology.OEM_ClockID = 0;
            TransferTechnology.OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Defs_Design3622_RC;
            TransferTechnology.OEM_Hybrid_ClockType = 0;

            Astro_Props.iPosMethod = ClockPosMethods.en_PosMethods.ON_TIME_ZONE;
            // Clearing first leaves exactly these two methods, whatever defaults Astro_Props
            // started with, and OpenPosMethodPage offers only this list.
            Astro_Props.AvailablePosMethods.Clear();
            Astro_Props.AvailablePosMethods.Add(ClockPosMethods.en_PosMethods.ON_TIME_ZONE);
            Astro_Props.AvailablePosMethods.Add(ClockPosMethods.en_PosMethods.USER);
        }

        public override RemoteSettingsClass.RemoteSettingsList GetUISettings()
        {
            var List = base.GetUISettings();

            // Coordinate items are added only for ON_TIME_ZONE or USER, and every method picked
            // from the constructor's list meets this condition.
            if ((Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.ON_TIME_ZONE) || (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.USER))
            {
                SettingsToUiConverter.Create_KoorindateItems(Astro_Props.iLongitude, Astro_Props.iLatitude, Astro_Props.iGMT).ForEach(item => List.Add(item));
            }

            return List;
        }

        public override RemoteSettingsClass.RemoteSettingsList GetUIOptions()
        {
            var List = base.GetUIOptions();

            // Blocking times come back as a list, morning then evening, and are appended before
            // the runtime, return impulse, external input and output mode items, which sets their
            // order in the returned list.
            SettingsToUiConverter.Create_BlockingTimes(RC_Props.CurrentAstroBlockingMorning, RC_Props.CurrentAstroBlockingEvening).ForEach(BlockingItem => List.Add(BlockingItem));

            List.Add(SettingsToUiConverter.Create_RunTime(RC_Props.CurrentRuntime));
            List.Add(SettingsToUiConverter.Create_ReturnImpuls(RC_Props.CurrentReturnImpuls));
            List.Add(SettingsToUiConverter.Create_ExtInput());
            List.Add(SettingsToUiConverter.Create_RC_OutputMode(RC_Props.OutputMode));
            return List;
        }

    }
}
