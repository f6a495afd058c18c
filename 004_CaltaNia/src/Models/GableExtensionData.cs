/*
 * Describes a gable extension by surface, with left and right extension lengths bound to
 * sequential section headers; the two soffit strings carry no header attribute and start empty.
 */
using CaltaNia.Mapping;

namespace CaltaNia.Models;

public class GableExtensionData
{
    [SequentialHeader("Surf Id", IsContextKey = true)]
    public int SurfaceId { get; set; } // Marks start of gable extension data

    [SequentialHeader("Surface_Ext Left")]
    public double LeftExtension { get; set; }

    [SequentialHeader("Surface_Ext Right", IsComplete = true)]
    public double RightExtension { get; set; }

    public string SoffitPart { get; set; } = string.Empty;

    public string SoffitColor { get; set; } = string.Empty;
}
