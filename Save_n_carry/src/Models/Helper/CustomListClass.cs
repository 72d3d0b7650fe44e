/*
 * Plain data holders for UI lists. CustomDisplayActionList pairs the shown text with an enum value
 * stored as int, so a picker choice can be cast back to its enum.
 */
namespace Save_n_carry.Models.Helper
{
    public class CustomListClass
    {
        public class ListWith2Strings
        {
            public string Item1 { get; set; }
            public string Item2 { get; set; }
        }

        public class CustomDisplayActionList
        {
            public string DisplayText { get; set; }
            public string DescriptionText { get; set; }
            public int IntEnum { get; set; }
        }
    }
}
