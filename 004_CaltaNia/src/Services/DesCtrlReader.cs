/*
 * Loads DESCTRL.IN section by section into a DesCtrlSummary. The path overloads build the file
 * path from the job directory and open it, then the reader overload scans for section-start lines
 * and calls ReadSection for each one. ReadSection tokenizes the section's header and value lines
 * and hands the rows to SyncDataToHead. All sections share one forward-only reader, so each
 * ReadSection must stop at the blank line ending its block for the next Find to begin after it.
 */
using CaltaNia.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace CaltaNia.Services
{
    public class DesCtrlReader
    {
        public const string FileName = "DESCTRL.IN";

        public static void Read(DesCtrlSummary summary)
        {
            var filename = Path.Combine(summary.JobDirectory, FileName);
            Read(filename, summary);
        }

        public static void Read(string filename, DesCtrlSummary summary)
        {
            if (File.Exists(filename))
            {
                using (StreamReader reader = new StreamReader(filename))
                {
                    Read(reader, summary);
                }
            }
            else
            {
                // A missing file is an error here, not an empty result, and nothing is added to
                // the summary.
                throw new ApplicationException($"MBS file {filename} not found.");
            }
        }

        public static void Read(StreamReader r, DesCtrlSummary summary)
        {
            // Matches a line with "*(", optional spaces, digits captured as Value, ")" and a later
            // colon. For example, "*( 12) Loads:" yields "12". Find returns that group, or null at
            // end of stream.
            Regex regex = new Regex(@"\*\(\s*(?<Value>\d+)\).*:",
                                RegexOptions.IgnoreCase);

            var sectionID = r.Find(regex);
            while (sectionID != null)
            {
                // The capture holds only digits, so conversion can fail only when the number
                // overflows int, and then it throws.
                ReadSection(Convert.ToInt32(sectionID), r, summary);
                sectionID = r.Find(regex);
            }
        }

        private static void ReadSection(int section, StreamReader r, DesCtrlSummary summary)
        {
            List<string> headerLines = new List<string>();
            List<string> valuesLines = new List<string>();
            List<List<SizHead>> heading = new List<List<SizHead>>();
            List<List<SizValue>> values = new List<List<SizValue>>();

            // Header lines are the run of lines starting with '*'. The first line without '*' is
            // not dropped; it becomes the first value line.
            string line = r.ReadLine();
            while (line != null && line.StartsWith("*"))
            {
                headerLines.Add(line);
                line = r.ReadLine();
            }
            // Values run up to a blank or whitespace-only line, or end of stream. That terminator
            // is consumed.
            while (!string.IsNullOrWhiteSpace(line))
            {
                valuesLines.Add(line);
                line = r.ReadLine();
            }

            // Splits each header line on spaces into tokens that carry a start column and an
            // exclusive end column. A token beginning with '(' keeps its spaces until ')'. For
            // example, "* ABC (X Y)" gives "*" 0-1, "ABC" 2-5 and "(X Y)" 6-11.
            foreach (var h in headerLines)
            {
                string buf = string.Empty;
                int? start = null;
                int index = 0;
                bool inWord = false;
                bool inQuote = false;
                List<SizHead> row = new List<SizHead>();
                // Only the space character separates tokens, so tabs stay inside a token.
                foreach (char ch in h.ToCharArray())
                {
                    if (ch == ' ')
                    {
                        if (inWord)
                        {
                            if (inQuote)
                            {
                                buf += ch;
                            }
                            else
                            {
                                row.Add(new SizHead(buf, (int)start, index));
                                inWord = false;
                                buf = string.Empty;
                            }
                        }
                    }
                    else if (inQuote && ch == ')')
                    {
                        buf += ch;
                        // index + 1 puts the closing ')' inside the span.
                        row.Add(new SizHead(buf, (int)start, index + 1));
                        inWord = false;
                        inQuote = false;
                        buf = string.Empty;
                    }
                    else
                    {
                        if (!inWord)
                        {
                            start = index;
                            inWord = true;
                            if (ch == '(')
                            {
                                inQuote = true;
                            }
                        }
                        buf += ch;
                    }
                    index++;
                }
                // Flushes a token that reaches the end of the line, including an unclosed '('
                // group.
                if (inWord)
                {
                    inWord = false;
                    row.Add(new SizHead(buf, (int)start, index));
                    buf = string.Empty;
                }
                heading.Add(row);
            }
            // Same tokenizing for value lines, but single quotes do the grouping. For example, "1
            // 'A B' 3" gives "1" 0-1, "'A B'" 2-7 and "3" 8-9. The opening quote cannot close the
            // group because inQuote is still false when it is read.
            foreach (var h in valuesLines)
            {
                string buf = string.Empty;
                int? start = null;
                int index = 0;
                bool inWord = false;
                bool inQuote = false;
                List<SizValue> row = new List<SizValue>();
                foreach (char ch in h.ToCharArray())
                {
                    if (ch == ' ')
                    {
                        if (inWord)
                        {
                            if (inQuote)
                            {
                                buf += ch;
                            }
                            else
                            {
                                row.Add(new SizValue(buf, (int)start, index));
                                inWord = false;
                                buf = string.Empty;
                            }
                        }
                    }
                    else if (inQuote && (ch == '\''))
                    {
                        buf += ch;
                        row.Add(new SizValue(buf, (int)start, index + 1));
                        inWord = false;
                        inQuote = false;
                        buf = string.Empty;
                    }
                    else
                    {
                        if (!inWord)
                        {
                            start = index;
                            inWord = true;
                            if (ch == '\'')
                            {
                                inQuote = true;
                            }
                        }
                        buf += ch;
                    }
                    index++;
                }
                if (inWord)
                {
                    inWord = false;
                    row.Add(new SizValue(buf, (int)start, index));
                    buf = string.Empty;
                }
                values.Add(row);
            }
            // heading and values hold one row per source line, in file order, with the column
            // spans kept.
            summary.SyncDataToHead(section, heading, values);
        }
    }
}
