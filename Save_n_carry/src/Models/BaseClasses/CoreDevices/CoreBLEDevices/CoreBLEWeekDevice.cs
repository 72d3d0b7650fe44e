/*
 * Week-timer variant of the BLE device that sets the week clock function type, presets its
 * transfer technology to BLE and holds one Cycle_Props instance. Its settings and options lists
 * come unchanged from the base class.
 */
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.BaseClasses.Properties;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices
{
    public class CoreBLEWeekDevice : CoreBLEDevice
	{
		public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology() { Technology = TransferTechnology.en_Transfertechnology.BLE };
		public Cycle_Props Cycle1_Props { get; set; } = new Cycle_Props();

		public CoreBLEWeekDevice()
        {
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.week;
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
