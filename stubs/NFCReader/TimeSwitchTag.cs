// Stand-in only: the NFC tag of a time switch, its memory (an EEPROM of 512 bytes, 128 blocks of 4) protected by the
// clock's password. It answers the ISO 15693 commands Plugin.NFC's NFCImplementation sends.
using System;
using System.Linq;

namespace Plugin.NFC
{
    public class TimeSwitchTag
    {
        private static readonly byte[] Error = { 0x01, 0x0F };

        /// <summary>
        /// Password: the clock's code as the app has it, e.g. 1181000, stored as four bytes of two digits each
        /// (0x01, 0x18, 0x10, 0x00). The memory starts blank (0xFF).
        /// </summary>
        public TimeSwitchTag(int Password)
        {
            string digits = string.Format("{0:D8}", Password);
            this.Password = Enumerable.Range(0, 4).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
            Memory = Enumerable.Repeat((byte)0xFF, 512).ToArray();
        }

        public byte[] Password { get; }

        public byte[] Memory { get; }

        /// <summary>
        /// Reading and writing need the password presented since the tag came into the field.
        /// </summary>
        private bool Unlocked;

        internal void EnterField()
        {
            Unlocked = false;
        }

        /// <summary>
        /// Requests with flags 0x02 (high data rate); the answer starts with 0x00, or 0x01 and an error code:
        /// present password 02 B3 02 n p0 p1 p2 p3 → 00; read single block 02 20 b → 00 d0 d1 d2 d3;
        /// write single block 02 21 b d0 d1 d2 d3 → 00.
        /// </summary>
        internal byte[] Transceive(byte[] command)
        {
            switch (command[1])
            {
                case 0xB3:
                    Unlocked = command.Skip(4).Take(4).SequenceEqual(Password);
                    return Unlocked ? new byte[] { 0x00 } : Error;
                case 0x20:
                    if (!Unlocked || command[2] * 4 >= Memory.Length)
                        return Error;
                    return new byte[] { 0x00 }.Concat(Memory.Skip(command[2] * 4).Take(4)).ToArray();
                case 0x21:
                    if (!Unlocked || command[2] * 4 >= Memory.Length)
                        return Error;
                    Array.Copy(command, 3, Memory, command[2] * 4, 4);
                    return new byte[] { 0x00 };
                default:
                    return Error;
            }
        }
    }
}
