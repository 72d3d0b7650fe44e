// Written for this repo (the class was missing): the remembered Bluetooth devices (PIN, names, channels), kept in an
// SQLite database in the app's config folder.
using Newtonsoft.Json;
using Save_n_carry.Models.BaseClasses;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;
using Save_n_carry.Models.Helper;
using SQLite;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BTDatabase
{
    public static class BT_Device_db
    {
        public enum en_Channel
        {
            Channel_A = 0,
            Channel_B,
            Channel_C,
            Channel_D
        }

        public class bt_device_ChannelSettings
        {
            public en_Channel Channel { get; set; }
            public bool ChannelActiveState { get; set; }
            public string User_ChannelName { get; set; }
        }

        /// <summary>
        /// One remembered device, found again by its MAC address (entries without one may be stored too).
        /// </summary>
        [Table("bt_device_table")]
        public class bt_device_table
        {
            [PrimaryKey, AutoIncrement, Column("_id")]
            public int ID { get; set; }
            public string MacAdress { get; set; }
            public string PinCode { get; set; }
            public string technicalName { get; set; }
            public string friendlyName { get; set; }

            [Ignore]
            public List<bt_device_ChannelSettings> ChannelSettings { get; set; } = new List<bt_device_ChannelSettings>();

            /// <summary>
            /// The channel settings as the table keeps them (JSON).
            /// </summary>
            public string ChannelSettings_Json
            {
                get { return JsonConvert.SerializeObject(ChannelSettings); }
                set { ChannelSettings = JsonConvert.DeserializeObject<List<bt_device_ChannelSettings>>(value ?? "[]"); }
            }
        }

        private const string DataBaseName = "BT_Devices.db";
        private static SQLiteAsyncConnection DataBase;

        private static async Task<SQLiteAsyncConnection> GetDataBaseAsync()
        {
            // Opened in the app's config folder, again when a start has set another one.
            string DataBasePath = Path.Combine(StaticPaths.InternalConfig_Path, DataBaseName);
            if (DataBase == null || DataBase.DatabasePath != DataBasePath)
            {
                DataBase = new SQLiteAsyncConnection(DataBasePath);
                await DataBase.CreateTableAsync<bt_device_table>();
            }
            return DataBase;
        }

        public static async Task<IEnumerable<bt_device_table>> Read_BTDevices_db()
        {
            return await (await GetDataBaseAsync()).Table<bt_device_table>().ToListAsync();
        }

        /// <summary>
        /// Adds the devices; a device already stored under the same MAC address is replaced.
        /// </summary>
        public static async Task Save_BTDevices_db(List<bt_device_table> Devices)
        {
            SQLiteAsyncConnection dataBase = await GetDataBaseAsync();
            foreach (bt_device_table device in Devices)
            {
                string MacAdress = device.MacAdress;
                bt_device_table StoredDevice = MacAdress == null ? null : await dataBase.Table<bt_device_table>().FirstOrDefaultAsync(x => x.MacAdress == MacAdress);
                if (StoredDevice != null)
                {
                    device.ID = StoredDevice.ID;
                }

                if (device.ID == 0)
                {
                    await dataBase.InsertAsync(device);
                }
                else
                {
                    await dataBase.InsertOrReplaceAsync(device);
                }
            }
        }

        /// <summary>
        /// Updates a device read from the database; false when it is no longer stored.
        /// </summary>
        public static async Task<bool> Update_BTDevice_db(bt_device_table Device)
        {
            return await (await GetDataBaseAsync()).UpdateAsync(Device) > 0;
        }

        public static async Task<bool> Delete_BTDevice_from_db(bt_device_table Device)
        {
            return await (await GetDataBaseAsync()).DeleteAsync(Device) > 0;
        }

        /// <summary>
        /// Stores the test device of BT_RemoteTestClass.
        /// </summary>
        public static async void TestCase_Save()
        {
            BTRemoteDeviceClass TestDevice = BT_RemoteTestClass.CreateBTTestDevice();
            TestDevice.BLEDeviceStruct.BT_DeviceSettings.MacAdress = TestDevice.MacAdress;
            await Save_BTDevices_db(new List<bt_device_table>() { TestDevice.BLEDeviceStruct.BT_DeviceSettings });
        }
    }
}
