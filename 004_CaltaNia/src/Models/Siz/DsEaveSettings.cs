/*
 * Holds three include flags, for 8-, 10- and 12-inch sizes, each starting true.
 */
namespace CaltaNia.Models.Siz
{
    public class DsEaveSettings
    {
        public bool Include8Inch { get; set; } = true;
        public bool Include10Inch { get; set; } = true;
        public bool Include12Inch { get; set; } = true;
    }
}
