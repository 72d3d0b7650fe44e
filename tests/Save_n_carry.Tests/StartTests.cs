using System.Globalization;
using System.IO;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 1 and 2: the app starts on the phone stand-in with its home page and menu; the app language chosen in the
    // menu is applied and kept for the next start.
    public class StartTests
    {
        [Fact]
        public void Start_ShowsHomeAndMenu_AndKeepsTheChosenLanguage()
        {
            string home = Directory.CreateTempSubdirectory().FullName;

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Clock language}\ntap {Deutsch}\ntap {Ok}\nwait 1");

            Assert.Contains("MasterHomePage", screen);
            Assert.Contains("Label \"Impressum\"", screen);
            Assert.Equal("de-DE", CultureInfo.DefaultThreadCurrentUICulture.Name);

            PhoneScript.Run(home, "wait 2");
            Assert.Equal("de-DE", CultureInfo.DefaultThreadCurrentUICulture.Name);
            string saved = File.ReadAllText(Path.Combine(home, "HM App", "Config", "Config.txt"));
            Assert.Equal("de-DE", saved);
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
        }
    }
}
