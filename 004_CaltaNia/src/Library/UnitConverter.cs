/*
 * Converts distance strings and weights from the unit system of the source data to the chosen
 * output system. The system is picked once by the two constructor flags. Distances come back as
 * formatted strings, or an empty string for null or empty input. Weights pass through unchanged
 * when both flags match.
 */
namespace CaltaNia.Library
{
    public class UnitConverter(bool sourceMetric, bool outputMetric)
    {
        private readonly bool SourceMetric = sourceMetric;
        private readonly bool OutputMetric = outputMetric;

        public string ConvertDistance(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            if (SourceMetric) // IQSuite file has Metric units set
            {
                if (OutputMetric) // IQSuite output preference is Metric
                {
                    // Metric to metric only rounds the parsed millimetres to a whole number, e.g.
                    // "1524.6" becomes 1525.
                    return string.Format("{0:0}", Convert.ToDouble(value));
                }
                else // IQSuite output preference is Imperial
                {
                    return string.Format("{0:0}", UnitConversion.MetricDistanceToImperial(value));
                }
            }
            else // IQSuite file has Imperial units set
            {
                if (OutputMetric) // IQSuite output preference is Metric
                {
                    // Imperial input may be decimal inches or foot-inch text; the millimetre
                    // result is rounded to a whole number.
                    return string.Format("{0:0}", UnitConversion.ImperialDistanceToMetric(value));
                }

                // Imperial to imperial returns the original text untouched, so foot-inch strings
                // are kept exactly as written.
                return value;
            }
        }

        /// <summary>
        /// Follows the same routing as ConvertDistance but keeps more decimals.
        /// </summary>
        public string ConvertSmallDistance(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            if (SourceMetric)
            {
                if (OutputMetric)
                {
                    return string.Format("{0:0.00}", Convert.ToDouble(value));
                }
                else
                {
                    return string.Format("{0:0.000}", UnitConversion.MetricDistanceToImperial(value));
                }
            }
            else
            {
                if (OutputMetric)
                {
                    return string.Format("{0:0.00}", UnitConversion.ImperialDistanceToMetric(value));
                }
                else
                {
                    // Imperial input with imperial output is normalised to decimal inches, so 1'6"
                    // becomes 18.00.
                    return string.Format("{0:0.00}", UnitConversion.ImperialDistanceToDecimalInch(value));
                }
            }
        }

        public double? ConvertWeight(double? value)
        {
            // Same system on both sides means no conversion at all, including for null.
            if (SourceMetric == OutputMetric)
            {
                return value;
            }

            if (SourceMetric)
            {
                return UnitConversion.MetricWeightToImperial(value);
            }
            else
            {
                return UnitConversion.ImperialWeightToMetric(value);
            }
        }
    }
}
