using System.Collections.Generic;
using System.IO;
using System.Linq;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.Converter;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 9: a climate project (thermostat), its comfort and eco switching times changed on its page, kept in the
    // saved project and shown again when it is reopened.
    public class ClimateTests
    {
        [Fact]
        public void ClimateProject_ChangedTimes_AreKeptWhenTheProjectIsReopened()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {New}", "tap {EA 46.22 pro4 [Klima] Temperature}", "tap {Ok}",
                "tap {Overwrite}",
                "tap {\"06:00\"}", "tap {Ok}", "tap {\"Time\"}", "tap {Ok}",
                "pick {TimePicker} 07:15",
                "tap {\"16:00\"}", "tap {Ok}", "tap {\"Time\"}", "tap {Ok}",
                "pick {TimePicker} 17:30"));

            string screen = PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {Open}", "tap {Temperature}", "tap {Ok}"));
            screen = screen.Substring(screen.LastIndexOf("--- screen"));

            Assert.Contains("MasterDetailClimateProjectView", screen);
            Assert.Contains("Label \"07:15\"", screen);
            Assert.Contains("Label \"17:30\"", screen);
        }

        // The device's climate program: four records a weekday (comfort on, eco, comfort on, eco), unset times as
        // empty records; what is written is read back the same, for the thermostat and the hygrostat.
        [Theory]
        [InlineData(ClimateModesClass.ClimateModes.en_Temperature)]
        [InlineData(ClimateModesClass.ClimateModes.en_Humidity)]
        public void ClimateSwitchingTimes_ReadBackAsWritten(ClimateModesClass.ClimateModes mode)
        {
            List<ClimateListStructClass> week = Enumerable.Range(0, 7).Select(day => new ClimateListStructClass
            {
                enWeekday = (ClimateListStructClass.ClimateWeekdays)day,
                iOnTimeMorning = 300 + day,
                iOffTimeMorning = day < 5 ? 540 + day : int.MaxValue,
                iOnTimeEvening = day < 5 ? 960 : int.MaxValue,
                iOffTimeEvening = 1439 - day
            }).ToList();

            List<ClimateListStructClass> read = TranscieveConverter.DecodeClimateSWT(TranscieveConverter.EncodeClimateSWT(week, mode));

            Assert.Equal(
                week.Select(d => (d.enWeekday, d.iOnTimeMorning, d.iOffTimeMorning, d.iOnTimeEvening, d.iOffTimeEvening)),
                read.Select(d => (d.enWeekday, d.iOnTimeMorning, d.iOffTimeMorning, d.iOnTimeEvening, d.iOffTimeEvening)));
        }
    }
}
