/*
 * Holds an accessory's quantity and name as plain settable properties.
 */
namespace BraleRa.Wpf.Model
{
    public class Accessory
    {
        public int Quantity { get; set; }

        public string? Name { get; set; }
    }
}
