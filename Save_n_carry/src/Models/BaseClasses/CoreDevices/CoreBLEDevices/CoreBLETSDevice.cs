/*
 * Transponder variant of the BLE device that sets only the transponder clock function type and a
 * BLE transfer technology, and returns the inherited settings and options lists unchanged.
 */
using Plugin.Clocks;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices
{
	public class CoreBLETSDevice : CoreBLEDevice
	{
		public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology() { Technology = TransferTechnology.en_Transfertechnology.BLE };
		
		public CoreBLETSDevice()
        {
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.transponder;
        }

		public override RemoteSettingsList GetUISettings()
		{
			RemoteSettingsList items = base.GetUISettings();

			return items;
		}

		public override RemoteSettingsList GetUIOptions()
		{
			return base.GetUIOptions();
		}
	}
}
