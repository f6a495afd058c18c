/*
 * Pairs a minimum depth in inches with a minimum area in square inches, both zero.
 */
namespace CaltaNia.Models.Siz
{
    public class DsWgirtSettings
    {
        public double MinimumDepthInches { get; set; }

        public double MinimumAreaInchesSquared { get; set; }
    }
}
