/*
 * Maps a bool binding value to one of two entries in App.currentApplication.Resources, keyed
 * OEMSWTAktiveZeileFarbe for true and OEMSWTInaktiveZeileFarbe for false. Null or non-bool values
 * give Color.Default, and ConvertBack always returns null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Save_n_carry.Models.Converter
{
    public class BoolToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.Default;

            if (value is bool)
            {
                if ((bool)value)
                    return App.currentApplication.Resources["OEMSWTAktiveZeileFarbe"];
                else
                    return App.currentApplication.Resources["OEMSWTInaktiveZeileFarbe"];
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
