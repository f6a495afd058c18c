using System.Globalization;
using System.Windows.Data;
using AutoMapper;
using CaltaNia.Library;

namespace BraleRa.Wpf.Converters
{
    /// <summary>
    /// Millimetres to feet-inch text in the form CaltaNia's UnitConversion reads back, rounded to
    /// sixteenths: 3200.4 gives 10'6" and 3213.1 gives 10'6-8". ConvertBack reads that form, or a
    /// plain number as decimal inches, and gives millimetres; text it cannot read gives null.
    /// </summary>
    public class MmToFtInConverter : IValueConverter<double?, string?>, IValueConverter
    {
        public string? Convert(double? sourceMember, ResolutionContext context)
        {
            if (sourceMember is null)
            {
                return null;
            }

            long sixteenths = (long)Math.Round(sourceMember.Value * UnitConversion.MmToInch * 16);
            long feet = sixteenths / (12 * 16);
            long inches = sixteenths % (12 * 16) / 16;
            long fraction = sixteenths % 16;
            return fraction == 0 ? $"{feet}'{inches}\"" : $"{feet}'{inches}-{fraction}\"";
        }

        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value as double?, null!);

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string text || string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            try
            {
                return UnitConversion.ImperialDistanceToMetric(text.Trim());
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
