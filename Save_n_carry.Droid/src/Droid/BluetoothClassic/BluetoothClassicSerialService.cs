/*
 * Declares an empty class marked as an enabled Android broadcast receiver, filtered for Bluetooth
 * device-found and discovery-finished intents.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Xamarin.Forms;

namespace Save_n_carry.Droid.BluetoothClassic
{
    [IntentFilter(new[] { BluetoothDevice.ActionFound, BluetoothAdapter.ActionDiscoveryFinished })]
    [BroadcastReceiver(Enabled = true)]
    class BluetoothClassicSerialService
    {
        
    }
}
