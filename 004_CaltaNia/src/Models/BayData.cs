/*
 * Holds one wall's bay width and bay count, each filled from its header column, and multiplies
 * them for total width.
 */
using CaltaNia.Mapping;

namespace CaltaNia.Models;

public record BayData
{
    [SequentialHeader("Wall Id", IsContextKey = true)]
    public int WallId { get; init; }
    [SequentialHeader("Bay Width")]
    public double Width { get; init; }
    [SequentialHeader("No. Bays", IsComplete = true)]
    public int Quantity { get; init; }
    /// <summary>
    /// Recomputed on each read, so width 1.5 with 3 bays gives 4.5.
    /// </summary>
    public double TotalWidth => Width * Quantity;
}
