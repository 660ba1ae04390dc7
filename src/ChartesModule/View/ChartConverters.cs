using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ChartesModule.View
{
    /// <summary>
    /// Places a chart value on the plot: values are (value, axis start, axis stop, length) or (value, axis max, length)
    /// with the axis starting at 0; the parameter "Y" counts from the bottom. Dates are placed by their ticks.
    /// </summary>
    public class ChartScaleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or unset input, which WPF passes while a binding is unresolved, places the
            // point at 0.
            if (values.Any(v => v == null || v == DependencyProperty.UnsetValue))
                return 0.0;
            double value = toDouble(values[0]);
            // Four values carry an axis start and three do not. Stop and length are always the
            // last two.
            double start = values.Length > 3 ? toDouble(values[1]) : 0;
            double stop = toDouble(values[values.Length - 2]);
            double length = toDouble(values[values.Length - 1]);
            // An empty or reversed axis puts everything at 0. Value 50 on axis 0..200 with length
            // 400 gives 100, or 300 for "Y".
            double share = stop > start ? (value - start) / (stop - start) : 0;
            return "Y".Equals(parameter) ? (1 - share) * length : share * length;
        }

        private static double toDouble(object value)
        {
            // Dates become ticks so they share one numeric scale with the date bounds. Other
            // values are read with the invariant culture.
            return value is DateTime ? ((DateTime)value).Ticks : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The LowLimit/TopLimit band (shares of MaxValue) as the margin of a rectangle filling the plot: values are (LowLimit, TopLimit, height).
    /// </summary>
    public class LimitBandConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An input that is not yet a double gives a zero margin, so the band fills the plot.
            if (!(values[0] is double && values[1] is double && values[2] is double))
                return new Thickness();
            double low = (double)values[0], top = (double)values[1], height = (double)values[2];
            // UpdateLimitBands yields infinite or NaN limits when MaxValue is 0. Those also fall
            // back to no margin.
            if (double.IsNaN(low) || double.IsInfinity(low) || double.IsNaN(top) || double.IsInfinity(top))
                return new Thickness();
            // Shares 0.175 and 0.45 over height 200 give a top margin of 110 and a bottom margin
            // of 35.
            return new Thickness(0, Math.Max(0, (1 - top) * height), 0, Math.Max(0, low * height));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The share in percent of one pie value among all of its series: values are (value, PieSeriesData).
    /// </summary>
    public class PieShareConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var series = values[1] as IEnumerable<KeyValuePair<string, int>>;
            if (!(values[0] is int) || series == null)
                return 0.0;
            // A zero sum, as for an empty series, gives 0 instead of dividing by zero. Value 1 out
            // of a sum of 4 gives 25.
            int sum = series.Sum(s => s.Value);
            return sum == 0 ? 0.0 : (int)values[0] * 100.0 / sum;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
