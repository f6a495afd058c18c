namespace CaltaNia.Models.React
{
    /// <summary>
    /// Represents a foundation load reaction entry for a specific frame and column
    /// </summary>
    public class FoundationLoadEntry
    {
        /// <summary>
        /// Frame line identifier (e.g., "F1", "101", "102*") - may include footnote marker
        /// </summary>
        public string FrameLine { get; set; } = string.Empty;

        /// <summary>
        /// Column line identifier (e.g., "C1", "65", "66")
        /// </summary>
        public string ColumnLine { get; set; } = string.Empty;

        /// <summary>
        /// Indicates whether this load has a footnote marker (*)
        /// </summary>
        public bool HasFootnote { get; set; }

        /// <summary>
        /// Line number where this entry was found
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// Raw line content for debugging/troubleshooting
        /// </summary>
        public string RawLine { get; set; } = string.Empty;

        /// <summary>
        /// Anchor bolt count (optional, may be null if not specified)
        /// </summary>
        public int? AnchorBoltNumber { get; set; }

        /// <summary>
        /// Anchor bolt diameter (optional, may be null if not specified)
        /// </summary>
        public double? AnchorBoltDiameter { get; set; }

        /// <summary>
        /// Base plate width (optional, may be null if not specified)
        /// </summary>
        public double? BasePlateWidth { get; set; }

        /// <summary>
        /// Base plate length (optional, may be null if not specified)
        /// </summary>
        public double? BasePlateLength { get; set; }

        /// <summary>
        /// Base plate thickness (optional, may be null if not specified)
        /// </summary>
        public double? BasePlateThickness { get; set; }

        /// <summary>
        /// Collection of foundation loads with H and V reactions
        /// </summary>
        public List<FoundationLoad> FoundationLoads { get; set; }

        /// <summary>
        /// Ensures FoundationLoads is never null, even before loads are added.
        /// </summary>
        public FoundationLoadEntry()
        {
            FoundationLoads = new List<FoundationLoad>();
        }

        public FoundationLoadEntry(string frameLine, string columnLine, int lineNumber, string rawLine)
        {
            // Null frame and column values become empty strings, and surrounding spaces are
            // trimmed.
            FrameLine = frameLine?.Trim() ?? string.Empty;
            ColumnLine = columnLine?.Trim() ?? string.Empty;
            // Footnote detection reads the untrimmed input, and the asterisk is kept in FrameLine.
            HasFootnote = frameLine?.Contains('*') ?? false;
            LineNumber = lineNumber;
            RawLine = rawLine ?? string.Empty;
            FoundationLoads = new List<FoundationLoad>();
        }

        /// <summary>
        /// Removes footnote marker and whitespace from frame line for matching purposes
        /// </summary>
        public string GetCleanFrameLine()
        {
            // For example, "102*" becomes "102", which lets a footnoted line match its plain
            // counterpart.
            return FrameLine.Replace("*", "").Trim();
        }

        /// <summary>
        /// Adds a foundation load to this entry
        /// </summary>
        public void AddFoundationLoad(FoundationLoad load)
        {
            // Null loads are ignored without error.
            if (load != null)
                FoundationLoads.Add(load);
        }

        /// <summary>
        /// Gets foundation loads by type (A, B, C, D, E, or F)
        /// </summary>
        public IEnumerable<FoundationLoad> GetLoadsByType(LoadType type)
        {
            // The query is lazy, so it reflects later additions to FoundationLoads.
            return FoundationLoads.Where(load => load.Type == type);
        }

        /// <summary>
        /// Gets a formatted string description of the anchor bolt specifications
        /// </summary>
        public string GetAnchorBoltDescription()
        {
            // Both count and diameter must be present; if either is missing the result is "N/A".
            if (AnchorBoltNumber.HasValue && AnchorBoltDiameter.HasValue)
                return $"{AnchorBoltNumber} @ {AnchorBoltDiameter:F3}\" dia";
            return "N/A";
        }

        /// <summary>
        /// Gets a formatted string description of the base plate dimensions
        /// </summary>
        public string GetBasePlateDescription()
        {
            // All three dimensions are required to build the description.
            if (BasePlateWidth.HasValue && BasePlateLength.HasValue && BasePlateThickness.HasValue)
                return $"{BasePlateWidth:F2}\" x {BasePlateLength:F2}\" x {BasePlateThickness:F3}\" thick";
            return "N/A";
        }

        public override string ToString()
        {
            return $"{FrameLine}-{ColumnLine}";
        }

        /// <summary>
        /// Two entries are equal when frame and column match without regard to case. Footnote
        /// markers still count, so "102*" differs from "102", and loads and line number are
        /// ignored.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not FoundationLoadEntry other)
                return false;

            return FrameLine.Equals(other.FrameLine, StringComparison.OrdinalIgnoreCase) &&
                   ColumnLine.Equals(other.ColumnLine, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Upper-casing keeps the hash consistent with the case-insensitive Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(FrameLine.ToUpperInvariant(), ColumnLine.ToUpperInvariant());
        }
    }
}
