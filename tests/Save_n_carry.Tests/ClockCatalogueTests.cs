using System.Collections.Generic;
using System.Linq;
using Plugin.Clocks;
using Xunit;

namespace Save_n_carry.Tests
{
    public class ClockCatalogueTests
    {
        /// <summary>
        /// HM_Development_List is last, so Take(8) leaves it out of the check that each list has
        /// entries.
        /// </summary>
        static int[] Counts() => new List<IClockSettings>[]
        {
            Clocks.HM_SC_List, Clocks.MM_SC_List, Clocks.VALDERIX_SC_List, Clocks.BEG_SC_List, Clocks.ZALMEVEX_SC_List,
            Clocks.DALTATOR_SC_List, Clocks.MELDANIX_SC_List, Clocks.RENNEREN_SC_List, Clocks.HM_Development_List
        }.Select(l => l.Count).ToArray();

        [Fact]
        public void GenerateClockLists_FillsEachBrand_AndASecondCallDoesNotDouble()
        {
            Clocks.Generate_Clock_Lists();
            var first = Counts();
            Assert.All(first.Take(8), n => Assert.True(n > 0));

            // A second call must leave every count as it was rather than append the clocks again.
            Clocks.Generate_Clock_Lists();
            Assert.Equal(first, Counts());
        }
    }
}
