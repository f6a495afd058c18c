/*
 * Holds two include flags, for 3- and 4-inch sizes, both true unless changed.
 */
namespace CaltaNia.Models.Siz
{
    public class DsAngleSettings
    {
        public bool Include3Inch { get; set; } = true;
        public bool Include4Inch { get; set; } = true;
    }
}
