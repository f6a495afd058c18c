/*
 * Converts imperial distances into millimetres or decimal inches, and weights between pounds and
 * kilograms, using the shared static factors. The distance inputs can be decimal inches or a
 * foot-inch string. The string entry points first try a plain number and fall back to the
 * foot-inch parser only when that parse fails.
 */
using System.Text.RegularExpressions;

namespace CaltaNia.Library
{
    public static class UnitConversion
    {
        public static double InchToMm = 25.4;
        public static double MmToInch = 1 / InchToMm;
        public static double KgToLb = 2.2;
        public static double LbToKg = 1 / KgToLb;
        public static double InchToFeet = 1.0 / 12;

        public static double ImperialDistanceToMetric(string value)
        {
            var result = 0.0;

            // A plain number is read as decimal inches, so "12" gives 12 × 25.4 = 304.8 mm.
            if (double.TryParse(value, out result))
            {
                return DecimalInchToMetric(result);
            }

            return FootInchToMetric(value);
        }

        public static double ImperialDistanceToDecimalInch(string value)
        {
            var result = 0.0;

            if (double.TryParse(value, out result))
            {
                return result;
            }

            return FootInchToDecimalInch(value);
        }

        public static double FootInchToDecimalInch(string value)
        {
            var result = 0.0;
            // Feet, inches and a fraction are each optional, so forms such as 5', 3" or 5'3-4" all
            // match; a blank string also matches and yields 0.
            var regex = new Regex(@"^((?<feet>\d+)')?((?<inches>\d+)-?(?<fractionalInches>\d+)?"")?$");
            var match = regex.Match(value.Trim());

            if (match.Success)
            {
                var feet = match.Groups["feet"].Success ? Convert.ToDouble(match.Groups["feet"].Captures[0].Value) : 0;
                var inches = match.Groups["inches"].Success ? Convert.ToDouble(match.Groups["inches"].Captures[0].Value) : 0;
                var fractionalInches = match.Groups["fractionalInches"].Success ? Convert.ToDouble(match.Groups["fractionalInches"].Captures[0].Value) : 0;

                // The fraction is counted in sixteenths: 5'3-4" gives 5 × 12 + 3 + 4/16 = 63.25
                // inches.
                result = (feet * 12) + inches + (fractionalInches / 16);
            }
            else
            {
                // Any text that neither parses as a number nor fits the foot-inch pattern ends
                // here.
                throw new ArgumentException("Argument does not appear to be in foot-inch format.", "value");
            }

            return result;
        }

        public static double FootInchToMetric(string value)
        {
            return FootInchToDecimalInch(value) * InchToMm;
        }

        public static double DecimalInchToMetric(double value)
        {
            return value * InchToMm;
        }

        /// <summary>
        /// A null weight stays null through the lifted multiplication, and the same holds for the
        /// reverse conversion below.
        /// </summary>
        public static double? ImperialWeightToMetric(double? value)
        {
            return value * LbToKg;
        }

        public static double? MetricWeightToImperial(double? value)
        {
            return value * KgToLb;
        }

        public static string MetricDistanceToImperial(string value)
        {
            // The millimetre text is parsed with the current culture, and the inch value is
            // rendered with three decimals.
            return (Convert.ToDouble(value) * MmToInch).ToString("0.000\"");
        }
    }
}
