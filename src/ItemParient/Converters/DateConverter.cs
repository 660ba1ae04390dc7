/*
 * Formats a DateTime as day.month.year text for display and parses that fixed layout back. A value
 * that cannot be read back returns DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ItemParient.Converters
{
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            return ((DateTime)value).ToString("dd.MM.yyyy");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            try
            {
                // The parts are read by fixed position, so "05.03.1990" gives year 1990, month 3
                // and day 5. Shorter text throws and falls into the catch.
                return new DateTime(int.Parse(value.ToString().Substring(6, 4)), int.Parse(value.ToString().Substring(3, 2)), int.Parse(value.ToString().Substring(0, 2)));
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
