using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.Converter;
using Xunit;
using static Save_n_carry.Models.BluetoothLE.AdvertisingResultClasses;
using static Save_n_carry.Models.ClimateState;

namespace Save_n_carry.Tests
{
    // Job 9: a climate project (thermostat), its comfort and eco switching times changed on its page and a setting
    // on its settings page, kept in the saved project and shown again when it is reopened.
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
                "tap {\"09:00\"}", "tap {Ok}", "tap {\"Time\"}", "tap {Ok}",
                "pick {TimePicker} 09:45",
                // Monday's evening comfort time: the function choice is closed without a choice.
                "tap {\"16:00\"}", "tap {Ok}", "tap {Cancel}",
                "tap {cogwheel}", "tap {Summer/winter}", "tap {None}", "tap {Ok}", "wait 1"));

            string screen = PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {Open}", "tap {Temperature}", "tap {Ok}", "tap {cogwheel}"));

            Assert.Contains("MasterDetailClimateProjectView", screen);
            Assert.Contains("Label \"07:15\"", screen);
            Assert.Contains("Label \"09:45\"", screen);
            Assert.Contains("Label \"None\"", screen.Substring(screen.LastIndexOf("--- screen")));
            string project = screen.Substring(0, screen.LastIndexOf("> tap", StringComparison.Ordinal));
            Assert.Equal(5, Regex.Matches(project.Substring(project.LastIndexOf("--- screen")), "Label \"16:00\"").Count);
        }

        // The set points offered stay within the limits of their mode, listed from the highest: the thermostat's
        // 10 to 30 degrees in tenths, the hygrostat's 40 to 95 % in whole percent. A thermostat in building
        // protection or boost reports the lowest or the highest set point, in error none.
        [Fact]
        public void SetPoints_StayWithinTheLimitsOfTheirMode()
        {
            List<string> temperature = ClimateMinMaxValues.TemperaturChooseList, humidity = ClimateMinMaxValues.HumidityChooseList;
            Assert.Equal((201, "30", "10"), (temperature.Count, temperature.First(), temperature.Last()));
            Assert.Equal((56, "95", "40"), (humidity.Count, humidity.First(), humidity.Last()));
            // The offsets: -9.9 to 9.9 °C and -9 to 9 % in tenths, the ends included.
            Assert.Equal((199, 181), (ClimateMinMaxValues.TemperaturOffsetChooseList.Count, ClimateMinMaxValues.HumidityOffsetChooseList.Count));

            Assert.Equal(10f, new DynAdvDataTS { State = TS_States.en_BuildingProtection }.SetPoint);
            Assert.Equal(30f, new DynAdvDataTS { State = TS_States.en_Boost }.SetPoint);
            Assert.True(float.IsNaN(new DynAdvDataTS { SetPoint = 21f, State = TS_States.en_Error }.SetPoint));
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
