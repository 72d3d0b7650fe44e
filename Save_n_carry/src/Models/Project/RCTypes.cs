// Written for this repo (the class was missing): the clock types (Hybrid_ClockType) of an EA clock in the
// shutter role, numbered as Plugin.BLE_ProductDefines' en_Hybrid_ClockTypes (Rollladen, RollladenJalousie).
namespace Save_n_carry.Models.Project
{
    public static class RCTypes
    {
        public enum en_ClockTypes
        {
            /// <summary>
            /// Shutter control
            /// </summary>
            SRC,
            /// <summary>
            /// Blind (jalousie) control
            /// </summary>
            JRC
        }
    }
}
