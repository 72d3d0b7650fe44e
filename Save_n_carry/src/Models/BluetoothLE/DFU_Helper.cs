/*
 * Holds DFU response data, a shared static random ID, and a list extension that cuts a byte list
 * into fixed-size chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Save_n_carry.Models.BluetoothLE
{
    public class DFU_Helper
    {
        public DFU_Helper()
        {

        }
        public class DFUResponseClass
        {
            public bool TransferResult { get; set; } = false;
            public byte[] Response { get; set; }
        }
    }

    

    public static class ListExtensions
    {
        public static List<List<byte>> SplitBy(this List<byte> source, int Size)
        {
            // The chunk number is index divided by Size, so 5 bytes with Size 2 give chunks of 2,
            // 2 and 1 in their original order; a Size of 0 throws DivideByZeroException.
            return source.Select((x, i) => new { Index = i, Value = x })
                         .GroupBy(x => x.Index / Size)
                         .Select(x => x.Select(v => v.Value).ToList())
                         .ToList();
        }
    }

    public static class DFU_RandomHelperClass
    {
        public static int RandomID { get; set; }
    }
}
