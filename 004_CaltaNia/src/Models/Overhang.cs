using CaltaNia.Mapping;

namespace CaltaNia.Models;

public class Overhang
{
    /// <summary>
    /// Maps the same headers as GableExtensionData, so the same section 20 rows fit either type.
    /// </summary>
    [SequentialHeader("Surf Id", IsContextKey = true)]
    public int SurfaceId { get; set; } // Marks start of gable extension data

    [SequentialHeader("Surface_Ext Left")]
    public double Left { get; set; }

    [SequentialHeader("Surface_Ext Right", IsComplete = true)]
    public double Right { get; set; } // Marks end of gable extension section
}
