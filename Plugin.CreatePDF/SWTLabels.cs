// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): the headings of the
// report's switching-time table and the texts the rows are compared with.
namespace Plugin.CreatePDF
{
    public class SWTLabels
    {
        public string SWTCountLabel { get; set; }
        public string ChannelLabel { get; set; }
        public string SWTTypeLabel { get; set; }
        public string SWTFunctionLabel { get; set; }
        public string SWTTimeLabel { get; set; }
        public string StartDateLabel { get; set; }
        public string StopDateLabel { get; set; }
        public string StopTimeLabel { get; set; }
        public string WeekdaysLabel { get; set; }
        public string ImpulsLabel { get; set; }
        public string SpecialFunctionLabel { get; set; }

        public string Comp_ImpulsLabel { get; set; }
        public string Comp_StandardLabel { get; set; }
        public string Comp_ZusatzLabel { get; set; }
        public string Comp_ExtraLabel { get; set; }
        public string Comp_CylceLable { get; set; }
        public string Comp_SPActivation { get; set; }
    }
}
