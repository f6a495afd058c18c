/*
 * Holds the parsed pieces, starting from an empty list.
 */
using System.Collections.Generic;

namespace CaltaNia.ShipIni.Model
{
    public class Shipper
    {
        public IList<Piece> Pieces { get; set; } = new List<Piece>();
    }
}
