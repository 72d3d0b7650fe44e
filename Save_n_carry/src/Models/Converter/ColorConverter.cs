/*
 * Turns a bound value into a Xamarin.Forms Color by passing its text to Color.FromHex, after
 * normalising hex text that lacks a '#'. Null, empty text, one literal marker string and anything
 * FromHex throws on all yield Color.Transparent. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Models.Converter
{
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color;

            if (value == null)
            {
                return Color.Transparent;
            }
            if (string.IsNullOrEmpty(value.ToString()))
            {
                return Color.Transparent;
            }
            // The comparison runs after ToLower, so this literal matches in any casing.
            if (value.ToString().ToLower() == "kanalnichtbelegt")
            {
                return Color.Transparent;
            }

            // Strings without '#' that start with "ff" get that prefix replaced by '#'. Only the
            // leading prefix is replaced; the rest of the string is kept as it is.
            if ((!value.ToString().Contains("#")) && ((value.ToString().ToLower().StartsWith("ffff")) || (value.ToString().ToLower().StartsWith("ff"))))
            {
                // "ffff" must be tested before "ff", because every string starting with "ffff"
                // also starts with "ff". For example, "ffff123456" becomes "#123456" here, and
                // "ff123456" becomes "#123456" through the else branch.
                if (value.ToString().ToLower().StartsWith("ffff"))
                {
                    value = "#" + value.ToString().ToLower().Substring(4);
                }
                else
                {
                    value = "#" + value.ToString().ToLower().Substring(2);
                }
            }

            try
            {
                color = Color.FromHex(value.ToString());
                return color; ;
            }
            catch (Exception)
            {
                return Color.Transparent;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
