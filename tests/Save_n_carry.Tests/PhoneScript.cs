using System;
using System.Collections.Generic;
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
    /// e.g. "tap {Clock language}": it becomes the element's number on the screen shown just before.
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
            var reader = new PhoneScript(script);
            Phone.Run(Program.StartApp, reader, reader.screen);
            return reader.screen.ToString();
        }

        public override string ReadLine()
        {
            if (lines.Count == 0)
                return null;
            return Regex.Replace(lines.Dequeue().Trim(), @"\{(.+?)\}", m => Number(m.Groups[1].Value));
        }

        string Number(string text)
        {
            string shown = screen.ToString();
            shown = shown.Substring(Math.Max(0, shown.LastIndexOf("--- screen", StringComparison.Ordinal)));
            Match element = Regex.Match(shown, @"\[(\d+)\][^\n]*" + Regex.Escape(text));
            if (!element.Success)
                throw new InvalidOperationException($"\"{text}\" is not on the screen:\n{shown}");
            return element.Groups[1].Value;
        }
    }
}
