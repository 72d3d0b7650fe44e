/*
 * Pairs a hybrid device type with its integer hybrid type codes; the list starts empty, not null.
 */
using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
  public class HybridClockTypesClass
  {
    public HybridClockTypesClass() { }

    public en_Hybrid_DeviceType DeviceType { get; set; } 
    public List<int> ListOfHybridTypes { get; set; } = new List<int>();

  }
}
