/*
 * Removes the Bluetooth pairing of a bonded device whose name matches exactly by calling the
 * hidden removeBond method through Java reflection. It returns true after the first call that
 * succeeds and false when no device matches or every call fails.
 */
using System.Collections.Generic;
using Save_n_carry.Interfaces;
using global::Android.Bluetooth;
using Java.Lang.Reflect;

namespace Save_n_carry.Droid
{
  public class BLEBondInterface : IClearBond
  {
    public bool removeBondForDevice(string NameOfDevice)
    {
      ICollection<BluetoothDevice> pairedDevices = BluetoothAdapter.DefaultAdapter.BondedDevices;
      foreach (var device in pairedDevices)
      {
        if (device.Name.Equals(NameOfDevice))
        {
          // A failure for one device is swallowed, and the loop goes on to any later bonded device
          // with the same name.
          try
          {
            Method method = device.Class.GetMethod("removeBond", (global::Java.Lang.Class[])null);
            method.Invoke(device, (global::Java.Lang.Object[])null);
            return true;
          }
          catch (System.Exception)
          {
          }
        }
      }
      return false;
    }
  }
}
