/*
 * Record for a window opening edge that places a window on a wall and bay, with its width, height,
 * type code, sill height, offset, base elevation and position along the wall.
 */
using CaltaNia.Models.Edges;

namespace CaltaNia.Core.Models.Edges;

public record WindowEdge : IEdge
{
    public string EdgeID { get; init; }
    public string Name { get; init; }
    public double Length { get; init; }
    public string LengthCalculation { get; init; }
    public Dictionary<string, object> Metadata { get; init; }
    public DateTime Generated { get; init; }
    
    public int WallId { get; init; }
    public int BayId { get; init; }
    public double WindowWidth { get; init; }
    public double WindowHeight { get; init; }
    public int WindowType { get; init; }
    public double SillHeight { get; init; }
    public double Offset { get; init; }
    public double BaseElevation { get; init; }
    public double Position { get; init; } // Position along the wall
    
    /// <summary>
    /// Sets only the strings, Metadata and Generated. Every id, size and position stays 0 unless
    /// given in an object initializer, so an unset WindowWidth reads as 0 and not as missing.
    /// </summary>
    public WindowEdge() {
        EdgeID = string.Empty;
        Name = string.Empty;
        LengthCalculation = string.Empty;
        Metadata = new Dictionary<string, object>();
        Generated = DateTime.Now;
    }
}
