/*
 * Checks whether two doubles lie within an inclusive tolerance, 0.00001 unless another tolerance
 * is passed.
 */
namespace CaltaNia.Library
{
    public class Approximately
    {
        public const double Precision = 0.00001;

        public static bool Equal(double value, double target, double tolerance = Precision)
        {
            return value >= target - tolerance && value <= target + tolerance;
        }
    }
}
