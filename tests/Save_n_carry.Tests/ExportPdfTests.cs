using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using AppLanguages.AppResources;
using Plugin.Clocks;
using Save_n_carry.Models.Project;
using Xunit;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Save_n_carry.Tests
{
    // Job 10: a saved project is exported as PDF from the menu, with its switching times in it.
    public class ExportPdfTests
    {
        /// <summary>
        /// Makes the project "Garden" in the app (SC 28.11 pro4) with two switching times, ON 07:30 and OFF 18:15.
        /// </summary>
        internal static void SaveGarden(string home)
        {
            PhoneScript.Run(home, "wait 2\nmenu\ntap {\"New\"}\ntap {SC 28.11 pro4 //}\ntap {\"Ok\"}\nwait 1\ntype {Entry} Garden\ntap {\"Ok\"}\nwait 1\n"
                + "tap {\"+\"}\nwait 1\ntap {Basic control function:}\ntap {\"ON\"}\ntap {\"Ok\"}\nwait 1\npick {TimePicker} 07:30\ntap {\"Ok\"}\nwait 1\n"
                + "tap {\"+\"}\nwait 1\ntap {Basic control function:}\ntap {\"OFF\"}\ntap {\"Ok\"}\nwait 1\npick {TimePicker} 18:15\ntap {\"Ok\"}\nwait 1\n"
                + "tap {home_icon}\nwait 1");
        }

        [Fact]
        public void Pdf_WritesTheChosenProject_WithItsSwitchingTimes()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            SaveGarden(home);

            string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Create markup}\ntap {\"Garden\"}\ntap {\"Ok\"}\nwait 1");

            string pdf = Path.Combine(home, "PDF", "Garden.pdf");
            Assert.Contains(pdf, screen);
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"-layout \"{pdf}\" -") { RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            Assert.Matches(@"1\s+A\s+Standard\s+ON\s+07:30", text);
            Assert.Matches(@"2\s+A\s+Standard\s+OFF\s+18:15", text);
        }

        // On a shutter (RC) clock the report names channels A/B up and down, shows astro entries as an offset from
        // the stored minutes less 90, blanks the time of OFF entries and leaves the function column empty.
        [Fact]
        public void PdfData_OfAShutterClock_ShowsDirectionsAndAstroOffsets()
        {
            PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, "wait 2");
            var project = new UserProject("EA 36.22 pro4 [RC]");
            SchaltzeitStructClass Entry(int channel, en_UsedSchaltfunktion function, int minutes)
            {
                var swt = SWTModel.CreateDefaultSWT(project);
                swt.Kanal = swt.Kanal.Select((_, i) => i == channel).ToArray();
                swt.Schaltfunktion = function;
                swt.Schaltzeit = minutes;
                return swt;
            }
            project.UserSWTList.Add(Entry(0, en_UsedSchaltfunktion.AstroEin, 60));
            project.UserSWTList.Add(Entry(1, en_UsedSchaltfunktion.Aus, 600));

            new Models.PDFModel.PDFModel().CreatePDFData(project, out _, out _, out var swts, out _);

            Assert.Equal(new[] { Localization.SchaltFunktion_Auf, "Astro", "Offset -30 min", "" }, new[] { swts[0].Channel, swts[0].SWTType, swts[0].SWTTime, swts[0].SWTFunction });
            Assert.Equal(new[] { Localization.SchaltFunktion_Ab, "-", "--:--", "" }, new[] { swts[1].Channel, swts[1].SWTType, swts[1].SWTTime, swts[1].SWTFunction });
        }
    }
}
