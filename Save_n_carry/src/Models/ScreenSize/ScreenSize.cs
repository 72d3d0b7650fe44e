/*
 * Holds screen dimensions as process-wide static values; pixel sizes default to 1920 by 1080,
 * while DPI sizes and conversion factors stay zero until set.
 */
namespace Save_n_carry.Models.ScreenSize
{
    public static class ScreenSize
    {
        public static double HeightInDPI { get; set; }
        public static double WidthInDPI { get; set; }

        public static int HeightInPixel { get; set; } = 1080;
        public static int WidthInPixel { get; set; } = 1920;

        public static double PixelToDPIFactor_Height { get; set; }
        public static double PixelToDPIFactor_Width { get; set; }
    }
}
