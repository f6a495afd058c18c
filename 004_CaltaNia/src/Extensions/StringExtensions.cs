using System.Text.RegularExpressions;

namespace CaltaNia.Extensions
{
    public static class StringExtensions
    {
        private const string toTitleCase = @"(\B[A-Z\d])";
        private const string fixDigits = @"(\d)\s+(\d)";

        /// <summary>
        /// Adds a space before each uppercase letter or digit that isn't at a word start, turns
        /// underscores into spaces, then joins digits split apart, e.g. "Wall12A" gives "Wall12 A".
        /// </summary>
        public static string ToSeparatedWords(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var output = Regex.Replace(value, toTitleCase, " $1");
            output = output.Replace("_", " ").Replace("  ", " "); // fix case where two spaces are present
            output = Regex.Replace(output, fixDigits, "$1$2");
            return output;
        }

        /// <summary>
        /// Cuts to at most length characters and then trims, so the result can be shorter than
        /// length; null passes through unchanged.
        /// </summary>
        public static string Truncate(this string phrase, int length)
        {
            if (phrase == null)
                return phrase!;

            if (phrase.Length > length)
                phrase = phrase[..length];

            return phrase.Trim();
        }


        public enum Align
        {
            Left,
            Right,
            Length
        }

        /// <summary>
        /// Adds additional spaces onto a string to the length that is given
        /// </summary>
        /// <param name="s">the string object</param>
        /// <param name="space">Total length of the string</param>
        /// <param name="align"> Padding to left or right</param>
        /// <param name="additionalPad"> Whether to add an extra space while padding or not</param>
        /// <returns></returns>
        public static string Pad(this string s, int space, Align align = Align.Left, bool additionalPad = true)
        {
            // Align.Length returns the string unchanged; a string already long enough is never
            // cut.
            if (s.Length >= space || align == Align.Length) return s;
            // s.Length is below space here, so this test never holds and additionalPad is never
            // cleared.
            if (s.Length - 1 == space)
            {
                additionalPad = false;
            }
            if (additionalPad)
                return align == Align.Left ? " " + s.PadRight(space - 1) : s.PadLeft(space - 1) + " ";
            return align == Align.Left ? s.PadRight(space) : s.PadLeft(space);
        }
    }
}
