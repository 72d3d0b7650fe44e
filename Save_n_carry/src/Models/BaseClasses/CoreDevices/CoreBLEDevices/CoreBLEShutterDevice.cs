/*
 * Shutter variant of the BLE device. The constructor tags it with the shutter clock function type.
 * It carries its own transfer technology preset to BLE, plus remote-control and astro properties.
 */
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;
using Save_n_carry.Models.BaseClasses.Properties;
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Converter;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices
{
    public class CoreBLEShutterDevice : CoreBLEDevice
	{
		public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology() { Technology = TransferTechnology.en_Transfertechnology.BLE };
		public RC_Props RC_Props { get; set; } = new RC_Props();
		public Astro_Props Astro_Props { get; set; } = new Astro_Props();

		public CoreBLEShutterDevice()
        {
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.shutter;
        }

		public override RemoteSettingsList GetUISettings()
		{
			RemoteSettingsList items = base.GetUISettings();

			// As in the astro device, the position-method entry is appended after the inherited
			// settings and read from this instance's own Astro_Props.
			items.Add(SettingsToUiConverter.Create_PosMethod(Astro_Props.iPosMethod));

			return items;
		}

		public override RemoteSettingsList GetUIOptions()
		{
			return base.GetUIOptions();
		}
	}
}
