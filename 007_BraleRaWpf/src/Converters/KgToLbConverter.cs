using System.Globalization;
using System.Windows.Data;
using AutoMapper;
using CaltaNia.Library;

namespace BraleRa.Wpf.Converters
{
    /// <summary>
    /// Kilograms to pound text with at most two decimals, by CaltaNia's UnitConversion factor
    /// (2.2): 10 gives "22". ConvertBack reads a pound number and gives kilograms; text that is not
    /// a number gives null.
    /// </summary>
    public class KgToLbConverter : IValueConverter<double?, string?>, IValueConverter
    {
        public string? Convert(double? sourceMember, ResolutionContext context)
            => UnitConversion.MetricWeightToImperial(sourceMember)?.ToString("0.##");

        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value as double?, null!);

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text && double.TryParse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out double pounds)
                ? UnitConversion.ImperialWeightToMetric(pounds)
                : null;
        }
    }
}
