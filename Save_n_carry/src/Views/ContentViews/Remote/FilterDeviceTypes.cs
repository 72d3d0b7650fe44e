// Written for this repo (the enums were missing): the advertised codes FilterButtonModel compares a found
// device with, under the names it uses, as the codes the app's BLE layer stores (see ClockTypeCheckerClass):
// DeviceType = en_Clock_type, Hybrid_DeviceType_ID = en_Hybrid_DeviceType (an EA clock's switching-clock role
// is Blind, its shutter role Gate; TS/HR taken as the thermostat and hygrostat roles), Hybrid_ClockType =
// SCTypes.en_ClockTypes.
using Save_n_carry.Models.Project;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Views.ContentViews.Remote
{
    public enum SC_DeviceType
    {
        DEVICE_TYPE_HYBRID = en_Clock_type.Hybrid
    }

    public enum SC_Hybrid_TypeID
    {
        DEVICE_TYPE_ID_HYBRID_CLOCK = en_Hybrid_DeviceType.Blind,
        DEVICE_TYPE_ID_HYBRID_REMOTECONTROL = en_Hybrid_DeviceType.Gate,
        DEVICE_TYPE_ID_HYBRID_TIMESTAMP = en_Hybrid_DeviceType.Thermostat,
        DEVICE_TYPE_ID_HYBRID_HEARTRATE = en_Hybrid_DeviceType.Hygrostat
    }

    public enum Hybrid_SCClockType
    {
        DAYS_OF_WEEK = SCTypes.en_ClockTypes.WZS,
        ASTRO_CLOCK = SCTypes.en_ClockTypes.AZS
    }
}
