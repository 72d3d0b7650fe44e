using System.IO;
using System.Threading.Tasks;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Xunit;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Save_n_carry.Tests
{
    // Job 12: a project file handed to the app (Android's "open with") opens as a project to be named, with its
    // switching times, and is kept under the new name.
    public class ImportProjectTests
    {
        [Fact]
        public void Open_ShowsTheHandedProject_AndKeepsItUnderTheNewName()
        {
            string sender = Directory.CreateTempSubdirectory().FullName;
            ExportPdfTests.SaveGarden(sender);
            string home = Directory.CreateTempSubdirectory().FullName;

            string screen = PhoneScript.Run(home, $"wait 2\nopen {Path.Combine(sender, "Projects", "Garden.cldx")}\nwait 1\ntype {{Entry}} Imported\ntap {{\"Ok\"}}\nwait 1");

            Assert.Matches("MasterDetailProjectDetail(.|\n)*\"07:30\"(.|\n)*\"18:15\"", screen);
            Assert.Equal(new[] { Path.Combine(home, "Projects", "Imported.cldx") }, Directory.GetFiles(Path.Combine(home, "Projects")));
        }

        // A file with more switching times than its clock holds opens with those the clock holds; the rest is listed
        // on the blocked-import page.
        [Fact]
        public async Task Open_AFileWithMoreTimesThanTheClockHolds_ListsTheRestAsBlocked()
        {
            string sender = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(sender, "wait 2");
            var project = new UserProject("SC 28.11 pro4 // 172 411 pro4") { ProjectName = "Full" };
            for (int minute = 0; minute <= project.ClockSettings.MaxSWTs; minute++)
            {
                var swt = SWTModel.CreateDefaultSWT(project);
                swt.Schaltzeit = minute;
                project.UserSWTList.Add(swt);
            }
            await SaveNLoad.SaveData(project);

            string screen = PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, $"wait 2\nopen {Path.Combine(sender, "Projects", "Full.cldx")}\nwait 2\ntap {{Overwrite}}\nwait 1\nback\nwait 1");

            Assert.Matches("BlockedImportPage(.|\n)*\\[15\\] row(.|\n)*Label \"01:40\"\n> tap", screen);
            string projectPage = screen.Substring(screen.LastIndexOf("--- screen"));
            Assert.Contains("stack: MDPage > MasterDetailProjectDetail\n", projectPage);
            Assert.Contains("Label \"100/100\"", projectPage);
        }

        // A project file keeps each switching time whole: the channel (stored decoded with the clock's channel
        // count), the weekdays, the function, the time and the year-extension flag.
        [Fact]
        public async Task SavedProject_LoadsWithTheSameSwitchingTimes()
        {
            PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, "wait 2");
            var project = new UserProject("SC 28.21 pro4 // 172 421 pro4") { ProjectName = "RoundTrip" };
            var swt = SWTModel.CreateDefaultSWT(project);
            swt.Kanal = new[] { false, true };
            swt.Wochentage = new[] { true, true, false, false, false, false, true };
            swt.Schaltfunktion = en_UsedSchaltfunktion.Aus;
            swt.Schaltzeit = 1095;
            swt.YearExtensionForSWT = true;
            project.UserSWTList.Add(swt);

            await SaveNLoad.SaveData(project);
            UserProject loaded = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, "RoundTrip.cldx"));

            Assert.Single(loaded.UserSWTList);
            Assert.True(swt.CheckIfSWTEquals(loaded.UserSWTList[0]));
            Assert.True(loaded.UserSWTList[0].YearExtensionForSWT);
        }
    }
}
