using System;
using System.IO;
using Xunit;

namespace Save_n_carry.Tests
{
    // Jobs 3 to 6: a new project of a week clock and one of a shutter clock, each named at start and saved; the
    // shutter project renamed, opened again by its new name; the week project deleted and gone from Open.
    public class ProjectTests
    {
        [Fact]
        public void Projects_NewRenameOpenDelete()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            string screen = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {SC 28.11 pro4}", "tap {Ok}", "type {Entry} Garden", "tap {Ok}", "wait 1",
                "tap {home_icon}", "tap {ic_button_app_project}", "tap {New}", "tap {EA 36.22 pro4 [RC]}", "tap {Ok}",
                "type {Entry} Shutter", "tap {Ok}", "wait 1", "tap {\"Shutter\"}", "type {Entry} Blinds", "tap {Ok}", "wait 1",
                "tap {home_icon}", "menu", "tap {Open}", "tap {Blinds}", "tap {Ok}", "wait 1",
                "tap {home_icon}", "menu", "tap {Delete}", "tap {Garden}", "tap {Ok}", "wait 1", "tap {\"Delete\"}",
                "menu", "tap {Open}", "tap {Cancel}"));

            Assert.Contains("stack: MDPage > MasterDetailProjectDetail", screen);
            int opened = screen.LastIndexOf("> tap", screen.IndexOf("Label \"Blinds\" (tap)", StringComparison.Ordinal), StringComparison.Ordinal);
            Assert.Contains("stack: MDPage > MasterDetailProjectRCDetail", screen.Substring(opened));
            string projects = Path.Combine(home, "Projects");
            Assert.True(File.Exists(Path.Combine(projects, "Blinds.cldx")));
            Assert.False(File.Exists(Path.Combine(projects, "Garden.cldx")));
            string openList = screen.Substring(0, screen.LastIndexOf("\n> tap", StringComparison.Ordinal));
            openList = openList.Substring(openList.LastIndexOf("--- screen", StringComparison.Ordinal));
            Assert.Contains("[1] Label \"Open\"", openList);
            Assert.Contains("Label \"Blinds\"", openList);
            Assert.DoesNotContain("Garden", openList);
        }
    }
}
