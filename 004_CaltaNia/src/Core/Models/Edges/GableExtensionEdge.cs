/*
 * Record for a gable overhang edge that adds the owning surface id, the left and right overhang
 * amounts, and the soffit part and color to the shared edge fields.
 */
using CaltaNia.Models.Edges;

namespace CaltaNia.Core.Models.Edges;

public record GableExtensionEdge : IEdge
{
    public string EdgeID { get; init; }
    public string Name { get; init; }
    public double Length { get; init; }
    public string LengthCalculation { get; init; }
    public Dictionary<string, object> Metadata { get; init; }
    public DateTime Generated { get; init; }

    public int SurfaceId { get; init; }
    public string ExtensionType { get; init; }
    public double LeftExtension { get; init; } // Left overhang
    public double RightExtension { get; init; } // Right overhang
    public string SoffitPart { get; init; } // Part ID for soffit material
    public string SoffitColor { get; init; } // Soffit color

    /// <summary>
    /// Gives every string and the metadata dictionary a non-null start value. Generated takes the
    /// local time of construction. SurfaceId, Length and both extensions stay 0 unless an object
    /// initializer sets them.
    /// </summary>
    public GableExtensionEdge() {
        EdgeID = string.Empty;
        Name = string.Empty;
        LengthCalculation = string.Empty;
        Metadata = new Dictionary<string, object>();
        Generated = DateTime.Now;
        ExtensionType = "type20";
        SoffitPart = string.Empty;
        SoffitColor = string.Empty;
    }
}
