/*
 * A binding converter that negates a bool in both directions, so a XAML property can follow the
 * opposite of a boolean source. The value must be a boxed bool: null or any other type makes the
 * cast throw.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    public class XamlBoolInverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bValue = (bool)value;
            return !bValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bValue = (bool)value;
            return !bValue;
        }

        #endregion Public Methods
    }
}
