/*
 * Contract for removing a bond, chosen by device name, returning a bool.
 */
using Plugin.BluetoothLE;
using Xamarin.Forms;

namespace Save_n_carry.Interfaces
{
    public interface IClearBond
    {
        bool removeBondForDevice(string NameOfDevice);
    }
}
