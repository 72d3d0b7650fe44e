/*
 * A popup page that runs a Bluetooth LE scan, lists the devices found and reports the user's
 * choice or a found bootloader device through its events. It subscribes to the static CoreBLE
 * events, passes each scan result through CoreBLE.FilterScanResults against the known devices
 * loaded before the scan, and keeps one list entry per MAC address. A two-second timer per entry
 * greys a device out once it stops advertising, and grey entries cannot be selected. Scan start
 * and stop drive a spinning logo through a shared CancellationTokenSource, and leaving the page
 * detaches every handler.
 */
using Plugin.BluetoothLE;
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.BluetoothLE
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ScanDevicePage : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
	{
		#region private Member

		/// <summary>
		/// Reloaded from BTKonfiguration on every StartScan and passed to FilterScanResults, so it
		/// must be loaded before results arrive.
		/// </summary>
		private List<BT_Device_db.bt_device_table> ListOfKnownDevices { get; set; } = new List<BT_Device_db.bt_device_table>();
		private bool _RestartScanVisible = false;
		/// <summary>
		/// A non-null value marks a bootloader search that is still pending; it is set to null once
		/// the bootloader device is seen.
		/// </summary>
		private string _BootloaderName { get; set; } = string.Empty;

		private BLEDeviceStruct _SelectedItem;
		/// <summary>
		/// Replaced with a new source after each scan stops, so the next scan's logo rotation gets
		/// a token that is not yet cancelled.
		/// </summary>
		public CancellationTokenSource cancelRotationSource { get; set; } = new CancellationTokenSource();
		private bool disposedValue = false;

		#endregion Private Member

		public event EventHandler DFUScanDeviceFound;

		public event EventHandler BLEDeviceSelectedEvent;

		public event EventHandler ScanForDevicesCanceled;

		#region public Properties

		public string ScanningButton { get; set; } = "Scan";
		public BLEDeviceStruct DeviceFilter { get; set; }
		public string DFU_DeviceName { get; set; }
		public List<BLEDeviceStruct> ListOfPairedDevices { get; set; }

		public bool RestartScanVisible
		{
			get => _RestartScanVisible;
			set
			{
				_RestartScanVisible = value;
				OnPropertyChanged();
			}
		}



		private string _OEM_LoadingLogo = "icon.png";

		public string OEM_LoadingLogo
		{
			get => _OEM_LoadingLogo;
			set
			{
				_OEM_LoadingLogo = value;
				OnPropertyChanged();
			}
		}


		private string _ScanningForDevices = AppLanguages.AppResources.Localization.ScanningForDevices ?? "";

		public string ScanningForDevices
		{
			get => _ScanningForDevices;
			set
			{
				_ScanningForDevices = value;
				OnPropertyChanged();
			}
		}

		public RelayCommand CancelClicked { get; set; }

		public string BLEActivationDescriptor { get; set; }

		/// <summary>
		/// Setting the selection raises BLEDeviceSelectedEvent only while a scan is active and the
		/// device is not greyed out; otherwise it only stores the value.
		/// </summary>
		public BLEDeviceStruct SelectedItem
		{
			get { return _SelectedItem; }
			set
			{
				_SelectedItem = value;

				if (CurrentScanState == ScanState.en_Active && !CheckIfDeviceIsDisabled(value))
				{
					BLEDeviceSelectedEvent?.Invoke(value, new EventArgs());
				}
			}
		}

		public Color OEMButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

		public ObservableCollection<BLEDeviceStruct> BLEScanResult { get; set; } = new ObservableCollection<BLEDeviceStruct>();

		private ScanState CurrentScanState { get; set; } = ScanState.en_InActive;

		#endregion public Properties

		#region Public Member and Functions

		public enum ScanState
		{
			en_Active,
			en_InActive
		}

		public ScanDevicePage(BLEDeviceStruct DeviceFilter = null, string BootLoaderName = null)
		{
			this.DeviceFilter = DeviceFilter;
			this.InitializeComponent();
			Animation = MyPopupAnimations.GetMyScaleAnimation();
			CloseWhenBackgroundIsClicked = false;

			if (BootLoaderName != null)
			{
				_BootloaderName = BootLoaderName;
			}

			Init();
			// Set after Init so that bindings see the CancelClicked command already created.
			BindingContext = this;
		}

		#endregion Public Member and Functions

		#region private Member and Functions

		private void Init()
		{
			CancelClicked = new RelayCommand(OnCancelClicked);
			ScanListView.ItemsSource = BLEScanResult;
			// The scan only starts here when the adapter check passes; otherwise it waits for
			// CoreBLE_BLEAdapterStateChanged to report the adapter as on.
			Attach_Events();

			// Per default it is a regular device search
			if (CoreBLE.CheckAdapterState(CoreBLE.BLEAdapter.Status))
			{
				StartScan(_BootloaderName);
			}
		}

		private async void StartScan(string DeviceToScanFor)
		{
			if (DeviceToScanFor == null)
				DFU_DeviceName = DeviceToScanFor;

			// Awaited before the scan starts so the filter marks devices that are already known;
			// as an async void method, its callers do not wait for this.
			ListOfKnownDevices = await BTKonfiguration.LoadKnownDevices();
			CoreBLE.IsPeriodicScan = false;
			CoreBLE.ScanForDevices();
		}

		/// <summary>
		/// Attachs the events.
		/// </summary>
		private void Attach_Events()
		{
			// Each handler is removed before it is added, so calling Attach_Events again does not
			// subscribe it twice.
			CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
			CoreBLE.ScanResultEvent += ScanResultRecievedEvent;

			CoreBLE.ScanStateChanged -= ScanStateChangedEvent;
			CoreBLE.ScanStateChanged += ScanStateChangedEvent;

			CoreBLE.PairedDevicesChanged -= PairedDevicesChangedEvent;
			CoreBLE.PairedDevicesChanged += PairedDevicesChangedEvent;

			CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
			CoreBLE.BLEAdapterStateChanged += CoreBLE_BLEAdapterStateChanged;
		}

		private void CoreBLE_BLEAdapterStateChanged(object sender, EventArgs e)
		{
			if (sender == null)
				return;

			// The sender carries the adapter state as a boxed bool: true restarts the scan with
			// the current bootloader name, false stops it.
			bool state = (bool)sender;

			if (state)
			{
				StartScan(_BootloaderName);
			}
			else
			{
				CoreBLE.StopScan();
			}
		}

		/// <summary>
		/// Detachs the events.
		/// </summary>
		private void Detach_Events()
		{
			CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
			CoreBLE.ScanStateChanged -= ScanStateChangedEvent;
			CoreBLE.PairedDevicesChanged -= PairedDevicesChangedEvent;
			CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
		}

		private void ScanResultRecievedEvent(object sender, EventArgs e)
		{
			BLEDeviceStruct currentScannedDevice;
			try
			{
				if (sender == null)
					return;

				/* Get scan result */
				var result = (IScanResult)sender;
				// The filter may return an entry without a name or MAC address; both cases are
				// dropped below.
				currentScannedDevice = CoreBLE.FilterScanResults(result, ListOfKnownDevices, DeviceFilter, _BootloaderName);
				/* No device with a proper name were found. dont put it to the list */
				if (string.IsNullOrEmpty(currentScannedDevice.DeviceName))
					return;

				var deviceAdvertismentData = result.AdvertisementData;

				/* It is not a device, with a proper address */
				if (currentScannedDevice.MacAdress == null)
					return;

				/* check if device already exists */
				var deviceExists = BLEScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress));

				/* Device doesnt already exist, so add it to the list */
				if (deviceExists == null && currentScannedDevice.DeviceType != -1)
				{
					if (currentScannedDevice.DeviceType == -1)
						return;

					// If no advertisement restarts this timer within two seconds, the entry is
					// greyed out, which also blocks its selection.
					currentScannedDevice.DeviceActiveTimer = new CancelableTimer(TimeSpan.FromSeconds(2), () =>
					{
						var NotActiveAnymoreDevice = BLEScanResult.FirstOrDefault(x => x == currentScannedDevice);
						if (NotActiveAnymoreDevice != null)
						{
							SetDisabledColorForDevice(NotActiveAnymoreDevice);
						}
					});

					currentScannedDevice.DeviceActiveTimer.timespan = TimeSpan.FromSeconds(2);
					currentScannedDevice.DeviceActiveTimer.Start(false);
					BLEScanResult.Add(currentScannedDevice);
				}
				else if (deviceExists != null)
				{
					var existingItem = BLEScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress));
					if (existingItem == null)
						return;

					if (currentScannedDevice.DeviceName != null)
					{
						existingItem.DeviceBackgroundColor = currentScannedDevice.DeviceBackgroundColor;
						existingItem.DeviceName = currentScannedDevice.DeviceName;
						// Black text together with the fresh background from the scan result takes
						// a greyed entry out of the disabled state.
						existingItem.DeviceTextColor = Xamarin.Forms.Color.Black;
					}
					// Each repeated advertisement pushes the two-second timeout back.
					existingItem.DeviceActiveTimer.Restart(false);
				}

				/* Check if bootloader Device Found */
				if (CheckIfDFUBootloaderFound(currentScannedDevice.DeviceName, deviceAdvertismentData))
				{
					// Clearing the name stops ScanStateChangedEvent from raising
					// ScanForDevicesCanceled when this scan ends.
					_BootloaderName = null;
					DFUScanDeviceFound?.Invoke(currentScannedDevice, new EventArgs());

					if (BLEScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress)) == null)
					{
						BLEScanResult.Add(new BLEDeviceStruct() { MacAdress = currentScannedDevice.MacAdress, BLEDevice = currentScannedDevice.BLEDevice, DeviceName = currentScannedDevice.DeviceName });
					}
				}
			}
			catch (Exception)
			{ }
		}

		private void ScanStateChangedEvent(object sender, EventArgs e)
		{
			if (sender == null)
				return;

			// As with the adapter event, the sender is a boxed bool that is true when scanning has
			// started.
			bool state = (bool)sender;

			if (state)
			{
				CurrentScanState = ScanState.en_Active;
				RestartScanVisible = false;

				Device.BeginInvokeOnMainThread(() =>
				{
					// The rotation runs until the current token is cancelled when the scan stops.
					var t1 = Task.Factory.StartNew(() => RotateElement(Logo, cancelRotationSource.Token));
				});
			}
			else
			{
				CurrentScanState = ScanState.en_InActive;
				RestartScanVisible = true;

				Device.BeginInvokeOnMainThread(() =>
				{
					// Cancel, dispose and replace run in this order on the main thread, so the
					// running rotation sees the cancellation and later scans start with a new
					// source.
					cancelRotationSource.Cancel();
					cancelRotationSource.Dispose();
					cancelRotationSource = new CancellationTokenSource();
				});

				// When the scan stops, every entry's timer is stopped and every entry is greyed,
				// so nothing from the ended scan can be selected.
				foreach (var device in BLEScanResult)
				{
					device.DeviceActiveTimer.Stop();
					SetDisabledColorForDevice(device);
				}

				if (_BootloaderName != null)
				{
					// This is reached only while a bootloader search is still pending; the
					// "ScanAlreadyStopped" sender separates it from the null sender sent by
					// OnCancelClicked.
					ScanForDevicesCanceled?.Invoke("ScanAlreadyStopped", new EventArgs());
				}
			}
		}

		private void SetDisabledColorForDevice(BLEDeviceStruct device)
		{
			device.DeviceTextColor = Color.Gray;
			device.DeviceBackgroundColor = Color.MistyRose;
		}

		/// <summary>
		/// A device counts as disabled only by the exact color pair set in
		/// SetDisabledColorForDevice; changing either color there breaks this test.
		/// </summary>
		private bool CheckIfDeviceIsDisabled(BLEDeviceStruct device)
		{
			if (device.DeviceTextColor == Color.Gray && device.DeviceBackgroundColor == Color.MistyRose)
			{
				return true;
			}
			return false;
		}

		private async Task RotateElement(VisualElement element, CancellationToken ct)
		{
			// Cancellation is checked only between passes, so a pass (an 800 ms turn, a snap back
			// to 0 and a one-second pause) finishes before the loop ends.
			while (!ct.IsCancellationRequested)
			{
				await element.RotateTo(360, 800, Easing.Linear);
				await element.RotateTo(0, 0);
				await Task.Delay(1000);
			}
		}

		private void PairedDevicesChangedEvent(object sender, EventArgs e)
		{
			if (sender == null)
				return;

			var paired = (IEnumerable<IDevice>)sender;


			// The list is rebuilt from scratch on each change, pairing each native device with the
			// MAC address read from it.
			ListOfPairedDevices = new List<BLEDeviceStruct>();

			for (int i = 0; i < paired.Count(); i++)
			{
				ListOfPairedDevices.Add(new BLEDeviceStruct()
				{
					BLEDevice = paired.ElementAt(i),
					MacAdress = CoreBLE.GetMacAdressFromNativeDevice(paired.ElementAt(i))
				});
			}
		}

		public async void OnCancelClicked()
		{
			CoreBLE.StopScan();
			// A null sender marks a cancel by the user.
			ScanForDevicesCanceled?.Invoke(null, new EventArgs());
			await ClosePage();
		}

		public async Task OpenPage()
		{
			await Application.Current.MainPage.Navigation.PushPopupAsync(this);
		}

		public async Task ClosePage()
		{
			try
			{
				// A pop is attempted only when a popup is on the stack; errors from the pop are
				// swallowed.
				if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
				{
					await Application.Current.MainPage.Navigation.PopPopupAsync();
				}
			}
			catch (Exception)
			{
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();


			// The results are cleared and the handlers detached, so CoreBLE events no longer reach
			// a page that has closed.
			BLEScanResult.Clear();
			Detach_Events();
			Dispose();
		}

		protected override bool OnBackButtonPressed()
		{
			// Return true if you don't want to close this popup page when a back button is pressed
			base.OnBackButtonPressed();
			// Returning true keeps the popup open when the back button is pressed.
			return true;
		}

		// Invoked when background is clicked
		protected override bool OnBackgroundClicked()
		{
			// Return false if you don't want to close this popup page when a background of the popup page is clicked
			base.OnBackgroundClicked();
			// Returning false keeps the popup open when the background is clicked, matching
			// CloseWhenBackgroundIsClicked set in the constructor.
			return false;
		}

		private bool CheckIfDFUBootloaderFound(string DeviceName, IAdvertisementData AdvertismentData)
		{
			bool status = false;
			switch (OEMModel.AppOs)
			{
				case Plugin.OS_Version.OSEnumClass.OSEnum.Android:
					// On Android a name matches when it equals DFU_DeviceName, or equals it
					// without its last character (with "ABC" set, "ABC1" matches), or contains
					// both "dfu" and "pro4". The caller has already rejected empty names, so
					// Remove always has a character to drop.
					if (DeviceName.Equals(DFU_DeviceName) || DeviceName.Remove(DeviceName.Length - 1).Equals(DFU_DeviceName) || (DeviceName.Contains("dfu") && DeviceName.Contains("pro4")))
					{
						status = true;
					}
					break;
				case Plugin.OS_Version.OSEnumClass.OSEnum.iOS:
					/* Filter Device */
					if (AdvertismentData.ServiceUuids == null)
						return false;

					// On iOS the match is by the advertised DFU service UUID instead of the name;
					// any other OS returns false.
					if (AdvertismentData.ServiceUuids.Count() > 0 && AdvertismentData.ServiceUuids.Contains(GattDefinesClass.DFU_SERVICE))
					{
						status = true;
					}
					break;
			}

			return status;
		}

		private BLEDeviceStruct CheckIfInBootloaderMode(BLEDeviceStruct currentScannedDevice, string DeviceName)
		{
			// The name test is case-sensitive, so "DFU" alone would not match "dfu".
			if (DeviceName.Contains("DSNR") || DeviceName.Contains("DfuTarg") || DeviceName.Contains("dfu"))
			{
				currentScannedDevice.IsDeviceInBootloaderState = true;
			}
			return currentScannedDevice;
		}

		private BLEDeviceStruct CheckIfUnconfigured(BLEDeviceStruct currentScannedDevice)
		{
			// A device of type 6 with both IDs at zero is flagged and shown as "**Name**".
			if (currentScannedDevice.DeviceType == 6 && currentScannedDevice.Device_ID == 0 && currentScannedDevice.Hybrid_DeviceType_ID == 0)
			{
				currentScannedDevice.IsUnconfigurated = true;
				currentScannedDevice.DeviceName = "**" + currentScannedDevice.DeviceName + "**";
			}
			return currentScannedDevice;
		}

		private BLEDeviceStruct SetDeviceColor(BLEDeviceStruct currentScannedDevice)
		{
			// Known devices get a light green background and unknown ones light gray; a background
			// that is neither is never treated as disabled.
			if (currentScannedDevice.IsDeviceKnown)
			{
				currentScannedDevice.DeviceBackgroundColor = Color.LightGreen;
			}
			else
			{
				currentScannedDevice.DeviceBackgroundColor = Color.LightGray;
			}
			return currentScannedDevice;
		}

		/// <summary>
		/// This only sets the flag once; repeated calls change nothing.
		/// </summary>
		protected virtual async void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion private Member and Functions

		#region Helper

		private int GetManufacturerIDFromAdvertisingData(byte[] manufacturerData)
		{
			var ID = 0;

			// Three bytes or more are needed, so an array of exactly two bytes still returns 0.
			// The first two bytes are read little-endian: {0x01, 0x02, 0x00} gives 0x0201, which
			// is 513.
			if (manufacturerData.Count() > 2)
			{
				ID = manufacturerData.ElementAt(1) << 8;
				ID |= manufacturerData.ElementAt(0);
			}
			return ID;
		}

		private bool CheckManufacturerID(int ID)
		{
			bool isCorrectManufacturer = false;

			// Only the exact value 1586 is accepted.
			if (ID == 1586)
				isCorrectManufacturer = true;

			return isCorrectManufacturer;
		}

		#endregion Helper

		private void RestartScanButton_Clicked(object sender, EventArgs e)
		{
			// Restarting reloads the known devices and keeps the current bootloader name.
			StartScan(null);
		}
	}
}
