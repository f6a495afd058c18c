/*
 * Holds a name and up to three address lines, all optional strings.
 */
namespace BraleRa.Wpf.Model
{
    public class Address
    {
        public string? Name { get; set; }

        public string? AddressLine1 { get; set; }

        public string? AddressLine2 { get; set; }

        public string? AddressLine3 { get; set; }
    }
}
