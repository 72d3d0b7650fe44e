/*
 * Plain holder of integer device-identification fields; every field except OEM_ID starts at -1
 * rather than 0.
 */
namespace Save_n_carry.Models.BluetoothLE
{
    public class CollectionDeviceFilter
    {
        public int OEM_ID { get; set; }
        public int DeviceType { get; set; } = -1;
        public int Device_ID { get; set; } = -1;
        public int Hybrid_DeviceType_ID { get; set; } = -1;
        public int Hybrid_ClockType { get; set; } = -1;
    }
}
