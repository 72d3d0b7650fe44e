/*
 * Common base for the Bluetooth LE clock devices, adding name, MAC address, MTU and remote flags
 * on top of TimeSwitchBaseClass.
 */
using System.Threading.Tasks;
using System.Reactive.Subjects;

using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

using Plugin.BluetoothLE;

using Plugin.Clocks;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices
{
    public class CoreBLEDevice : TimeSwitchBaseClass
	{
		#region Device Properties

		public bool IsMTUChangeAvailable { get; set; }
        public string DeviceName { get; set; }
        public string DeviceMacAdress { get; set; }
        public bool IsRemoteAvailable { get; set; }
		public bool IsRemoteDevice { get; set; }

		#endregion

		#region Read / Write

		/// <summary>
		/// Returns false and writes nothing; being virtual, a subclass can supply the actual BLE
		/// write.
		/// </summary>
		public virtual async Task<bool> UpdateSettingsViaBLE(Models.RemoteSettings.RemoteSettingsClass.RemoteSettings value, string newValue)
		{
			return false;
		}		

		#endregion
	}
}
