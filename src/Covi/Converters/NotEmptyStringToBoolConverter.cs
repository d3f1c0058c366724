/*
 * One-way converter that reports whether a bound value has visible text.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Covi.Converters
{
    public class NotEmptyStringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, "" and "   " give false; values that are not strings are tested through their
            // ToString text.
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
