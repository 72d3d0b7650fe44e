using System;
using System.IO;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 11: a saved project file is handed to the phone to share, under the URI its file provider gives.
    public class ShareProjectTests
    {
        [Fact]
        public void Share_HandsTheChosenProjectFileToThePhone()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            ExportPdfTests.SaveGarden(home);

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {\"Share\"}\ntap {\"Garden\"}\ntap {\"Ok\"}");

            Assert.Contains($"(the phone opens {new Uri(Path.Combine(home, "Projects", "Garden.cldx"))})", screen);
        }
    }
}
