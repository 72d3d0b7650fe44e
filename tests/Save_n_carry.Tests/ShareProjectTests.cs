using System;
using System.IO;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 11: a saved project file is handed to the phone to share: its file provider puts it in the outbox.
    public class ShareProjectTests
    {
        [Fact]
        public void Share_HandsTheChosenProjectFileToThePhone()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            ExportPdfTests.SaveGarden(home);

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {\"Share\"}\ntap {\"Garden\"}\ntap {\"Ok\"}");

            string shared = Path.Combine(home, "Outbox", "Garden.cldx");
            Assert.Contains($"(the phone opens {new Uri(shared)})", screen);
            Assert.Equal(File.ReadAllBytes(Path.Combine(home, "Projects", "Garden.cldx")), File.ReadAllBytes(shared));
        }
    }
}
