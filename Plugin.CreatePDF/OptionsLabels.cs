// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): the labels of the
// report's settings and options.
namespace Plugin.CreatePDF
{
    /// <summary>
    /// Holds the caption strings for the settings and options part of the report. All members are
    /// plain auto-properties that start as null, so any label the caller does not set is passed on
    /// as null.
    /// </summary>
    public class OptionsLabels
    {
        public string ProjectLabel { get; set; }
        public string SchaltuhrLabel { get; set; }
        public string SettingsLabel { get; set; }
        public string OptionsLabel { get; set; }
        public string LanguageLabel { get; set; }
        public string SummerTimeLabel { get; set; }
        public string PosMethodLabel { get; set; }
        public string CountryLabel { get; set; }
        public string ZIPLabel { get; set; }
        public string LatitudeLabel { get; set; }
        public string LongitudeLabel { get; set; }
        public string GMTLabel { get; set; }
        public string RandomLabel { get; set; }
        public string Cycle1Label { get; set; }
        public string Cycle2Label { get; set; }
        public string Cycle3Label { get; set; }
        public string Cycle4Label { get; set; }

        public string DisplaybeleuchtungLabel { get; set; }
        public string SperrzeitMorgensLabel { get; set; }
        public string SperrzeitAbendsLabel { get; set; }
        public string AbfahrdauerLabel { get; set; }
        public string RueckfahrimpulsLabel { get; set; }
        public string OutputModeLabel { get; set; }

        /// <summary>
        /// Four external input labels, matching the four input channels the clock profiles
        /// populate.
        /// </summary>
        public string ExtInput1Label { get; set; }
        public string ExtInput2Label { get; set; }
        public string ExtInput3Label { get; set; }
        public string ExtInput4Label { get; set; }
        public string ExtInput_ModusLabel { get; set; }
        public string ExtInput_FunctionLabel { get; set; }
        public string ExtInput_TimerLabel { get; set; }
        public string ExtInput_OffWarningLabel { get; set; }
        public string ExtInput_SPActivationNumberLabel { get; set; }
        public string ExtInput_StairwayInputFunctionLabel { get; set; }
    }
}
