// Written for this repo (the class was missing): the clock catalogue of the app's OEM edition, taken from
// the lists of Plugin.Clocks.Clocks (which Plugin.Clocks.Clocks.Generate_Clock_Lists fills).
using System.Collections.Generic;
using System.Linq;
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses;
using Save_n_carry.Models.BaseClasses.Devices;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Models.Project
{
    public static class Clocks
    {
        /// <summary>
        /// The clocks of the app's edition: the ones a new project offers and a project file is matched to.
        /// </summary>
        public static List<IClockSettings> AvailableClocks { get; private set; } = new List<IClockSettings>();

        /// <summary>
        /// The HM catalogue, searched when a project's clock is not among AvailableClocks.
        /// </summary>
        public static List<IClockSettings> HMAvailableClocks
        {
            get { return Plugin.Clocks.Clocks.HM_SC_List; }
        }

        public static void SetNewClockList(List<IClockSettings> ClockList)
        {
            AvailableClocks = ClockList;
        }

        /// <summary>
        /// Takes the catalogue of the OEM's edition; editions without a catalogue of their own get the HM one.
        /// </summary>
        public static void SetClockListForOEM(en_oem_id OEM)
        {
            switch (OEM)
            {
                case en_oem_id.TalbeFen:
                    SetNewClockList(Plugin.Clocks.Clocks.MM_SC_List);
                    break;
                case en_oem_id.Valderix_AB:
                    SetNewClockList(Plugin.Clocks.Clocks.VALDERIX_SC_List);
                    break;
                case en_oem_id.Garderex_SpA:
                    SetNewClockList(Plugin.Clocks.Clocks.BEG_SC_List);
                    break;
                case en_oem_id.Zalmevex:
                    SetNewClockList(Plugin.Clocks.Clocks.ZALMEVEX_SC_List);
                    break;
                case en_oem_id.Daltator:
                    SetNewClockList(Plugin.Clocks.Clocks.DALTATOR_SC_List);
                    break;
                case en_oem_id.MELDANIX:
                    SetNewClockList(Plugin.Clocks.Clocks.MELDANIX_SC_List);
                    break;
                default:
                    SetNewClockList(Plugin.Clocks.Clocks.HM_SC_List);
                    break;
            }
        }

        /// <summary>
        /// The time switch class of a clock, by its name; the function type, when it is known, must match
        /// too. Null for a clock without one.
        /// </summary>
        public static TimeSwitchBaseClass GetTimeSwitchForName(string ClockName, int ClockFunctionType)
        {
            List<TimeSwitchBaseClass> TimeSwitches = new List<TimeSwitchBaseClass>()
            {
                new EA3622_RC(), new EA46_RC(), new EA3622_SC_Astro(), new EA4622_SC_Astro(),
                new EA3622_SC_Week(), new EA4622_SC_Week(), new EA46_TS(), new SC1810_easy()
            };

            return TimeSwitches.FirstOrDefault(x => x.Clockname == ClockName
                && (ClockFunctionType == (int)ClockFunctions.en_ClockfunctionType.FUNCTION_TYPE_UNKNOWN || (int)x.ClockFunktionType == ClockFunctionType));
        }
    }
}
