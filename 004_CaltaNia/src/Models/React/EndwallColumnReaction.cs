namespace CaltaNia.Models.React
{
    /// <summary>
    /// Represents a reaction for a single endwall column.
    /// </summary>
    public class EndwallColumnReaction
    {
        /// <summary>
        /// The frame line/name (e.g., "101")
        /// </summary>
        public string FrameLine { get; set; } = string.Empty;

        /// <summary>
        /// The column line number (e.g., "65")
        /// </summary>
        public string ColumnLine { get; set; } = string.Empty;

        /// <summary>
        /// Dead load vertical reaction
        /// </summary>
        public double DeadVertical { get; set; }

        /// <summary>
        /// Wind pressure horizontal reaction
        /// </summary>
        public double WindPressureHorizontal { get; set; }

        /// <summary>
        /// Wind suction horizontal reaction
        /// </summary>
        public double WindSuctionHorizontal { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public EndwallColumnReaction()
        {
        }

        /// <summary>
        /// Constructor with all values
        /// </summary>
        public EndwallColumnReaction(string frameLine, string columnLine, double deadVertical,
                                    double windPressureHorizontal, double windSuctionHorizontal)
        {
            // Stores the values as given, including null strings, despite the empty-string
            // defaults.
            FrameLine = frameLine;
            ColumnLine = columnLine;
            DeadVertical = deadVertical;
            WindPressureHorizontal = windPressureHorizontal;
            WindSuctionHorizontal = windSuctionHorizontal;
        }

        /// <summary>
        /// Values print to one decimal, so this text is for display and cannot be used for
        /// round-trip comparison.
        /// </summary>
        public override string ToString()
        {
            return $"Frame {FrameLine} Col {ColumnLine}: Dead V={DeadVertical:F1}, Wind Press H={WindPressureHorizontal:F1}, Wind Suct H={WindSuctionHorizontal:F1}";
        }
    }
}
