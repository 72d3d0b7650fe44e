// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): one row of the
// report's switching-time table, as display texts.
namespace Plugin.CreatePDF
{
    public class SWTClass
    {
        public string ID { get; set; }
        public string Channel { get; set; }
        public string SWTType { get; set; }
        public string SWTFunction { get; set; }
        public string SWTTime { get; set; }
        public string StartDate { get; set; }
        public string StopDate { get; set; }
        public string StopTime { get; set; }
        public string Weekdays { get; set; }
        public string Impuls { get; set; }
        public string SpecialFunction { get; set; }
    }
}
