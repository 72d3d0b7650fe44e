/*
 * Models a Bluetooth LE astro clock device. The constructor tags it with the astro clock function
 * type. Its settings methods extend the base device's by sending position-method, latitude,
 * longitude and time zone edits to pages built from this instance's Astro_Props. ChangeSettings
 * lets the base class handle the request first and reaches its own switch only when the base
 * returns an empty string.
 */
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.BaseClasses.Helper;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;
using System.Threading.Tasks;
using Save_n_carry.Models.BaseClasses.Properties;
using Plugin.Clocks;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices
{
	public class CoreBLEAstroDevice : CoreBLEDevice
	{
		public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology() { Technology = TransferTechnology.en_Transfertechnology.BLE };
		public Astro_Props Astro_Props { get; set; } = new Astro_Props();

		public CoreBLEAstroDevice() 
		{
			ClockFunktionType = ClockFunctions.en_ClockfunctionType.astro;
		}

		public override async Task<string> ChangeSettings(Models.RemoteSettings.RemoteSettingsClass.RemoteSettings value)
		{
			var basecall = await base.ChangeSettings(value);

			// A non-empty base result is passed back unchanged, so the astro cases below cannot
			// override what the base already produced.
			if (basecall != string.Empty)
				return basecall;

			string _message = string.Empty;

			// Any setting not matched here, and the country and zip cases, leave _message empty,
			// so the caller receives an empty string.
			switch(value.ItemSettings)
			{
				case en_Settings.en_PosMethod:
					_message = await OpenPopUpOrPageOnce(SettingsHelper.OpenPosMethodPage(Astro_Props));
                    break;

				case en_Settings.en_PosMethod_Latitude:
					_message = await OpenPopUpOrPageOnce(SettingsHelper.OpenLatitudePage(Astro_Props));
					break;

				case en_Settings.en_PosMethod_Longitude:
					_message = await OpenPopUpOrPageOnce(SettingsHelper.OpenLongitudePage(Astro_Props));
					break;

				case en_Settings.en_PosMethod_TimeZone:
					_message = await OpenPopUpOrPageOnce(SettingsHelper.OpenTimezonePage(Astro_Props));
					break;

				case en_Settings.en_PosMethod_Country:
					
					break;

				case en_Settings.en_PosMethod_Zip:
					
					break;
			}

			return _message;
		}

		public override RemoteSettingsList GetUISettings()
		{
			RemoteSettingsList items = base.GetUISettings();

			// The position-method entry is appended after the inherited items, so it comes last in
			// the list and shows the current iPosMethod of Astro_Props.
			items.Add(SettingsToUiConverter.Create_PosMethod(Astro_Props.iPosMethod));

			return items;
		}

		public override RemoteSettingsList GetUIOptions()
		{
			return base.GetUIOptions();
		}
	}
}
