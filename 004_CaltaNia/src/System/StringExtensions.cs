/*
 * String helpers for turning identifiers into spaced words, cutting text to a length and padding
 * text to a column width.
 */
using System;
using System.Text.RegularExpressions;

namespace System {
    public static class StringExtensions {
        const string toTitleCase = @"(\B[A-Z\d])";
        const string fixDigits = @"(\d)\s+(\d)";

		/// <summary>
		/// A space goes before each inner capital or digit, underscores become spaces, and spaces
		/// between digits are then removed again, so "ItemNo12" becomes "Item No 12".
		/// </summary>
		public static string ToSeparatedWords(this string value) {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
			return Regex.Replace(
				Regex.Replace(
					value, toTitleCase, " $1").Replace("_", " ").Replace("  ", " "),
					fixDigits, @"$1$2");
		}

        public static string Truncate(this string phrase, int length) {
            if (phrase == null) return phrase;
            if (phrase.Length > length)
                phrase = phrase.Substring(0, length);
            return phrase.Trim();
        }


        public static string Pad(this string s, int space, Align align = Align.Left, bool additionalPad = true) {
            if (s.Length >= space || align == Align.Length)
                return s;

            if (s.Length - 1 == space)
                additionalPad = false;

            // The extra space sits outside the padded text, so the total length is still space.
            // For example, "ab" in 5 left-aligned is " ab  ".
            if (additionalPad) {
                return align == Align.Left ? " " + s.PadRight(space - 1) : s.PadLeft(space - 1) + " ";
            } else {
                return align == Align.Left ? s.PadRight(space) : s.PadLeft(space);
            }
        }
	}
}
