/*
 * Describes one wall opening row, with each property tied to a column label by a SequentialHeader.
 * WallId is flagged as the context key, and PanelOption, the last property, is flagged IsComplete.
 */
using CaltaNia.Mapping;

namespace CaltaNia.Models
{
    /// <summary>
    /// Wall Opening data.
    /// </summary>
    public class WallOpeningData
    {
        [SequentialHeader("Wall Id", IsContextKey = true)]
        public int WallId { get; set; }

        [SequentialHeader("No. Open")]
        public int NumberOfOpenings { get; set; }

        [SequentialHeader("Bay Id")]
        public int BayId { get; set; }

        [SequentialHeader("Width")]
        public double Width { get; set; }

        [SequentialHeader("Height")]
        public double Height { get; set; }

        [SequentialHeader("Offset")]
        public double Offset { get; set; }

        [SequentialHeader("Type")]
        public int Type { get; set; }

        [SequentialHeader("Sill Height")]
        public double SillHeight { get; set; }

        [SequentialHeader("Base Elev")]
        public double BaseElevation { get; set; }

        /// <summary>
        /// PanelOption is the only text field and starts as an empty string rather than null.
        /// </summary>
        [SequentialHeader("Panel Opt", IsComplete = true)]
        public string PanelOption { get; set; } = string.Empty;
    }
}
