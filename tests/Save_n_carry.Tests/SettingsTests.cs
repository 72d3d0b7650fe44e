using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Clocks;
using Save_n_carry.Models.Astro;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using SQLite;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 8: a project's settings and options (SettingsPage), changed (the position taken from the phone's GPS, then
    // kept as manual coordinates), kept in the saved project and shown again when it is reopened.
    public class SettingsTests
    {
        [Fact]
        public void Settings_ChangedOnTheSettingsPage_AreKeptWhenTheProjectIsReopened()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {New}", "tap {SC 28.11 pro4}", "tap {Ok}", "tap {Ok}",
                "tap {cogwheel}",
                "tap {Summer/winter}", "tap {USA}", "tap {Ok}",
                "tap {Clock language}", "tap {English}", "tap {Ok}",
                "gps 52.5 13.4", "tap {Position method}", "tap {Coordinates (GPS)}", "tap {Ok}", "gps off",
                "tap {Position method}", "tap {Coordinates (manual)}", "tap {Ok}",
                "tap {Time zone}", "tap {\"1.5h\"}", "tap {Ok}",
                "toggle {Switch off}", "tap {CustomCheckbox}"));

            string screen = PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {Open}", "tap {SC 28.11 pro4  172}", "tap {Ok}", "tap {cogwheel}"));
            screen = screen.Substring(screen.LastIndexOf("--- screen"));

            Assert.Contains("SettingsPage", screen);
            Assert.Contains("Label \"USA\"", screen);
            Assert.Contains("Label \"English\"", screen);
            Assert.Contains("Label \"Coordinates (manual)\"", screen);
            Assert.Contains("Label \"52°\"", screen);
            Assert.Contains("Label \"13°\"", screen);
            Assert.Contains("Label \"1.5h\"", screen);
            Assert.Contains("Switch on", screen);
            Assert.Contains("Label \"✓\"", screen);
        }

        // Astro, shutter and climate projects keep their settings too: the postcode picked from the app's postcode
        // table, the output mode, the summer time. The back key on a choice cancels it and leaves the rows usable.
        [Fact]
        public void Settings_OfAstroShutterAndClimateProjects_AreKept()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {New}", "tap {SC 28.13 pro4}", "tap {Ok}", "tap {Ok}", "tap {cogwheel}",
                "tap {\"Postcode\"}", "tap {\"80\"}", "tap {Ok}", "tap {\"Country\"}", "back",
                "tap {Summer/winter}", "tap {USA}", "tap {Ok}", "tap {home_icon}",
                "menu", "tap {New}", "tap {EA 36.22 pro4 [RC]}", "tap {Ok}", "tap {Ok}", "tap {cogwheel}",
                "tap {Output mode}", "tap {Blinds}", "tap {Ok}", "tap {home_icon}",
                "menu", "tap {New}", "tap {EA 16.11 pro4 [Klima] Temperature}", "tap {Ok}", "tap {Ok}", "tap {cogwheel}",
                "tap {Summer/winter}", "tap {None}", "tap {Ok}"));

            string screens = PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {Open}", "tap {SC 28.13 pro4  172}", "tap {Ok}", "tap {cogwheel}", "tap {home_icon}",
                "menu", "tap {Open}", "tap {EA 36.22 pro4 [RC]}", "tap {Ok}", "tap {cogwheel}", "tap {home_icon}",
                "menu", "tap {Open}", "tap {EA 16.11 pro4 [Klima]}", "tap {Ok}", "tap {cogwheel}"));

            Assert.Contains("Label \"80\"", screens);
            Assert.Contains("Label \"USA\"", screens);
            Assert.Contains("Label \"Blinds\"", screens);
            Assert.Contains("Label \"None\"", screens);
        }

        // Saving and loading: a hygrostat's retriggered external input and its humidity offset are kept; a shutter
        // project saved without its shutter settings (before its clock was a shutter clock) loads with the clock's.
        [Fact]
        public async Task Settings_SavedAndLoaded_KeepRetriggerAndHumidityOffset_ShutterDefaults()
        {
            PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, "wait 2");
            UserProject project = SwitchingTimeTests.NewProject("EA 46.22 pro4 [Klima] Hygrostat", "Humid");
            project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger = ExternalInputClass.en_Retrigger.Do_Retrigger;
            project.ClimateProjectSensorValues.HumidityOffset_Value = -4.5f;
            await SaveNLoad.SaveData(project);

            UserProject loaded = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, "Humid" + Defines.cldxEndung));

            Assert.Equal(ExternalInputClass.en_Retrigger.Do_Retrigger, loaded.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger);
            Assert.Equal(-4.5f, loaded.ClimateProjectSensorValues.HumidityOffset_Value);

            IClockSettings shutter = Models.Project.Clocks.AvailableClocks.First(c => c.ClockName == "EA 36.22 pro4 [RC]");
            await SaveNLoad.SaveData(SwitchingTimeTests.NewProject(shutter.ClockName, "Older"));
            string older = Path.Combine(StaticPaths.InternalProject_Path, "Older" + Defines.cldxEndung);
            using (var dataBase = new SQLiteConnection(older))
                dataBase.DeleteAll<SaveNLoad.obdarexRCSettings>();

            loaded = SaveNLoad.LoadProject(older);

            Assert.Equal((shutter.clockOptions.AbfahrdauerTime, shutter.clockOptions.RCOutputMode),
                (loaded.ClockSettings.clockOptions.AbfahrdauerTime, loaded.ClockSettings.clockOptions.RCOutputMode));
        }

        // What the page refuses is not kept: a cycle time that its entry refuses (over 09:59:59, 00:00:00) while the
        // accepted one is; a country without a row in the postcode table; GPS without a fix. A country that is
        // taken brings its own first postcode and position.
        [Fact]
        public void Settings_RefusedOnTheSettingsPage_AreNotKept()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {New}", "tap {EA 16.11 pro4 [SC Week]}", "tap {Ok}", "tap {Ok}", "tap {cogwheel}",
                "toggle {Switch off}", "type {Entry \"00:00:01\"} 12:00:00", "type {Entry \"12:00:00\"} 00:00:50",
                "type {Entry \"00:00:01\"} 00:00:00",
                "tap {Position method}", "tap {Coordinates (manual)}", "tap {Ok}",
                "tap {Position method}", "tap {Coordinates (GPS)}", "tap {Ok}", "wait 2", "tap {Ok}", "tap {home_icon}",
                "menu", "tap {New}", "tap {SC 28.23 pro4}", "tap {Ok}", "tap {Ok}", "tap {cogwheel}",
                "tap {\"Postcode\"}", "tap {\"80\"}", "tap {Ok}",
                "tap {\"Country\"}", "tap {FR - France}", "tap {Ok}",
                "tap {\"Country\"}", "tap {ES - }", "tap {Ok}"));

            string screens = PhoneScript.Run(home, string.Join("\nwait 1\n",
                "wait 2", "menu", "tap {Open}", "tap {EA 16.11 pro4 [SC Week]}", "tap {Ok}", "tap {cogwheel}", "tap {home_icon}",
                "menu", "tap {Open}", "tap {SC 28.23 pro4}", "tap {Ok}", "tap {cogwheel}",
                "tap {Position method}", "tap {Coordinates (manual)}", "tap {Ok}"));

            Assert.Contains("Entry \"00:00:50\"", screens);
            Assert.Contains("Entry \"00:00:01\"", screens);
            Assert.Contains("Label \"Coordinates (manual)\"", screens);
            Assert.DoesNotContain("FR - France\"", screens);
            Assert.Contains("Label \"ES - España\"", screens);
            Assert.Contains("Label \"20\"", screens);
            Assert.Contains("Label \"43°\"", screens);
        }

        // The time zone is chosen and kept in half hours: each entry of the choice shows as the same text in the
        // settings row once it is taken.
        [Fact]
        public void TimeZoneChoice_IsShownAsChosen()
        {
            foreach (CustomListClass.CustomDisplayActionList zone in PLZKoordinatenDatenbank.GMTAuswahlList)
                Assert.Equal(zone.DisplayText, StandardSettingsHelper.Create_TimeZone(zone.IntEnum).ItemValue);
        }

        // Manual coordinates: latitudes without the poles, longitudes from 180° to -180°.
        [Fact]
        public void CoordinateChoices_StayWithinTheirLimits()
        {
            Assert.Equal(179, PLZKoordinatenDatenbank.BreiteAuswahlList.Count);
            Assert.Equal(89, PLZKoordinatenDatenbank.BreiteAuswahlList[0].IntEnum);
            Assert.Equal(-89, PLZKoordinatenDatenbank.BreiteAuswahlList[178].IntEnum);
            Assert.Equal(361, PLZKoordinatenDatenbank.LaengeAuswahlList.Count);
            Assert.Equal(180, PLZKoordinatenDatenbank.LaengeAuswahlList[0].IntEnum);
            Assert.Equal(-180, PLZKoordinatenDatenbank.LaengeAuswahlList[360].IntEnum);
        }
    }
}
