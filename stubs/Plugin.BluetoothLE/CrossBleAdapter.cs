// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the phone's radio and the peripherals in its range.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.BluetoothLE
{
    public static class CrossBleAdapter
    {
        public static IAdapter Current { get; } = new Adapter();

        /// <summary>
        /// Stand-in only: the peripherals in range of the radio (none until the host places one there).
        /// </summary>
        public static PeripheralsInRange Peripherals { get; } = new PeripheralsInRange();
    }

    /// <summary>
    /// Stand-in only: the peripherals the radio can reach.
    /// </summary>
    public class PeripheralsInRange : IEnumerable<Peripheral>
    {
        readonly List<Peripheral> peripherals = new List<Peripheral>();

        /// <summary>
        /// The peripheral comes in range: scans find it, a pending Connect completes.
        /// </summary>
        public void Add(Peripheral peripheral)
        {
            lock (peripherals)
                peripherals.Add(peripheral);
            peripheral.Device.CameInRange();
        }

        /// <summary>
        /// The peripheral goes out of range: scans miss it, its connection drops.
        /// </summary>
        public void Remove(Peripheral peripheral)
        {
            lock (peripherals)
                peripherals.Remove(peripheral);
            peripheral.Device.LinkLost();
        }

        public bool Contains(Peripheral peripheral)
        {
            lock (peripherals)
                return peripherals.Contains(peripheral);
        }

        public IEnumerator<Peripheral> GetEnumerator()
        {
            lock (peripherals)
                return peripherals.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
