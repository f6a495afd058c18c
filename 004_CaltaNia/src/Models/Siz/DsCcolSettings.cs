/*
 * Holds a single minimum depth value, which is zero until a caller assigns one.
 */
namespace CaltaNia.Models.Siz
{
    public class DsCcolSettings
    {
        public double MinDepth { get; set; }
    }
}
