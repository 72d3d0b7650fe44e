using System.IO;
using System.Linq;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.Project;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 19: an NFC clock's project is written to the time switch's tag and read back into a new project.
    public class NFCTests
    {
        const string ReadOverNFC = "menu\ntap {read}\ntap {NFC devices}\ntap {Ok}\nwait 1\n";

        // The result shows for a few seconds once the transfer is done: the screen is looked at every half second.
        static readonly string WatchTheResult = string.Concat(Enumerable.Repeat("wait 0.5\n", 10));

        [Fact]
        public void SendAndRead_TheSwitchingTimesComeBackFromTheTag()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {New}\ntap {SC 18.10 easy}\ntap {Ok}\ntype 2 nfc1\ntap {Ok}\nwait 1\n"
                + "tap {\"+\"}\ntap {Basic control function}\ntap {\"IMPULS\"}\ntap {Ok}\nwait 1\npick {TimePicker} 6:30\ntap {Ok}\nwait 2\n"
                + "tap {ic_phonelink_ring}\ntap {Ok}\nwait 1\nnfc tag 1181000\n" + WatchTheResult + "wait 3\nnfc remove\ntap {home_icon}\nwait 1\n"
                + ReadOverNFC + "nfc tag 1181000\n" + WatchTheResult + "wait 1\ntype 2 nfc2\ntap {Ok}\nwait 1");

            int read = screen.LastIndexOf("> nfc tag");
            Assert.Contains("Label \"Transfer successful\"", screen.Substring(0, read));
            Assert.Contains("Label \"Transfer successful\"", screen.Substring(read));
            string project = screen.Substring(screen.LastIndexOf("--- screen"));
            Assert.Contains("Label \"nfc2\"", project);
            Assert.Matches("Label \"IMPULS\"\\s+\\S+ Label \"1,2,3,4,5,6,7\"\\s+\\S+ Label \"06:30\"", project);
        }

        [Fact]
        public void Read_ATagOfNoKnownClockIsRefused()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            string screen = PhoneScript.Run(home, "wait 2\n" + ReadOverNFC + "nfc tag 1234567\n" + WatchTheResult + "wait 3");

            Assert.Contains("Label \"Wrong time switch\"", screen);
            Assert.Contains("Label \"Transfer failed\"", screen);
            Assert.DoesNotContain("MasterDetailProjectDetail", screen);
        }

        /// <summary>
        /// The clock's memory as read from the tag keeps the time zone (half hours) as a signed byte at 52: a clock
        /// west of Greenwich (-5 h: -10) reads back negative.
        /// </summary>
        [Fact]
        public void DecodeOptions_AWesternTimeZoneStaysNegative()
        {
            if (Clocks.AvailableClocks.Count == 0)
            {
                Plugin.Clocks.Clocks.Generate_Clock_Lists();
                Clocks.SetNewClockList(Plugin.Clocks.Clocks.HM_SC_List);
            }
            byte[] memory = Enumerable.Repeat((byte)0xFF, 512).ToArray();
            memory[52] = unchecked((byte)-10);

            Assert.Equal(-10, TranscieveConverter.DecodeEEPROMOptionsNFC(new UserProject("SC 18.14 easy // 170 414 easy", 0), memory).GMT);
        }
    }
}
