namespace CaltaNia.Models;

/// <summary>
/// Bay X positions are running sums of bay widths, numbered from 1.
/// </summary>
public static class BayGeometry
{
    /// <summary>
    /// With entries {6000 x2, 7500 x1}, bay 3 starts at 6000 + 6000 = 12000. Bay 1 always starts at
    /// 0.
    /// </summary>
    public static double BayStartX(IList<BayData> wallBays, int bayNoAdjusted)
    {
        // Numbers below 1 throw. A number beyond the last bay is not rejected and gives the total
        // wall length.
        if (bayNoAdjusted < 1)
            throw new ArgumentOutOfRangeException(nameof(bayNoAdjusted));

        return Flatten(wallBays)
            .Take(bayNoAdjusted - 1)
            .Sum();
    }
    /// <summary>
    /// Returns the ending X-coordinate for the bay.
    /// bayNoAdjusted as: 1..N (where N = total bays)
    /// The ending X = sum of widths for bays 1..bayNoAdjusted
    /// </summary>
    /// <param name="bayNoAdjusted"></param>
    /// <returns></returns>
    public static double BayEndX(IList<BayData> wallBays, int bayNoAdjusted)
    {
        if (bayNoAdjusted < 1)
            throw new ArgumentOutOfRangeException(nameof(bayNoAdjusted));

        // With the same entries, bay 3 ends at 19500. This is always the start of the next bay.
        return Flatten(wallBays).Take(bayNoAdjusted).Sum();
    }
    
    /// <summary>
    /// Returns the width of every single bay, repeating each bay entry's width by its quantity.
    /// </summary>
    /// <param name="wallBays"></param>
    /// <returns></returns>
    private static IEnumerable<double> Flatten(IList<BayData> wallBays)
    {
        // A zero quantity adds no bays, and a negative quantity makes Enumerable.Repeat throw.
        return wallBays.SelectMany(b => Enumerable.Repeat(b.Width, b.Quantity));
    }
}
