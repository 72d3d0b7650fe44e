// Stand-in only (the real library has no such type): a peripheral in range of the phone's radio. A simulated device
// derives from it and is placed in range with CrossBleAdapter.Peripherals.Add; the radio reads its advertisement on
// every scan and hands it the app's GATT reads and writes while connected.
using System;
using System.Collections.Generic;

namespace Plugin.BluetoothLE
{
    public abstract class Peripheral
    {
        protected Peripheral()
        {
            Device = new Device(this);
        }

        /// <summary>
        /// What the app sees of this peripheral.
        /// </summary>
        internal Device Device { get; }

        /// <summary>
        /// The advertised local name, also the device name the phone shows.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// The MAC address, "AA:BB:CC:DD:EE:FF".
        /// </summary>
        public abstract string Address { get; }

        public virtual int Rssi => -60;

        /// <summary>
        /// The advertised manufacturer specific data, the company id (2 bytes, low byte first) included.
        /// </summary>
        public abstract byte[] ManufacturerData { get; }

        public virtual Guid[] ServiceUuids => new Guid[0];

        /// <summary>
        /// False while the peripheral sends no advertisements (scans then miss it).
        /// </summary>
        public virtual bool IsAdvertising => true;

        /// <summary>
        /// The largest MTU the peripheral agrees to.
        /// </summary>
        public virtual int Mtu => 247;

        /// <summary>
        /// The GATT table: each service with its characteristics.
        /// </summary>
        public abstract IDictionary<Guid, Guid[]> Services { get; }

        /// <summary>
        /// A read of the app on a characteristic.
        /// </summary>
        public virtual byte[] Read(Guid characteristic) => new byte[0];

        /// <summary>
        /// A write of the app on a characteristic (with or without response); answers go back with Notify.
        /// </summary>
        public abstract void Write(Guid characteristic, byte[] data);

        /// <summary>
        /// The app connected (true) or the connection ended (false).
        /// </summary>
        protected internal virtual void OnConnectionChanged(bool connected)
        {
        }

        /// <summary>
        /// Sends a notification on a characteristic to the connected app; it arrives after the write being answered.
        /// </summary>
        protected void Notify(Guid characteristic, byte[] data) => Device.Notify(characteristic, data);

        /// <summary>
        /// The peripheral ends the connection (e.g. it restarts).
        /// </summary>
        protected void Disconnect() => Device.LinkLost();
    }
}
