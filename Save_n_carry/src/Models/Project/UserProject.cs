/*
 * Builds a user project around a clock name and looks up the matching clock settings in the Clocks
 * catalogues while it is constructed. The lookup branches on whether the function type is unknown
 * and whether the name contains "SC 98" or "SC 88". It searches AvailableClocks first and uses
 * HMAvailableClocks as a fallback. When several entries share a name, it picks one by the hybrid
 * device type of its transfer technology. The chosen settings and their first positioning method
 * are then stored, and ChangeCurrentFunctionForChannel later edits those stored settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Clocks;
using static Plugin.Clocks.ClockFunctions;
using Save_n_carry.Extension.Device_972413;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.BaseClasses;
using Save_n_carry.Models.BaseClasses.Properties;

namespace Save_n_carry.Models.Project
{
    public class UserProject
    {
        public SWTListClass UserSWTList { get; set; } = new SWTListClass();
        public string ClockName { get; set; }
        public string ProjectName { get; set; }
        public string BLEDeviceName { get; set; }
        /// <summary>
        /// Stays null when the constructor finds no matching clock, and
        /// ChangeCurrentFunctionForChannel needs it to be set.
        /// </summary>
        public IClockSettings ClockSettings { get; set; }
        /// <summary>
        /// Starts as a new Optionen, and the constructor changes only its PosMethod.
        /// </summary>
        public Optionen ClockOptions { get; set; } = new Optionen();
        public ClimateProjectSensorValues ClimateProjectSensorValues { get; set; } = new ClimateProjectSensorValues();
        public Settings Twillightsettings { get; set; } = new Settings();
        public bool IsRemoteProject { get; set; }
        /// <summary>
        /// Assigned only when BaseClassTest.IsBaseClassTestActive is true during construction,
        /// otherwise it stays null.
        /// </summary>
        public TimeSwitchBaseClass TimeSwitch { get; set; }

        /// <summary>
        /// ProjectName starts equal to ClockName. ClockFunctionType is an int that is compared with
        /// en_ClockfunctionType values, and when no catalogue entry matches, ClockSettings is left
        /// null.
        /// </summary>
        public UserProject(string ClockName, int ClockFunctionType = 0, bool IsRemoteProject = false)
        {
            this.IsRemoteProject = IsRemoteProject;
            this.ClockName = ClockName;
            this.ProjectName = ClockName;

            if (BaseClassTest.IsBaseClassTestActive)
            {
                // Resolved apart from ClockSettings, from both the name and the function type.
                TimeSwitch = Clocks.GetTimeSwitchForName(ClockName,ClockFunctionType);
            }

            IClockSettings ret = null;
            // With an unknown function type, entries are matched by name only, and each entry's
            // own function type is ignored.
            if (ClockFunctionType == (int)en_ClockfunctionType.FUNCTION_TYPE_UNKNOWN)
            {
                //Not defined OldProtocol --> If Name contains SC 88 or SC 98 it's defeinitive the PC Software
                if (this.ClockName.Contains("SC 98") || this.ClockName.Contains("SC 88"))
                {
                    IClockSettings tmp_ret;
                    // Only the text before the first '/' is kept, trimmed: for "SC 98 / Demo" the
                    // key becomes "SC 98". Without a '/', the whole name is just trimmed.
                    String TrimmedName = ClockName.Split('/').ToList().First().Trim();
                    switch (TrimmedName)
                    {
                        default:
                            // The first name match wins, and HMAvailableClocks is searched only
                            // when AvailableClocks has none.
                            tmp_ret = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(TrimmedName));
                            if (tmp_ret == null)
                            {
                                tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(TrimmedName));
                            }
                            break;
                    }
                    ret = tmp_ret;
                }
                //Normal User Project with Oldprotocol
                else
                {
                    IClockSettings tmp_ret;
                    switch (this.ClockName)
                    {
                        default:
                            // Same two-step lookup, but keyed on the full, untrimmed ClockName.
                            tmp_ret = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                            if (tmp_ret == null)
                            {
                                tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                            }
                            break;
                    }
                    ret = tmp_ret;
                }
            }
            else
            {
                //New protocol
                //Check if not PC Software but SC 88 or SC 98
                if (this.ClockName.Contains("SC 98") || this.ClockName.Contains("SC 88"))
                {
                    IClockSettings tmp_ret;
                    // The key is trimmed the same way as in the unknown-type branch.
                    String TrimmedName = ClockName.Split('/').ToList().First().Trim();
                    switch (TrimmedName)
                    {
                        default:
                            // Both the name and the entry's ClockFunctionType must equal the
                            // arguments, so an entry with the same name and a different type is
                            // rejected.
                            tmp_ret = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(TrimmedName) && ((int)x.clockFunctions.ClockFunctionType == ClockFunctionType));
                            if (tmp_ret == null)
                            {
                                tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(TrimmedName) && ((int)x.clockFunctions.ClockFunctionType == ClockFunctionType));
                            }
                            break;
                    }
                    ret = tmp_ret;
                }
                else
                {
                    //Normal Device
                    List<IClockSettings> AvailClocks = Clocks.AvailableClocks.Where(x => x.ClockName.Equals(this.ClockName)).ToList();
                    //For PC Software we can have up to 3 software with the same name but different functions (Clockfunction or Factory Mode)
                    if (AvailClocks.Count() > 1)
                    {
                        // Several AvailableClocks entries share this name, so the function type
                        // picks one by the OEM hybrid device type and clock type of its transfer
                        // technology.
                        IEnumerable<IClockSettings> SearchRes;
                        switch ((en_ClockfunctionType)ClockFunctionType)
                        {
                            // Calendar variant: PC software with OEM_Hybrid_ClockType 1. If there
                            // is none, the first entry with this name is taken instead.
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_TIMESWITCH:
                                //SC 99 Calendar
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_PC_SOFTWARE) && (x.transferTechnology.OEM_Hybrid_ClockType == 1)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                }
                                else
                                {
                                    IClockSettings tmp_ret = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                                    if (tmp_ret == null)
                                    {
                                        tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                                    }
                                    ret = tmp_ret;
                                }
                                break;
                            // The factory variant has no fallback: if no PC software factory entry
                            // exists, ret stays null and ClockSettings is never set.
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_FACTORYMODE:
                                //SC 99 Factory
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_PC_SOFTWARE_FACTORY)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                }
                                break;
                            // Project variant: PC software with OEM_Hybrid_ClockType 0. It falls
                            // back to the first name match, like the calendar case.
                            case en_ClockfunctionType.FUNCTION_TYPE_UNKNOWN:
                                //SC 99 Project
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_PC_SOFTWARE) && (x.transferTechnology.OEM_Hybrid_ClockType == 0)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                }
                                else
                                {
                                    IClockSettings tmp_ret = Clocks.AvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                                    if (tmp_ret == null)
                                    {
                                        tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                                    }
                                    ret = tmp_ret;
                                }
                                break;
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_THIRDPARTY:
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_REMOTECONTROL:
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_USER:
                            case en_ClockfunctionType.FUNCTION_TYPE_HYBRID_VIRTUAL:
                            default:
                                //From here no more pc software version anymore --> Endless HM supported
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_HYBRID_MASTER)) && (x.ClockName.Equals(this.ClockName)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                    break;
                                }
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_HYBRID_CLOCK)) && (x.ClockName.Equals(this.ClockName)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                    break;
                                }
                                SearchRes = AvailClocks.Where(x => ((x.transferTechnology.OEM_Hybrid_DeviceType == Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.HYBRID_DEVICE_TYPE_ANDROID_APP)) && (x.ClockName.Equals(this.ClockName)));
                                if ((SearchRes != null) && (SearchRes.Count() > 0))
                                {
                                    ret = SearchRes.First();
                                    break;
                                }
                                break;

                        }

                    }
                    else
                    {
                        // With zero or one name match, that match is taken. With none,
                        // HMAvailableClocks is searched by name with no function-type check.
                        ret = AvailClocks.FirstOrDefault();
                        if (ret == null)
                        {
                            IClockSettings tmp_ret = Clocks.HMAvailableClocks.Find(x => x.ClockName.Equals(this.ClockName));
                            ret = tmp_ret;
                        }
                    }
                }
            }

            // When nothing matched, this block is skipped and ClockOptions keeps its default
            // PosMethod.
            if (ret != null)
            {
                ClockSettings = ret;
                ClockSettings.clockOptions = ret.clockOptions;
                // The null-conditional count skips a null or empty posMethods list. Otherwise the
                // first positioning method becomes the project's default.
                if (ClockSettings.clockOptions.posMethods?.Count > 0)
                {
                    ClockOptions.PosMethod = ClockSettings.clockOptions.posMethods.ElementAt(0);
                }
            }
        }

        /// <summary>
        /// Change the Current Clock Function for Channel Manually.
        /// </summary>
        public bool ChangeCurrentFunctionForChannel(Channels ChannelToChange, Available_Functions NewFunction)
        {
            // Changes only the first ChannelFunctions entry for the channel in the stored
            // ClockSettings. Returns false and changes nothing when the channel has no entry.
            ClockChannelFunctions ChFunc = ClockSettings.clockFunctions.ChannelFunctions.FirstOrDefault(x => x.Channel == ChannelToChange);
            if (ChFunc == null)
                return false;
            ChFunc.CurrentFunction = NewFunction;
            return true;
        }
    }
}
