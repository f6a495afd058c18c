/*
 * Describes one canopy row of a wall, with each property tied to a column label by a
 * SequentialHeader. WallId is marked as the context key, and PurlExtendEnd, the last property, is
 * marked IsComplete.
 */
using CaltaNia.Mapping;

namespace CaltaNia.Models
{
    /// <summary>
    /// Wall Canopy data.
    /// </summary>
    public class WallCanopyData
    {
        [SequentialHeader("Wall Id", IsContextKey = true)]
        public int WallId { get; set; }

        [SequentialHeader("No. Ext")]
        public int NumberOfCanopies { get; set; }

        /// <summary>
        /// BayStart and BayEnd are whole-number bay ids, while the size, slope and PurlExtend
        /// fields are doubles.
        /// </summary>
        [SequentialHeader("Bay_Id St")]
        public int BayStart { get; set; }

        [SequentialHeader("Bay_Id End")]
        public int BayEnd { get; set; }

        [SequentialHeader("Width")]
        public double Width { get; set; }

        [SequentialHeader("Height")]
        public double Height { get; set; }

        [SequentialHeader("Slope")]
        public double Slope { get; set; }

        [SequentialHeader("Purl_Extend Start")]
        public double PurlExtendStart { get; set; }

        [SequentialHeader("Purl_Extend End", IsComplete = true)]
        public double PurlExtendEnd { get; set; }
    }
}
