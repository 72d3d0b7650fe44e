// Written for this repo (the class was missing): the converter the settings pages look up as
// "stringToLayoutOptionConverter"; it turns a row's MyLayoutOptions into the value's LayoutOptions.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Save_n_carry.Models.Converter
{
    public class StringToLayoutOptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case MyLayoutOptions.en_StartAndExpand:
                    return LayoutOptions.StartAndExpand;
                default:
                    return LayoutOptions.Fill;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
