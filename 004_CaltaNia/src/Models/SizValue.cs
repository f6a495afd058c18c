/*
 * Holds one text value with its Start and End positions. The three-argument constructor leaves
 * Header as an empty string and Section at 0 for the caller to set.
 */
namespace CaltaNia.Models
{
    /// <summary>
    /// SizValue model class
    /// </summary>
    public class SizValue
    {
        public string Value { get; set; } = string.Empty;
        public string Header { get; set; } = string.Empty;
        public int Start { get; set; }
        public int End { get; set; }
        public int Section { get; set; }

        public SizValue() { }

        public SizValue(string value, int start, int end)
        {
            Value = value;
            Start = start;
            End = end;
        }
    }
}
