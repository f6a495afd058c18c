using System.Text.RegularExpressions;

namespace System.IO
{
    /// <summary>
    /// Helpful extentions to stream reader.
    /// </summary>
    public static class StreamReaderExtensions
    {
        /// <summary>
        /// Advances the reader so that lines are skipped.
        /// </summary>
        /// <remarks>
        /// Method is useful to skip header lines in a file layout.
        /// </remarks>
        /// <param name="linesToSkip">Number of lines to skip.  [1]</param>
        public static void Skip(this StreamReader r, int linesToSkip = 1)
        {
            // A count of zero or less reads nothing; reading past the end of the stream just
            // returns null each time, so over-skipping is harmless.
            for (int i = 0; i < linesToSkip; i++)
            {
                r.ReadLine();
            }
        }

        /// <summary>
        /// Advances the reader looking for the regex pattern.
        /// </summary>
        /// <remarks>
        /// Searches each line until the regular expression matches.  Method
        /// will return the "Value" capture group of the matched line.
        /// </remarks>
        /// <param name="regex">Regex pattern to search the file.</param>
        /// <returns>Matching string or null.</returns>
        public static string Find(this StreamReader reader, Regex regex)
        {
            // Every line read here is consumed, including the matching one, so the caller resumes
            // on the line after the match; null means the stream ran out.
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                var match = regex.Match(line);
                if (match.Success)
                {
                    // If the regex has no group named "Value" this returns an empty string rather
                    // than null, which callers would treat as a match.
                    return match.Groups["Value"].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Determines if string contains a repeating set of characters.
        /// </summary>
        /// <remarks>
        /// Added for des.out file parsing.  Line terminator "* * * *" is not
        /// acurate terminator for Section *(44)
        /// </remarks>
        /// <param name="s">String to test.</param>
        /// <param name="character">Character to test for.</param>
        /// <returns>True of repeating.</returns>
        public static bool Repeats(this string s, char character)
        {
            // Allows at most one leading space and needs the character at least twice, so "**" and
            // " **" match but "*" and "  **" do not.
            string pattern = @"^ ?("
                + Regex.Escape(character.ToString())
                + @")\1+$";
            Regex rgx = new Regex(pattern);
            return rgx.Match(s).Success;
        }

        /// <summary>
        /// Determines if string contains a repeating set of characters
        /// after any number of leading spaces.
        /// </summary>
        /// <param name="s">String to test.</param>
        /// <param name="character">Character to test for.</param>
        /// <returns>True if repeating.</returns>
        public static bool RepeatsLeadingSpaces(this string s, char character)
        {
            // Same as Repeats but any number of leading spaces is allowed; an empty or all-space
            // string still fails because two characters are required.
            string pattern = @"^ *("
                + Regex.Escape(character.ToString())
                + @")\1+$";
            Regex rgx = new Regex(pattern);
            return rgx.Match(s).Success;
        }
    }
}
