using Plugin.BluetoothLE;
using System;

namespace Save_n_carry.Droid
{
  public class BLE_OSSpecific_Options
  {
    #region Public Functions

    /**
     * @brief Sets Plugin Bluetooth Pause
     * @param time: pause before BLE discovery
     * @return none
     */
    public void SetPauseBeforeServiceDiscovery(TimeSpan time)
    {
      // Sets a process-wide plugin setting, so it applies to every later connection, not just one
      // device.
      CrossBleAdapter.PauseBeforeServiceDiscovery = time;
    }

    #endregion
  }
}
