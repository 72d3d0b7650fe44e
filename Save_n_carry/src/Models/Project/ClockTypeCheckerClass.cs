// Written for this repo (the class was missing): the clock-family checks, for a project by its catalogue
// entry and for a scanned device by its advertised ids. A project's transferTechnology holds the ids its
// device advertises (see ProjectViewModel.ScanForBLEDevicesWithFilter): OEM_ClockType is DeviceType,
// OEM_ClockID is Device_ID, OEM_Hybrid_DeviceType is Hybrid_DeviceType_ID and OEM_Hybrid_ClockType is
// Hybrid_ClockType.
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Models.Project
{
    public static class ClockTypeCheckerClass
    {
        #region Project

        /// <summary>
        /// The EA hybrid clocks (EA 16.11, EA 36.22 and EA 46.22 pro4).
        /// </summary>
        public static bool CheckIfHybridType(UserProject project)
        {
            return project.ClockSettings.transferTechnology.OEM_ClockType == en_Clock_type.Hybrid;
        }

        /// <summary>
        /// The hardware of an EA clock, which the catalogue gives as OEM_ClockID (EA 36.22: 0, EA 46.22: 1,
        /// EA 16.11: 2).
        /// </summary>
        public static bool CheckIfEAx6Type(UserProject project, en_Hybrid_Device device)
        {
            return CheckIfHybridType(project) && project.ClockSettings.transferTechnology.OEM_ClockID == (int)device;
        }

        public static bool CheckIfEA36Type(UserProject project)
        {
            return CheckIfEAx6Type(project, en_Hybrid_Device.EA36);
        }

        public static bool CheckIfEA46Type(UserProject project)
        {
            return CheckIfEAx6Type(project, en_Hybrid_Device.EA46);
        }

        /// <summary>
        /// The role an EA clock is set to: switching clock (Blind), shutter (Gate), thermostat, hygrostat ...
        /// </summary>
        public static bool CheckIfEA46_TType(UserProject project, en_Hybrid_DeviceType type)
        {
            return CheckIfHybridType(project) && project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType == type;
        }

        public static bool CheckIfEA36_SCType(UserProject project)
        {
            return CheckIfEA36Type(project) && CheckIfEA46_TType(project, en_Hybrid_DeviceType.Blind);
        }

        public static bool CheckForHybridRC(UserProject project)
        {
            return CheckIfEA46_TType(project, en_Hybrid_DeviceType.Gate);
        }

        public static bool CheckForHybrid_EA36_RC(UserProject project)
        {
            return CheckIfEA36Type(project) && CheckForHybridRC(project);
        }

        public static bool CheckForHybrid_EA46_RC(UserProject project)
        {
            return CheckIfEA46Type(project) && CheckForHybridRC(project);
        }

        /// <summary>
        /// SC 44.xx and SC 88.x0 pro4: the catalogue builds them (GenerateSC8840) as week clocks of type
        /// SC_Plus.
        /// </summary>
        public static bool CheckIfSC88x0pro4SC44xxpro(UserProject project)
        {
            return project.ClockSettings.transferTechnology.OEM_ClockType == en_Clock_type.SC_Plus
                && project.ClockSettings.clockFunctions.ClockFunctionType == ClockFunctions.en_ClockfunctionType.WEEK;
        }

        /// <summary>
        /// SC 98.x0 pro4: the catalogue builds it (GenerateSC98pro4) as year clock of type SC_Plus.
        /// </summary>
        public static bool CheckIfSC98x0pro4(UserProject project)
        {
            return project.ClockSettings.transferTechnology.OEM_ClockType == en_Clock_type.SC_Plus
                && project.ClockSettings.clockFunctions.ClockFunctionType == ClockFunctions.en_ClockfunctionType.YEAR;
        }

        #endregion

        #region Device

        private static bool CheckIfHybridType(BLEDeviceStruct device)
        {
            return device.CheckForClockType(en_Clock_type.Hybrid);
        }

        public static bool CheckIfEAx6Type(BLEDeviceStruct device, en_Hybrid_Device hybridDevice)
        {
            return CheckIfHybridType(device) && device.Device_ID == (int)hybridDevice;
        }

        /// <summary>
        /// The role of an EA clock.
        /// </summary>
        public static bool CheckIfEA_TypeIsOf(BLEDeviceStruct device, en_Hybrid_DeviceType type)
        {
            return CheckIfHybridType(device) && CheckForHybridType(device, type);
        }

        /// <summary>
        /// The hybrid device type of any device, an EA clock or an accessory.
        /// </summary>
        public static bool CheckForHybridType(BLEDeviceStruct device, en_Hybrid_DeviceType type)
        {
            return device.Hybrid_DeviceType_ID == (int)type;
        }

        public static bool CheckForHybridRC(BLEDeviceStruct device)
        {
            return CheckIfEA_TypeIsOf(device, en_Hybrid_DeviceType.Gate);
        }

        /// <summary>
        /// An EA 36.22 in any role.
        /// </summary>
        public static bool CheckForHybrid_EA36_XX(BLEDeviceStruct device)
        {
            return CheckIfEAx6Type(device, en_Hybrid_Device.EA36);
        }

        public static bool CheckForHybrid_EA46_RC(BLEDeviceStruct device)
        {
            return CheckIfEAx6Type(device, en_Hybrid_Device.EA46) && CheckForHybridRC(device);
        }

        /// <summary>
        /// An EA 46.22 set to a climate role (thermostat or hygrostat), the device the remote shows in its
        /// climate view (IsGSViewVisible).
        /// </summary>
        public static bool CheckForHybrid_EA46_GS(BLEDeviceStruct device)
        {
            return CheckIfEAx6Type(device, en_Hybrid_Device.EA46)
                && (CheckIfEA_TypeIsOf(device, en_Hybrid_DeviceType.Thermostat) || CheckIfEA_TypeIsOf(device, en_Hybrid_DeviceType.Hygrostat));
        }

        /// <summary>
        /// An EA clock set to an astro switching clock.
        /// </summary>
        public static bool CheckForSCAstroHybrid(BLEDeviceStruct device)
        {
            return CheckIfEA_TypeIsOf(device, en_Hybrid_DeviceType.Blind) && device.Hybrid_ClockType == (int)SCTypes.en_ClockTypes.AZS;
        }

        #endregion
    }
}
