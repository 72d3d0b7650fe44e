using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using PhoneHost;
using Xunit;

// The app keeps its state in statics (clock lists, the current page, the culture): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Save_n_carry.Tests
{
    /// <summary>
    /// Runs the app on the phone stand-in from a script. A script line may name an element by its text in braces,
    /// e.g. "tap {Clock language}": it becomes the element's number on the screen shown just before. While the
    /// element is not shown yet (the app is still busy), the phone waits half a second at a time, up to 10 seconds;
    /// "await TEXT" waits the same way until TEXT is shown.
    /// </summary>
    public class PhoneScript : TextReader
    {
        readonly Queue<string> lines;
        readonly StringWriter screen = new StringWriter();

        PhoneScript(string script)
        {
            lines = new Queue<string>(script.Split('\n'));
        }

        public static string Run(string home, string script)
        {
            Environment.SetEnvironmentVariable(Phone.HomeVariable, home);
            // Each run is a new start of the app: no culture is left from an earlier one.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
            var reader = new PhoneScript(script);
            Phone.Run(Program.StartApp, reader, reader.screen);
            return reader.screen.ToString();
        }

        int waits;

        public override string ReadLine()
        {
            if (lines.Count == 0)
                return null;
            string shown = screen.ToString();
            shown = shown.Substring(Math.Max(0, shown.LastIndexOf("--- screen", StringComparison.Ordinal)));
            string missing = null;
            string line = lines.Peek().Trim();
            if (line.StartsWith("await "))
            {
                missing = shown.Contains(line.Substring(6)) ? null : line.Substring(6);
                line = "wait 0";
            }
            else line = Regex.Replace(line, @"\{(.+?)\}", m =>
            {
                Match element = Regex.Match(shown, @"\[(\d+)\][^\n]*" + Regex.Escape(m.Groups[1].Value));
                if (!element.Success)
                    missing = m.Groups[1].Value;
                return element.Groups[1].Value;
            });
            if (missing != null && waits++ < 20)
                return "wait 0.5";
            if (missing != null)
                throw new InvalidOperationException($"\"{missing}\" is not on the screen:\n{shown}");
            waits = 0;
            lines.Dequeue();
            return line;
        }
    }
}
