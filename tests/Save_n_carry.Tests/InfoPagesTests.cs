using System.IO;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 20: the imprint, privacy and help pages open from the menu, and back returns home; the debug window shows
    // only with a debug.cfg.
    public class InfoPagesTests
    {
        [Fact]
        public void ImprintPrivacyAndHelp_OpenFromTheMenu_AndBackReturnsHome()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            // The menu hides the labels of its privacy (26) and help (21) rows: they are tapped by number.
            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Impressum}\ntap {info@hm.example}\ntap {www.hm.example/privacy}\nback\n"
                + "menu\ntap 26\nback\nmenu\ntap 21");

            Assert.Contains("MasterDetailImpressumPage", screen);
            Assert.Contains("(the phone opens mailto:info@hm.example)", screen);
            Assert.Contains("(the phone opens http://www.hm.example/privacy)", screen);
            Assert.Contains("Label \"Storage period\"", screen);
            Assert.Contains("WebView https://", screen);
            // Splitting yields one part more than the text occurs, hence the -1; both backs must
            // land on MasterHomePage.
            Assert.Equal(2, screen.Split("> back\n--- screen\nNavigationPage\n  stack: MDPage\n  MDPage\n    detail:\n      MasterHomePage").Length - 1);
        }

        [Fact]
        public void DebugWindow_ShowsOnlyWithDebugCfg_AndTheMenuTogglesIt()
        {
            // The script ends with back, so it can be followed by more steps in the same run.
            const string ScanPage = "wait 2\nmenu\ntap {Remote control}\ntap {plus_icon}\nwait 1\nback\n";
            string home = Directory.CreateTempSubdirectory().FullName;

            string without = PhoneScript.Run(home, ScanPage);
            Directory.CreateDirectory(Path.Combine(home, "Debug"));
            File.WriteAllText(Path.Combine(home, "Debug", "debug.cfg"), "verbose=1;\n");
            // Same home as the first run, now with debug.cfg present; the script visits the scan
            // page once, toggles the debug window, and visits it again.
            string with = PhoneScript.Run(home, ScanPage + "menu\ntap {Toggle Debug Window}\ntap {Remote control}\ntap {plus_icon}\nwait 1\nback");

            Assert.DoesNotContain("Toggle Debug Window", without);
            Assert.DoesNotContain("Button \"Verbose\"", without);
            // scans[1] is the first scan page, with the window shown; the last is after the
            // toggle, which must hide it.
            string[] scans = with.Split("stack: MDPage > FoundDevicesPage");
            Assert.Contains("Button \"Verbose\"", scans[1]);
            Assert.DoesNotContain("Button \"Verbose\"", scans[scans.Length - 1]);
        }
    }
}
