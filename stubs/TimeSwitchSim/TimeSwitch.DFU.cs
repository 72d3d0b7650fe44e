// Stand-in only: the simulated time switch's firmware update (Nordic Secure DFU). In its application the switch has the
// buttonless DFU characteristic: the app names the bootloader (0x02, length, name), asks for it (0x01) and ends the
// connection; the switch then restarts into its bootloader, which advertises under that name with the DFU control point
// and packet characteristics. There the app selects, creates and executes objects on the control point (the init packet
// as the command object, the firmware in data objects of up to 4096 bytes) and writes their data to the packet
// characteristic; every answer is a notification [0x60, opcode, result, values], the checksum's the offset and CRC32 of
// what arrived. Here the init packet is the firmware's size (4 bytes, low byte first; a device's is a signed protobuf
// message): once that much firmware is executed, the switch keeps it in Firmware and restarts into its application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TimeSwitchSim
{
    public partial class TimeSwitch
    {
        static readonly Guid DFUService = new Guid("0000fe59-0000-1000-8000-00805f9b34fb");
        static readonly Guid DFUControlPoint = new Guid("8ec90001-f315-4f60-9fb8-838830daea50");
        static readonly Guid DFUPacket = new Guid("8ec90002-f315-4f60-9fb8-838830daea50");
        static readonly Guid DFUButtonless = new Guid("8ec90003-f315-4f60-9fb8-838830daea50");
        static readonly IDictionary<Guid, Guid[]> BootloaderServices = new Dictionary<Guid, Guid[]>()
        {
            { DFUService, new[] { DFUControlPoint, DFUPacket } }
        };

        const byte Create = 0x01, SetReceiptInterval = 0x02, Checksum = 0x03, Execute = 0x04, Select = 0x06;
        const byte Success = 0x01, NotSupported = 0x02, InsufficientResources = 0x04, NotPermitted = 0x08;
        const byte CommandObject = 0x01;

        string bootloaderName;
        bool bootloaderRequested;
        readonly List<byte> initPacket = new List<byte>(), image = new List<byte>();
        /// <summary>
        /// The object being written (the init packet or the image), its start in it and its size; the image's bytes
        /// executed.
        /// </summary>
        List<byte> written;
        int objectStart, objectSize, executed, receiptInterval, packets;

        /// <summary>
        /// True while the switch runs its bootloader.
        /// </summary>
        public bool IsInBootloader { get; private set; }

        /// <summary>
        /// The firmware the last update brought (null before).
        /// </summary>
        public byte[] Firmware { get; private set; }

        /// <summary>
        /// Once the app has let go of it after asking for the bootloader, the switch restarts into it.
        /// </summary>
        void OnConnectionChangedDFU(bool connected)
        {
            if (connected || !bootloaderRequested)
                return;
            bootloaderRequested = false;
            IsInBootloader = true;
            written = null;
            executed = 0;
            initPacket.Clear();
            image.Clear();
        }

        /// <summary>
        /// A write on a DFU characteristic; false for another characteristic.
        /// </summary>
        bool WriteDFU(Guid characteristic, byte[] data)
        {
            if (characteristic == DFUButtonless)
            {
                if (data[0] == 0x02)
                    bootloaderName = Encoding.ASCII.GetString(data.Skip(2).Take(data[1]).ToArray());
                bootloaderRequested |= data[0] == 0x01;
                Notify(DFUButtonless, new byte[] { 0x20, data[0], Success });
            }
            else if (characteristic == DFUPacket)
            {
                written.AddRange(data);
                if (receiptInterval > 0 && ++packets % receiptInterval == 0)
                    Respond(Checksum, Success, written.Count, Crc32(written));
            }
            else if (characteristic == DFUControlPoint)
                Control(data);
            else
                return false;
            return true;
        }

        void Control(byte[] request)
        {
            List<byte> type = request.Length > 1 && request[1] == CommandObject ? initPacket : image;
            switch (request[0])
            {
                case SetReceiptInterval:
                    receiptInterval = request[1] | (request.Length > 2 ? request[2] << 8 : 0);
                    Respond(request[0], Success);
                    break;
                case Select:
                    Respond(Select, Success, type == initPacket ? 256 : 4096, type.Count, Crc32(type));
                    break;
                case Create:
                    objectSize = BitConverter.ToInt32(request, 2);
                    if (objectSize > (type == initPacket ? 256 : 4096))
                    {
                        Respond(Create, InsufficientResources);
                        break;
                    }
                    // A new object replaces the one not executed yet (the whole init packet, the image's last object).
                    written = type;
                    if (type == initPacket)
                        initPacket.Clear();
                    else
                        image.RemoveRange(executed, image.Count - executed);
                    objectStart = type.Count;
                    packets = 0;
                    Respond(Create, Success);
                    break;
                case Checksum:
                    Respond(Checksum, Success, (written ?? image).Count, Crc32(written ?? image));
                    break;
                case Execute:
                    if (written == null || written.Count - objectStart != objectSize)
                    {
                        Respond(Execute, NotPermitted);
                        break;
                    }
                    Respond(Execute, Success);
                    if (written != image)
                        break;
                    executed = image.Count;
                    if (executed == BitConverter.ToInt32(initPacket.ToArray(), 0))
                    {
                        Firmware = image.ToArray();
                        IsInBootloader = false;
                        Disconnect();
                    }
                    break;
                default:
                    Respond(request[0], NotSupported);
                    break;
            }
        }

        void Respond(byte opcode, byte result, params int[] values)
        {
            Notify(DFUControlPoint, new byte[] { 0x60, opcode, result }.Concat(values.SelectMany(BitConverter.GetBytes)).ToArray());
        }

        static int Crc32(List<byte> data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc >> 1) ^ ((crc & 1) != 0 ? 0xEDB88320 : 0);
            }
            return (int)~crc;
        }
    }
}
