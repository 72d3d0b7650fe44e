/*
 * Covers editing switching times and keeping them when the project is saved. Some tests drive the
 * app through PhoneScript in a fresh temp folder and check the transcript, using LastScreen to cut
 * out the final screen and Rows to read its list. Other tests first run the phone once with a
 * short wait, then build a project in code with NewProject and Switching and save it with
 * SaveNLoad.SaveData. They then either reopen it through the app or read it back from
 * StaticPaths.InternalProject_Path with SaveNLoad.LoadProject and compare the fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Plugin.Clocks;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Xunit;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Save_n_carry.Tests
{
    // Job 7: the switching times of a project, edited on the project page and kept in the saved project.
    public class SwitchingTimeTests
    {
        /// <summary>
        /// NewProject matches this against ClockName by exact equality, so it must carry the full
        /// name, pair part included.
        /// </summary>
        const string WeekClock = "SC 28.11 pro4 // 172 411 pro4";

        /// <summary>
        /// Keeps the transcript from the last "--- screen" marker on, so earlier screens cannot
        /// satisfy an assertion. If the marker is missing, LastIndexOf returns -1 and Substring
        /// throws.
        /// </summary>
        static string LastScreen(string transcript) => transcript.Substring(transcript.LastIndexOf("--- screen", StringComparison.Ordinal));

        /// <summary>
        /// The time, function and weekday labels of the project page's rows, in list order.
        /// </summary>
        static string[] Rows(string screen) => Regex.Matches(screen, "Label \"(ON|OFF)\"\\s+\\[\\d+\\] Label \"([-,0-9]+)\"\\s+\\[\\d+\\] Label \"(\\d\\d:\\d\\d)\"")
            .Select(m => $"{m.Groups[1].Value} {m.Groups[2].Value} {m.Groups[3].Value}").ToArray();

        /// <summary>
        /// Traced: ON Mon–Fri 07:30 is edited to 06:45, then copied, which gives two 06:45 rows.
        /// OFF 22:00 gets a 00:30 copy through the settings manager, and one 06:45 row is deleted.
        /// The 22:00 row is then deleted through the settings manager, which leaves 06:45 ON and
        /// 22:30 OFF.
        /// </summary>
        [Fact]
        public void SwitchingTimes_AddEditCopyMultiCopyDelete_KeptInTheSavedProject()
        {
            // Both runs share this folder, so the second run finds the project the first one
            // saved.
            string home = Directory.CreateTempSubdirectory().FullName;

            // Commands are joined with newlines only, so each wait is written out where the page
            // needs time to settle.
            string edited = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {SC 28.11 pro4}", "tap {Ok}", "type {Entry} Week", "tap {Ok}", "wait 1",
                "tap {\"+\"}", "tap {Basic control function}", "tap {\"ON\"}", "tap {Ok}", "wait 1",
                "tap {Weekdays}", "tap {Mon - Fri}", "tap {Ok}", "wait 1", "tap {Timing}", "pick {TimePicker} 7:30", "tap {Ok}", "wait 1",
                "tap {\"+\"}", "tap {Basic control function}", "tap {\"OFF\"}", "tap {Ok}", "pick {TimePicker} 22:00", "tap {Ok}", "wait 1",
                "tap {07:30}", "pick {TimePicker} 6:45", "tap {Ok}", "wait 1",
                "hold {06:45}", "tap {\"Copy\"}", "wait 1",
                "hold {22:00}", "tap {Copy with settings manager}", "type {Entry} 00:30", "tap {\" + \"}", "tap {toolbar \"Save\"}", "wait 1",
                "hold {06:45}", "tap {\"Delete\"}", "wait 1",
                "hold {22:00}", "tap {Delete with settings manager}", "toggle {Switch}", "tap {Button \"Delete\"}", "wait 1"));
            // Row format from Rows: function, the seven weekdays with "-" for an unset day, then
            // the time.
            Assert.Equal(new[] { "ON 1,2,3,4,5,-,- 06:45", "OFF 1,2,3,4,5,6,7 22:30" }, Rows(LastScreen(edited)));

            // A second run in the same folder reopens "Week" from its saved file, so the same rows
            // prove they were kept.
            string reopened = LastScreen(PhoneScript.Run(home, "wait 2\nmenu\ntap {Open}\ntap {Week}\ntap {Ok}\nwait 1"));
            Assert.Equal(new[] { "ON 1,2,3,4,5,-,- 06:45", "OFF 1,2,3,4,5,6,7 22:30" }, Rows(reopened));
            // The row counter is matched as its exact label text.
            Assert.Contains("Label \"2/100\"", reopened);
        }

        // The shutter page: one up and one down time a weekday, set for several weekdays at once.
        [Fact]
        public void ShutterTimes_SetForSeveralWeekdays_KeptInTheSavedProject()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            // The "--:--" cell opens the weekday choice; Mon - Fri with a time of 7:15 should fill
            // five day cells.
            string screen = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {EA 36.22 pro4 [RC]}", "tap {Ok}", "type {Entry} Shutter", "tap {Ok}",
                "wait 1", "tap {--:--}", "tap {Mon - Fri}", "tap {Ok}", "tap {row}", "tap {Ok}", "wait 1", "pick {TimePicker} 7:15",
                "tap {Ok}", "wait 1", "tap {home_icon}", "menu", "tap {Open}", "tap {Shutter}", "tap {Ok}", "wait 1"));

            string reopened = LastScreen(screen);
            Assert.Contains("MasterDetailProjectRCDetail", reopened);
            // One 07:15 label for each of Monday to Friday.
            Assert.Equal(5, Regex.Matches(reopened, "Label \"07:15\"").Count);
        }

        // A shutter project whose Monday holds two times of channel 1 (one of them set on both channels) opens on its page.
        [Fact]
        public async Task ShutterTimes_TwoForTheSameDayAndChannel_OpenOnTheShutterPage()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(home, "wait 2");
            // The two switchings differ only in their channels: the first is on both channels, the
            // second on channel 1 only. So Monday holds channel 1 twice.
            UserProject project = NewProject("EA 36.22 pro4 [RC]", "Doubled");
            foreach (bool[] channels in new[] { new[] { true, true }, new[] { true, false } })
            {
                // Times are minutes from midnight: 7 * 60 + 15 = 435, shown as 07:15.
                SchaltzeitStructClass up = Switching(project, en_UsedSchaltfunktion.EIN, 7 * 60 + 15);
                up.Schalttyp = SchalttypClass.en_UsedSchalttyp.UHRZEIT;
                up.Kanal = channels;
                // Weekday flags run Monday first, so only Monday is set.
                up.Wochentage = new[] { true, false, false, false, false, false, false };
                project.UserSWTList.Add(up);
            }
            await SaveNLoad.SaveData(project);

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Open}\ntap {Doubled}\ntap {Ok}\nwait 1");

            // The whole transcript is checked, so a crash at any step fails the test, not only one
            // on the last screen.
            Assert.DoesNotContain("! crash", screen);
            // The stack line shows that the shutter detail page is the one on top.
            Assert.Contains("stack: MDPage > MasterDetailProjectRCDetail", LastScreen(screen));
            Assert.Contains("Label \"07:15\"", LastScreen(screen));
        }

        // A special program (SP1) runs from a start day and time to a stop day and time, the days picked on the calendar.
        [Fact]
        public void SpecialProgram_DatesFromTheCalendar_KeptInTheSavedProject()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            // "TimePicker 23:59" targets the picker that still shows 23:59, the stop time, after
            // the start picker has been set to 8:15.
            string screen = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {SC 98.10 pro4}", "tap {Ok}", "type {Entry} Special", "tap {Ok}", "wait 1",
                "tap {\"+\"}", "wait 2", "tap {Time switch type}", "tap {\"SP1\"}", "tap {Ok}", "wait 1", "tap {Start-Date}",
                "pick {SfCalendar} 2026-12-24 2027-01-06", "tap {Save}", "wait 1", "pick {TimePicker} 8:15", "pick {TimePicker 23:59} 20:30",
                "tap {Ok}", "wait 1", "tap {home_icon}", "menu", "tap {Open}", "tap {Special}", "tap {Ok}", "wait 1"));

            // Dates show as day and month with a trailing dot, 2026-12-24 as "24.12.", and labels
            // must follow in this order.
            Assert.Matches("Label \"SP1\"\\s+\\[\\d+\\] Label \"ON\"\\s+\\[\\d+\\] Label \"24.12.\"\\s+\\[\\d+\\] Label \"08:15\"\\s+\\[\\d+\\] Label \"06.01.\"\\s+\\[\\d+\\] Label \"20:30\"", LastScreen(screen));
        }

        // The limits the edit checks: no switching time beyond the clock's MaxSWTs, no weekday choice without a day.
        [Fact]
        public async Task SwitchingTimes_FullListAndEmptyWeekdayChoice_AreRefused()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(home, "wait 2");
            UserProject project = NewProject(WeekClock, "Full");
            // Fills the list to exactly MaxSWTs, with times 00:00, 00:01 and so on, so "+" must be
            // refused and the first row shows 00:00.
            for (int i = 0; i < project.ClockSettings.MaxSWTs; i++)
                project.UserSWTList.Add(Switching(project, en_UsedSchaltfunktion.Ein, i));
            await SaveNLoad.SaveData(project);

            string screen = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {Open}", "tap {Full}", "tap {Ok}", "wait 1", "tap {\"+\"}", "wait 1", "tap {Ok}", "tap {00:00}",
                "wait 1", "tap {Weekdays}", "tap {Sat - Sun}", "toggle {Switch on}", "toggle {Switch on}", "tap {Ok}", "tap {Cancel}"));
            Assert.Contains("alert \"Switching times full\"", screen);
            // Cuts the transcript before the last tap command (Cancel) and takes the screen shown
            // just before it. That screen must still be the weekday popup with no switch on.
            string beforeCancel = LastScreen(screen.Substring(0, screen.LastIndexOf("\n> tap", StringComparison.Ordinal)));
            Assert.Contains("MyPopUpMultiListViewPage", beforeCancel);
            Assert.DoesNotContain("Switch on", beforeCancel);
        }

        // A year extension (a special program's annual function) is kept as a linked pair: one that an edit switches
        // on, with the edit, then edited once more, and a new one that takes the list's last two places.
        [Fact]
        public async Task YearExtension_EditedAndInTheLastTwoPlaces_KeptAsLinkedPairs()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(home, "wait 2");
            UserProject project = NewProject("SC 98.10 pro4", "Annual");
            // MaxSWTs - 4 fillers plus the special make MaxSWTs - 3 entries. The annual edit adds
            // the partner (MaxSWTs - 2), and the new annual SP1 adds a pair, which gives exactly
            // MaxSWTs.
            for (int i = 0; i < project.ClockSettings.MaxSWTs - 4; i++)
                project.UserSWTList.Add(Switching(project, en_UsedSchaltfunktion.Ein, i));
            SchaltzeitStructClass special = Switching(project, en_UsedSchaltfunktion.Ein, 10 * 60);
            special.Schalttyp = SchalttypClass.en_UsedSchalttyp.SP1;
            // A one-day SP1 from 10:00 to 12:00. The annual function later replaces its dates.
            special.StartDatum = special.StopDatum = new DateTime(2026, 12, 20);
            special.StopZeit = 12 * 60;
            project.UserSWTList.Add(special);
            await SaveNLoad.SaveData(project);

            // Shared steps that switch the annual function on and pick 24.12. to 06.01. on the
            // calendar.
            const string Annual = "tap {Special function}\ntap {ANNUAL FUNCTION}\ntap {Ok}\nwait 1\ntap {Start-Date}\npick {SfCalendar} 2026-12-24 2027-01-06\ntap {Save}\nwait 1\n";
            PhoneScript.Run(home, "wait 2\nmenu\ntap {Open}\ntap {Annual}\ntap {Ok}\nwait 1\ntap {\"SP1\"}\nwait 2\n" + Annual
                + "tap {\"Ok\"}\nwait 1\ntap {\"SP1\"}\nwait 2\npick {TimePicker} 8:15\ntap {\"Ok\"}\nwait 1\n"
                + "tap {\"+\"}\nwait 2\ntap {Time switch type}\ntap {\"SP1\"}\ntap {Ok}\nwait 1\n"
                + Annual + "tap {\"Ok\"}\nwait 1");

            UserProject loaded = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, "Annual" + Defines.cldxEndung));
            Assert.Equal(project.ClockSettings.MaxSWTs, loaded.UserSWTList.Count());
            // The count check and Skip(296) leave four entries: the edited pair at 296/297 and the
            // new pair at 298/299, each linked 1 then 2.
            Assert.Equal(new[] { 1, 2, 1, 2 }, loaded.UserSWTList.Skip(296).Select(s => s.SWT_Link));
            // Setting the start time to 8:15 on the edited SP1 must reach both halves of its pair:
            // 8 * 60 + 15 = 495.
            Assert.Equal((8 * 60 + 15, 8 * 60 + 15, true), (loaded.UserSWTList[296].Schaltzeit, loaded.UserSWTList[297].Schaltzeit, loaded.UserSWTList[296].YearExtensionForSWT));
        }

        // Saving and loading: channels, weekdays, times, dates, the pulse and a year extension pair (its link) are kept.
        [Fact]
        public async Task SwitchingTimes_SavedAndLoaded_KeepEveryField()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(home, "wait 2");
            UserProject project = NewProject("SC 28.21 pro4 // 172 421 pro4", "RoundTrip");
            // A pulse on channel 2 only, Monday, Wednesday and Sunday, at 17:05 with a pulse value
            // of 150, so no field keeps its default.
            SchaltzeitStructClass pulse = Switching(project, en_UsedSchaltfunktion.Impuls, 17 * 60 + 5);
            pulse.Kanal = new[] { false, true };
            pulse.Wochentage = new[] { true, false, true, false, false, false, true };
            pulse.Impuls = 150;
            SchaltzeitStructClass opening = Switching(project, en_UsedSchaltfunktion.Ein, 8 * 60);
            opening.YearExtensionForSWT = true;
            opening.SWT_Link = 1;
            opening.CenturyID = 1;
            opening.StartDatum = new DateTime(2026, 12, 24, 0, 0, 0);
            opening.StopDatum = new DateTime(2027, 1, 6, 0, 0, 0);
            opening.StopZeit = 20 * 60;
            // The copy keeps the dates, times and year extension, and only its link changes to 2,
            // so the pair differs by SWT_Link alone.
            SchaltzeitStructClass closing = SWTModel.CopySWT(opening);
            closing.SWT_Link = 2;
            project.UserSWTList.Add(pulse);
            project.UserSWTList.Add(opening);
            project.UserSWTList.Add(closing);
            await SaveNLoad.SaveData(project);

            UserProject loaded = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, "RoundTrip" + Defines.cldxEndung));

            Assert.Equal(3, loaded.UserSWTList.Count());
            // Entries are compared by index, so the saved order must survive loading as well.
            for (int i = 0; i < 3; i++)
            {
                SchaltzeitStructClass saved = project.UserSWTList[i], read = loaded.UserSWTList[i];
                Assert.Equal(saved.Kanal, read.Kanal);
                Assert.Equal(saved.Wochentage, read.Wochentage);
                Assert.Equal((saved.Schaltzeit, saved.StopZeit, saved.Schaltfunktion, saved.Schalttyp, saved.Impuls), (read.Schaltzeit, read.StopZeit, read.Schaltfunktion, read.Schalttyp, read.Impuls));
                Assert.Equal((saved.StartDatum, saved.StopDatum), (read.StartDatum, read.StopDatum));
                Assert.Equal((saved.YearExtensionForSWT, saved.SWT_Link, saved.CenturyID), (read.YearExtensionForSWT, read.SWT_Link, read.CenturyID));
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no clock has exactly this name. The function
        /// type is passed as its int value.
        /// </summary>
        internal static UserProject NewProject(string clockName, string projectName)
        {
            IClockSettings clock = Models.Project.Clocks.AvailableClocks.First(c => c.ClockName == clockName);
            return new UserProject(clock.ClockName, (int)clock.clockFunctions.ClockFunctionType) { ProjectName = projectName };
        }

        /// <summary>
        /// Starts from the project's default switching time and sets only the function and the
        /// time, counted in minutes from midnight.
        /// </summary>
        static SchaltzeitStructClass Switching(UserProject project, en_UsedSchaltfunktion function, int minutes)
        {
            SchaltzeitStructClass swt = SWTModel.CreateDefaultSWT(project);
            swt.Schaltfunktion = function;
            swt.Schaltzeit = minutes;
            return swt;
        }
    }
}
