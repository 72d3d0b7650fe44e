/*
 * Holds a slider page's result: whole-number offset, double value (NaN until set), sign and saved
 * flags.
 */
namespace Save_n_carry.Models.DisplayActionModel
{
    public class AstroSliderHelperClass
    {
        public int AstroOffset { get; set; }

        public double dValue { get; set; } = double.NaN;

        public bool IsNegative { get; set; }

        public bool UserSavedValue { get; set; }
    }
}
