/*
 * Pairs a replacement value with a tag naming where it came from. Factories create entries tagged
 * "DORVERIO", "MBS" or "SOLRIFEN". UpdateFromMbs later merges an MBS value into an existing entry, either
 * confirming it with a combined tag or overwriting it.
 */
namespace BraleRa.Wpf.Model
{
    public class ReplacementStringEntry
    {
       /// <summary>
        /// The actual value string to replace/insert wherever its indicated.
        /// </summary>
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// The source of data for this value (DORVERIO, MBS, SOLRIFEN, etc).
        /// Indicates where the value ultimately originates.
        /// </summary>
        public string Source { get; set; } = string.Empty;



        /// <summary>
        /// Paramterless default constructor for json support, and useage by consumers of this class for flexiblity.
        /// </summary>
        public ReplacementStringEntry()
        {
        }

        /// <summary>
        /// Primary constructor taking the value and source.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="source">The source of the value (DORVERIO, MBS, SOLRIFEN, etc).</param>
        public ReplacementStringEntry(string value, string source)
        {
            Value = value;
            Source = source;
        }

        /// <summary>
        /// Creates a ReplacementStringEntry that indicates the value came from DORVERIO.
        /// </summary>
        /// <param name="value">The value from DORVERIO.</param>
        /// <returns>A ReplacementStringEntry with source as DORVERIO, or an empty source if value is null/empty.</returns>
        public static ReplacementStringEntry FromDorverio(string value)
        {
            // An empty or null value gets an empty source, so a missing value is never attributed.
            // A null value is stored as null, not converted to an empty string.
            return new ReplacementStringEntry(value, string.IsNullOrEmpty(value) ? string.Empty : "DORVERIO");
        }

        /// <summary>
        /// Creates a ReplacementStringEntry that indicates the value came from MBS.
        /// </summary>
        /// <param name="value">The value from MBS.</param>
        /// <returns>A ReplacementStringEntry with source as MBS.</returns>
        public static ReplacementStringEntry FromMbs(string value)
        {
            // Unlike FromDorverio, this tags the entry even when the value is null or empty; FromSolrifen
            // below does the same.
            return new ReplacementStringEntry(value, "MBS");
        }

        /// <summary>
        /// Creates a ReplacementStringEntry that indicates the value came from SOLRIFEN.
        /// </summary>
        /// <param name="value">The value from SOLRIFEN.</param>
        /// <returns>A ReplacementStringEntry with source as SOLRIFEN.</returns>
        public static ReplacementStringEntry FromSolrifen(string value)
        {
            return new ReplacementStringEntry(value, "SOLRIFEN");
        }

        /// <summary>
        /// Updates the value and indicates MBS as the source if MBS provided data.
        /// </summary>
        /// <param name="mbsValue">The value from MBS.</param>
        public void UpdateFromMbs(string mbsValue)
        {
            // Null or empty input is ignored, keeping the current value and source.
            if (!string.IsNullOrEmpty(mbsValue))
            {
                // A match that ignores case keeps the existing Value and its casing and marks the
                // source "DORVERIO/MBS", whatever the previous source was; e.g. Value "Abc" with input
                // "ABC" stays "Abc". A differing value replaces Value, and the source becomes
                // "MBS".
                if (string.Equals(Value, mbsValue, StringComparison.OrdinalIgnoreCase))
                {
                    Source = "DORVERIO/MBS";
                }
                else
                {
                    Value = mbsValue;
                    Source = "MBS";
                }
            }
        }
    }
}
