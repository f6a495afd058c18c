/*
 * Groups Piece records in a settable list that starts empty.
 */
namespace CaltaNia.Models.Ship;

public class Shipper
{
    public IList<Piece> Pieces { get; set; } = new List<Piece>();
}
