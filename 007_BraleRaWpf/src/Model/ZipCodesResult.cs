/*
 * The portal's distances from one destination zip, keyed by the origin zip code.
 */
using System.Collections.Generic;

namespace BraleRa.Wpf.Model
{
    public class ZipCodesResult: Dictionary<string, ZipCodeDistance>
    {
    }

    public class ZipCodeDistance
    {
        public double? Distance { get; set; }
    }
}
