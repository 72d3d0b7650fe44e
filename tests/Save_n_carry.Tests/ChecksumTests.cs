using System.Linq;
using System.Text;
using Save_n_carry.Models.Helper;
using Xunit;

namespace Save_n_carry.Tests
{
    // The checksums every transfer block carries: the device recomputes them over data and checksum.
    public class ChecksumTests
    {
        static readonly byte[] Data = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Crc16_IsCcitt_AndLeavesNoRemainderWhenAppended()
        {
            int crc = CheckSummHelper.GenerateChecksumCRC16(Data, 0, Data.Length);
            // The standard check string "123456789" gives 0x29B1 with this CRC.
            Assert.Equal(0x29B1, crc);

            // The checksum is appended high byte first; only in this order does the whole block
            // leave a remainder of 0.
            byte[] block = Data.Concat(new[] { (byte)(crc >> 8), (byte)crc }).ToArray();
            Assert.Equal(0, CheckSummHelper.GenerateChecksumCRC16(block, 0, block.Length));
        }

        [Fact]
        public void Crc8_CoversOnlyTheGivenRange_AndLeavesNoRemainderWhenAppended()
        {
            // The range is start 2 to end 6, exclusive, which covers "3456", as the
            // Skip(2).Take(4) comparison shows; a range from 3 to 3 is empty and gives 0.
            byte crc = CheckSummHelper.GenerateChecksumCRC8(Data, 2, 6);
            Assert.Equal(crc, CheckSummHelper.GenerateChecksumCRC8(Data.Skip(2).Take(4).ToArray(), 0, 4));
            Assert.Equal(0, CheckSummHelper.GenerateChecksumCRC8(Data, 3, 3));

            byte[] block = Data.Skip(2).Take(4).Concat(new[] { crc }).ToArray();
            Assert.Equal(0, CheckSummHelper.GenerateChecksumCRC8(block, 0, block.Length));
        }
    }
}
