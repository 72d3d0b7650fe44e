using System;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// Class containing all Defines relating to GATT Characteristics read and writes.
    /// </summary>
    public static class GattDefinesClass
    {
        #region Generic GATT classes
        /// <summary>
        /// Same value as Guid.Empty.
        /// </summary>
        public static Guid Empty = new Guid("00000000-0000-0000-0000-000000000000");

        // For Device Name
        public static Guid GENERIC_ACCESS_SERIVCE = new Guid("00001800-0000-1000-8000-00805f9b34fb");
        /// <summary>
        /// The SIG-assigned 16-bit UUIDs here are expanded with the Bluetooth Base UUID
        /// 0000xxxx-0000-1000-8000-00805f9b34fb. For example, Device Name 0x2A00 becomes
        /// 00002a00-0000-1000-8000-00805f9b34fb, inside the Generic Access service 0x1800.
        /// </summary>
        public static Guid DEVICE_NAME = new Guid("00002a00-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// Appearance obtaining for ble companions
        /// </summary>
        public static Guid APPEARANCE = new Guid("00002a01-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// Peripheral Preferred Connection Parameters obtaining for ble companions
        /// </summary>
        public static Guid PERIPHERAL_PREFERRED_CONNECTION_PARAM = new Guid("00002a04-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// Nordic UART service add on - mainly for DFU but also very helpfull as backup service!!
        ///Nordic UART Service UUID: 6e400001-b5a3-f393-e0a9-e50e24dcca9e
        ///Nordic UART Service RX Characteristic UUID: 6e400002-b5a3-f393-e0a9-e50e24dcca9e
        ///Nordic UART Service TX Characteristic UUID: 6e400003-b5a3-f393-e0a9-e50e24dcca9e
        /// </summary>

        public static readonly Guid NORDIC_UART_SERVICE = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        public static readonly Guid UART_RX_GATT = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        public static readonly Guid UART_TX_GATT = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");

        /// <summary>
        /// Device Information Service - Not a very common use. But my be interessting for an after market sales tool.
        /// </summary>
        public static Guid MANUFACTURER_NAME = new Guid("00002a29-0000-1000-8000-00805f9b34fb");
        /// <summary>
        /// Model Number 0x2A24, Serial Number 0x2A25 and Manufacturer Name 0x2A29 are standard
        /// characteristics of the Device Information service 0x180A.
        /// </summary>
        public static Guid MODEL_NUMBER = new Guid("00002a24-0000-1000-8000-00805f9b34fb");
        /// <summary>
        /// Guid parsing ignores case, so the uppercase 180A equals the lowercase form used
        /// elsewhere.
        /// </summary>
        public static readonly Guid DEVICE_INFORMATION_SERVICE = new Guid("0000180A-0000-1000-8000-00805f9b34fb");
        public static Guid SERIAL_NUMBER = new Guid("00002a25-0000-1000-8000-00805f9b34fb");
        public static Guid BLUETOOTH_ADDRESS = new Guid("00002a23-0000-1000-8000-00805f9b34fb");
        #endregion

        #region Firmware Information
        /// <summary>
        /// Software Revision 0x2A26 and Hardware Revision 0x2A27 are Device Information service
        /// characteristics, expanded with the same base UUID.
        /// </summary>
        public static Guid SOFTWARE_REVISION = new Guid("00002a26-0000-1000-8000-00805f9b34fb");
        public static Guid HARDWARE_REVISION = new Guid("00002a27-0000-1000-8000-00805f9b34fb");
        #endregion

        #region DFU SERVICE GATT

        /// <summary>
        /// Service definied toi activate DFU Service
        /// Only using the Service UUID 
        /// Service-UUID 0xFE59 - use with secure DFU (Nordic)
        /// DFU-Service-UUID: 8ec9 – 0003 – f315 – 4f60 – 9fb8 – 838830daea50.
        /// </summary>
        public static readonly Guid DFU_SERVICE = new Guid("0000fe59-0000-1000-8000-00805f9b34fb");
        /// <summary>
        /// Control-Point-Characteristic-UUID: 8ec9 – 0001 – f315 – 4f60 – 9fb8 – 838830daea50.
        /// Packet-Characteristic-UUID: 8ec9 – 0002 – f315 – 4f60 – 9fb8 – 838830daea50.
        /// DFU_GATT : this UUID is not available in the firmware !!! --- left over!!
        /// </summary>
        public static Guid DFU_GATT = new Guid("8ec90003-f315-4f60-9fb8-838830daea50");
        /// <summary>
        /// These use a vendor-specific 128-bit base, not the Bluetooth base, so they have no 16-bit
        /// short form. Only the full UUID matches.
        /// </summary>
        public static Guid DFU_PACKET_GATT = new Guid("8ec90002-f315-4f60-9fb8-838830daea50");
        public static Guid DFU_CONTROL_POINT_GATT = new Guid("8ec90001-f315-4f60-9fb8-838830daea50");
        #endregion
    }
}
