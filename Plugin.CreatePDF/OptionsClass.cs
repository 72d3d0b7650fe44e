// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): the report's settings
// and options of a project, as display texts and which of them the clock has.
namespace Plugin.CreatePDF
{
    public class OptionsClass
    {
        public string ProjectName { get; set; }
        public string Schaltuhr { get; set; }

        public bool LanguageAvailable { get; set; }
        public string Language { get; set; }
        public string SummerTime { get; set; }

        public bool IsAstro { get; set; }
        public string PosMethod { get; set; }
        public bool IsCountryZip { get; set; }
        public string Country { get; set; }
        public string ZIP { get; set; }
        public bool IsCoordinates { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string GMT { get; set; }

        public bool RandomAvailable { get; set; }
        public bool Random { get; set; }

        public bool Cycle1Available { get; set; }
        public bool Cycle1Active { get; set; }
        public string Cycle1Puls { get; set; }
        public string Cycle1Pause { get; set; }
        public bool Cycle2Available { get; set; }
        public bool Cycle2Active { get; set; }
        public string Cycle2Puls { get; set; }
        public string Cycle2Pause { get; set; }
        public bool Cycle3Available { get; set; }
        public bool Cycle3Active { get; set; }
        public string Cycle3Puls { get; set; }
        public string Cycle3Pause { get; set; }
        public bool Cycle4Available { get; set; }
        public bool Cycle4Active { get; set; }
        public string Cycle4Puls { get; set; }
        public string Cycle4Pause { get; set; }

        public bool DisplaybeleuchtungAvailable { get; set; }
        public string Displaybeleuchtung { get; set; }
        public bool AbfahrdauerAvailable { get; set; }
        public string Abfahrdauer { get; set; }
        public bool SperrzeitAbendsAvailable { get; set; }
        public string SperrzeitAbends { get; set; }
        public bool SperrzeitMorgensAvailable { get; set; }
        public string SperrzeitMorgens { get; set; }
        public bool RueckfahrimpulsAvailable { get; set; }
        public string Rueckfahrimpuls { get; set; }
        public bool OutputModeVisible { get; set; }
        public string OutputModeValue { get; set; }

        /// <summary>
        /// The inputs are created here: the report fills those the clock has and leaves the others as they are.
        /// </summary>
        public bool IsExtInputAvailable { get; set; }
        public ExtInputClass ExtInput1 { get; set; } = new ExtInputClass();
        public ExtInputClass ExtInput2 { get; set; } = new ExtInputClass();
        public ExtInputClass ExtInput3 { get; set; } = new ExtInputClass();
        public ExtInputClass ExtInput4 { get; set; } = new ExtInputClass();
    }
}
