/*
 * One-way converter that maps a bound flag to one of two colours set in XAML.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Covi.Converters
{
    public class BoolToColorConverter : IValueConverter
    {
        public Color ColorIfTrue { get; set; }

        public Color ColorIfFalse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and any value that is not a bool get ColorIfFalse.
            return value is bool b && b ? ColorIfTrue : ColorIfFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
