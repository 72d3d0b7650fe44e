// Written for this repo (the class was missing): turns a colour key of the switching-time rows
// ("OEM_HM_SWT_ActiveColor" ...) into its colour, through OEMModel.GetColorFromString.
using System;
using System.Globalization;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.Converter
{
    public class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return OEMModel.GetColorFromString(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
