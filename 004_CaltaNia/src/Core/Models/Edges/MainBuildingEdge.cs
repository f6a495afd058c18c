/*
 * Record for an edge of the main structure that adds zone, family, edge type, the surface names it
 * touches, a soffit flag, pitch text and an optional wall id to the shared edge fields.
 */
using CaltaNia.Models.Edges;

namespace CaltaNia.Core.Models.Edges;

public record MainBuildingEdge : IEdge
{
    public string EdgeID { get; init; }
    public string Name { get; init; }
    public double Length { get; init; }
    public string LengthCalculation { get; init; }
    public Dictionary<string, object> Metadata { get; init; }
    public DateTime Generated { get; init; }
    
    public string Zone { get; init; }
    public string Family { get; init; }
    public string EdgeType { get; init; }
    public List<string> Surfaces { get; init; }
    public bool HasSoffit { get; init; }
    public string Pitch { get; init; }
    /// <summary>
    /// Stays null unless assigned, unlike the other ids, which default to 0.
    /// </summary>
    public int? WallId { get; init; }
    /// <summary>
    /// The initializer makes this true before the constructor body runs, and an object initializer
    /// can still set it to false.
    /// </summary>
    public bool IsMainStructure { get; init; } = true;
    
    /// <summary>
    /// Generated reads the clock here, so two edges built with the same values differ under record
    /// equality unless Generated is set. Metadata and Surfaces also compare by reference.
    /// </summary>
    public MainBuildingEdge() {
        EdgeID = string.Empty;
        Name = string.Empty;
        LengthCalculation = string.Empty;
        Metadata = new Dictionary<string, object>();
        Generated = DateTime.Now;
        Zone = string.Empty;
        Family = string.Empty;
        EdgeType = string.Empty;
        Surfaces = new List<string>();
        Pitch = "1:12";
    }
}
