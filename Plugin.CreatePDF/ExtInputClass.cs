// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): one external input of
// the report, as display texts and which of them are shown.
namespace Plugin.CreatePDF
{
    public class ExtInputClass
    {
        public bool IsThisExtInputVisible { get; set; }
        public string ExtInputActiveState { get; set; }
        public bool IsFunctionVisible { get; set; }
        public string Function { get; set; }
        public bool IsModusVisible { get; set; }
        public string Modus { get; set; }
        public bool IsOffwarningVisible { get; set; }
        public string Offwarning { get; set; }
        public bool IsTimerVisible { get; set; }
        public string Time { get; set; }
        public bool IsStairwayInputFunctionVisible { get; set; }
        public string StairwayInputFunction { get; set; }
        public bool IsSPActivationVisible { get; set; }
        public string SPActivationNumber { get; set; }
    }
}
