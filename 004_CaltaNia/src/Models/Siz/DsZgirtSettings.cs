/*
 * Holds only a minimum depth in inches, with no area value, starting at zero.
 */
namespace CaltaNia.Models.Siz
{
    public class DsZgirtSettings
    {
        public double MinimumDepthInches { get; set; }
    }
}
