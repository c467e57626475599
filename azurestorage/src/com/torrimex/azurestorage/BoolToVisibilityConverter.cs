/*
 * Converts a bool to the visibility strings "Visible" or "Hidden" for WPF bindings, and converts
 * back, where only the exact string "Visible" gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace com.torrimex.azurestorage
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast requires a bool, so null or any other type throws here.
            if ((System.Boolean)value)
            {
                return "Visible";
            }
            else
                return "Hidden";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (System.String)value == "Visible";
        }
    }
}
