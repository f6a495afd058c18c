using CaltaNia.Mapping;

namespace CaltaNia.Models;

public class EaveExtensionData
{
    /// <summary>
    /// This is the context key that starts a new record.
    /// </summary>
    [SequentialHeader("Wall Id", IsContextKey = true)]
    public int WallId { get; set; }

    [SequentialHeader("No. Ext")]
    public int NumberOfExtensions { get; set; }

    [SequentialHeader("Bay_Id St")]
    public int BayStart { get; set; }

    [SequentialHeader("Bay_Id End")]
    public int BayEnd { get; set; }

    [SequentialHeader("Width")]
    public double Width { get; set; }

    [SequentialHeader("Slope")]
    public double Slope { get; set; }

    [SequentialHeader("Purl_Extend Start")]
    public double PurlExtendStart { get; set; }

    /// <summary>
    /// Marks the final field of a record, so the next values start a new one.
    /// </summary>
    [SequentialHeader("Purl_Extend End", IsComplete = true)]
    public double PurlExtendEnd { get; set; } // Marks end of sequence
}
