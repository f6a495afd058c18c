namespace CaltaNia.Models
{
    /// <summary>
    /// Holds SIZ_HEAD value and its position in strings
    /// </summary>
    public class SizHead
    {
        /// <summary>
        /// Defaults to an empty string rather than null, so a new head can be compared without a
        /// null check.
        /// </summary>
        public string Value { get; set; } = string.Empty;
        /// <summary>
        /// Start and End give the column range of the head in a fixed-width line; both default to
        /// zero.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }

        public SizHead() { }

        public SizHead(string value, int start, int end)
        {
            Value = value;
            Start = start;
            End = end;
        }
    }
}
