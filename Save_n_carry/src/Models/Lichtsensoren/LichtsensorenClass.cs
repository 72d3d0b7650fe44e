/*
 * Default settings for two lux sliders, one for sun protection (positions 0–9) and one for the
 * dusk function (positions 1–9). Each set holds slider range and display values plus the
 * parameters that turn a slider step into a lux value. All members are static with public setters,
 * so a change made anywhere applies app-wide.
 */
namespace Save_n_carry.Models.Lichtsensoren
{
    public static class LichtsensorenClass
    {
        public static class SunprotectionDefaultProps
        {
            public static int SliderMinValue { get; set; } = 0;
            public static int SliderMaxValue { get; set; } = 9;
            public static double SliderMultiplyer { get; set; } = 1;
            public static int SliderPrecision { get; set; } = 0;
            public static string _LabelPrefix { get; set; } = " Lux";

            /// <summary>
            /// 1.33f is a float literal widened to double, so the stored value is close to, but not
            /// exactly, the double 1.33.
            /// </summary>
            public static double LinearityFactor { get; set; } = 1.33f;
            public static double FirstStepValue { get; set; } = 6600;
            public static int RoundToDecimal { get; set; } = 1000;
            public static double ZeroStepValue { get; set; } = 5000;
        }

        public static class DuskFunctionDefaultProps
        {
            public static int SliderMinValue { get; set; } = 1;
            public static int SliderMaxValue { get; set; } = 9;
            public static double SliderMultiplyer { get; set; } = 1;
            public static int SliderPrecision { get; set; } = 0;
            public static string _LabelPrefix { get; set; } = " Lux";

            /// <summary>
            /// As above, the float literal 1.47f is widened to double and is not exactly 1.47.
            /// </summary>
            public static double LinearityFactor { get; set; } = 1.47f;
            public static double FirstStepValue { get; set; } = 13;
            public static int RoundToDecimal { get; set; } = 10;
            public static double ZeroStepValue { get; set; } = -1;
        }
    }
}
