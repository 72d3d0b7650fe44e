/*
 * Same pattern as the row-colour converter, but it reads the OEMSWTAktiveZeileTextFarbe and
 * OEMSWTInaktiveZeileTextFarbe entries from App.currentApplication.Resources. Null or non-bool
 * values give Color.Default, and ConvertBack always returns null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Save_n_carry.Models.Converter
{
    public class BoolToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.Default;

            if (value is bool)
            {
                if ((bool)value)
                    return App.currentApplication.Resources["OEMSWTAktiveZeileTextFarbe"];
                else
                    return App.currentApplication.Resources["OEMSWTInaktiveZeileTextFarbe"];
            }
            else
                return Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
