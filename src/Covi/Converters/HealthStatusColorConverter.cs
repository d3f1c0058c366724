/*
 * One-way converter that maps a health-severity value to one of four colours set in XAML.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Covi.Converters
{
    public class HealthStatusColorConverter : IValueConverter
    {
        public Color CriticalSeverityColor { get; set; }

        public Color HighSeverityColor { get; set; }

        public Color LowSeverityColor { get; set; }

        public Color NotRecognizedSeverityColor { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching uses the value's text in lower case, so the string "HIGH" and an enum
            // member named High both pick HighSeverityColor; null and any other text fall to
            // NotRecognizedSeverityColor.
            switch (value?.ToString().ToLowerInvariant())
            {
                case "critical":
                    return CriticalSeverityColor;
                case "high":
                    return HighSeverityColor;
                case "low":
                    return LowSeverityColor;
                default:
                    return NotRecognizedSeverityColor;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
