/*
 * Bitwise, MSB-first CRC routines over the half-open byte range [start, end); an empty range
 * returns the initial value.
 */
namespace Save_n_carry.Models.Helper
{
    public static class CheckSummHelper
    {
        /// <summary>
        /// Calculates CRC-8 (polynomial 0x31)
        /// </summary>
        public static byte GenerateChecksumCRC8(byte[] data, int start, int end)
        {
            // Starts at 0 with no final XOR. Bits shifted above bit 7 pile up in the int but never
            // reach the low byte, and the cast at the end drops them.
            int var = 0;
            for (int i = start; i < end; i++)
            {
                var ^= data[i];
                for (int j = 8; j > 0; --j)
                {
                    if ((var & 0x80) > 0)
                    {
                        var = (var << 1) ^ 0x31;
                    }
                    else
                    {
                        var <<= 1;
                    }
                }
            }
            return (byte)var;
        }

        /// <summary>
        /// Calculates CRC-16 (CCITT)
        /// </summary>
        public static int GenerateChecksumCRC16(byte[] bytes, int start, int end)
        {
            // Starts at 0xFFFF with polynomial 0x1021 and no final XOR; each byte is folded into
            // the high half before its 8 shift steps.
            int crc = 0xFFFF;
            for (int i = start; i < end; i++)
            {
                crc ^= bytes[i] << 8;
                for (int j = 8; j > 0; --j)
                {
                    if ((crc & 0x8000) != 0)
                    {
                        crc = (crc << 1) ^ 0x1021;
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }

            }
            // The mask drops the bits that the left shifts carried above bit 15.
            return (int)(crc & 0xFFFF);
        }
    }

}
