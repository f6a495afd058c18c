/*
 * Holds one minimum cable diameter, a double that stays zero until it is set.
 */
namespace CaltaNia.Models.Siz
{
    public class DsCableSettings
    {
        public double MinCableDiameter { get; set; }
    }
}
