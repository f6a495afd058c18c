/*
 * Reads a text file of numbered sections in which starred lines carry column titles and the plain
 * lines after them carry values, and files each value under the title text that sits above it.
 * Read finds each section marker. ReadSection splits the section's title lines and value lines
 * into tokens that keep their column spans. DesCtrlSummary.SyncDataToHead matches those spans and
 * appends the results to one shared Values list, which GetValue then searches by section number
 * and header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace CaltaNia {
    public class DesCtrlReader {
        public const string FileName = "DESCTRL.IN";


		/// <summary>
		/// Looks for the file under the summary's job directory, the same path FileExists checks.
		/// </summary>
		public static void Read(DesCtrlSummary summary) {
            var path = Path.Combine(summary.JobDirectory, FileName);
            Read(path, summary);
        }


        /// <summary>
        /// Throws ApplicationException when the file is absent; the reader is disposed once all
        /// sections are read.
        /// </summary>
        public static void Read(string filename, DesCtrlSummary summary) {
			if (File.Exists(filename)) {
				using (var reader = new StreamReader(filename)) {
                    Read(reader, summary);
				}
			} else {
				throw new ApplicationException("MBS file " + filename + " not found.");
			}
		}


		/// <summary>
		/// A marker line holds an asterisk, a number in parentheses and later a colon, e.g. "*( 3)
		/// ...:". Find's result is converted to the section number. The loop stops once Find
		/// returns null, so sections are read in file order into the same summary.
		/// </summary>
		public static void Read(StreamReader r, DesCtrlSummary summary) {
			const string startPattern = @"\*\(\s*(?<Value>\d+)\).*:";
			var startRegex = new Regex(startPattern, RegexOptions.IgnoreCase);
			var start = r.Find(startRegex);

			while (start != null) {
                ReadSection(Convert.ToInt32(start), r, summary);
				start = r.Find(startRegex);
			}
		}


		/// <summary>
		/// Title lines are the starred lines right after the marker, and values run until the first
		/// empty line. Each token keeps its start and end column so that values can be lined up
		/// with titles.
		/// </summary>
		private static void ReadSection(int section, StreamReader r, DesCtrlSummary summary) {
            var headerLines = new List<string>();
            var dataLines = new List<string>();


            // headers
            var headerLine = r.ReadLine();
            while (headerLine.StartsWith("*")) {
                headerLines.Add(headerLine);
                headerLine = r.ReadLine();
            }


            // data
            while (!string.IsNullOrEmpty(headerLine)) {
                dataLines.Add(headerLine);
                headerLine = r.ReadLine();
            }


            // header extraction
            var sectionHeads = new List<List<SizHead>>();
            foreach (var headerString in headerLines) {
				var current = string.Empty;
                var start = 0;
                var index = 0;
                var insideToken = false;
                var bracketMode = false;
                var headers = new List<SizHead>();
                // Tokens split on spaces, except that a token opening with '(' keeps its spaces up
                // to the closing ')'. Start is the column of the first character. End is the
                // column of the ending space, of the ')' itself, or the line length for a last
                // token. For example, "  AB CD" gives AB 2..4 and CD 5..7.
                foreach (var c in headerString.ToCharArray()) {

					if (c == ' ') {
                        if (insideToken) {
                            if (!bracketMode) {
                                headers.Add(new SizHead(current, start, index));
                                insideToken = false;
                                current = string.Empty;
                            } else {
                                current += c.ToString();
                            }
                        }
                    } else if (bracketMode && c == ')') {
                        current += c.ToString();
                        headers.Add(new SizHead(current, start, index));
                        insideToken = false;
                        bracketMode = false;
                        current = string.Empty;

                    } else {
						if (!insideToken) {
                            start = index;
							insideToken = true;
                            if (c == '(') {
                                bracketMode = true;
                            }
						}
						current += c.ToString();
					}
					index++;
                }

                // Closes a token that runs to the end of the line, since no space follows it.
                if (insideToken) {
                    insideToken = false;
                    headers.Add(new SizHead(current, start, index));
                    current = string.Empty;
                }

                sectionHeads.Add(headers);
            }


            // data extraction
            var sectionData = new List<List<SizValue>>();
            // Uses the same tokenizing as the titles, with single quotes in place of parentheses,
            // so a quoted text with spaces stays one value.
            foreach (var dataString in dataLines) {
                var current = string.Empty;
                var start = 0;
                var index = 0;
                var insideToken = false;
                var quoteMode = false;
                var values = new List<SizValue>();
                foreach (var c in dataString.ToCharArray()) {

                    if (c == ' ') {
                        if (insideToken) {
                            if (!quoteMode) {
                                values.Add(new SizValue(current, start, index));
                                insideToken = false;
                                current = string.Empty;
                            } else {
                                current += c.ToString();
                            }
                        }

                    } else if (quoteMode && c == '\'') {
                        current += c.ToString();
                        values.Add(new SizValue(current, start, index));
                        insideToken = false;
                        quoteMode = false;
                        current = string.Empty;

                    } else {
                        if (!insideToken) {
                            start = index;
                            insideToken = true;
							if (c == '\'') {
                                quoteMode = true;
                            }
                        }
                        current += c.ToString();
                    }
                    index++;
                }

                if (insideToken) {
                    insideToken = false;
                    values.Add(new SizValue(current, start, index));
                    current = string.Empty;
                }

                sectionData.Add(values);
            }

            summary.SyncDataToHead(section, sectionHeads, sectionData);
        }
	}


    public class DesCtrlSummary {
        public string JobDirectory { get; set; }
        public List<SizValue> Values { get; set; }

        public DesCtrlSummary(string jobDirectory) {
            JobDirectory = jobDirectory;
            Values = new List<SizValue>();

        }


        /// <summary>
        /// Each value collects every title row that covers it. Rows are walked from the lowest up
        /// and each match is prepended, so "DESIGN" over "LOAD" gives "DESIGN LOAD". A value with
        /// no title is joined with a space onto the last stored value when it ends at or right of
        /// the rightmost title end. Otherwise ArgumentNullException is thrown.
        /// </summary>
        public void SyncDataToHead(int section, List<List<SizHead>> sectionHeads, List<List<SizValue>> sectionData) {
            foreach (var data in sectionData) {
                foreach (var value in data) {
					var header = string.Empty;
                    for (var i = sectionHeads.Count - 1; i >= 0; i--) {
						var head = sectionHeads[i];
						var possibleHeader = FindHeaderForValue(value, head);
						if (!string.IsNullOrEmpty(possibleHeader)) {
							header = string.IsNullOrEmpty(header) ? possibleHeader : possibleHeader + " " + header;
						}
					}

                    if (!string.IsNullOrEmpty(header)) {
						value.Section = section;
						value.Header = header;
						Values.Add(value);
					} else {
						if (ValuePastHeaders(value, sectionHeads)) {
							var lastValue = Values.LastOrDefault();
							if (lastValue != null) {
								lastValue.Value = lastValue.Value + " " + value.Value;
							} else {
								throw new ArgumentNullException(string.Format("Section {0} no header found for {1} at {2}", section, value.Value, value.Start));
							}
						} else {
							throw new ArgumentNullException(string.Format("Section {0} no header found for {1} at {2}", section, value.Value, value.Start));
						}
					}
				}
            }
        }

        bool ValuePastHeaders(SizValue value, List<List<SizHead>> sectionHeads) {
			// Rightmost End over all title tokens of the section.
			var latestHeadPosition = sectionHeads.Max(x => x.Max(y => y.End));
            return value.End >= latestHeadPosition;
        }


        public bool FileExists() {
            return File.Exists(Path.Combine(JobDirectory, DesCtrlReader.FileName));
        }

        /// <summary>
        /// Returns the first value stored for that section and header, or an empty string.
        /// </summary>
        public string GetValue(int section, string header) {
            var data = Values.Where(x => x.Section == section && x.Header == header).FirstOrDefault();
            return data == null ? string.Empty : data.Value;
        }


        /// <summary>
        /// A title matches when its span, Start inclusive and End exclusive, covers the value's
        /// middle or its first column, and the first such title wins. For example, a value at
        /// 10..16 has middle 13 and matches a title at 8..14. A value starting in columns 0 to 5
        /// that matched nothing falls back to any title covering column 1. Dashes are stripped from
        /// both ends of the title.
        /// </summary>
        string FindHeaderForValue(SizValue value, List<SizHead> headers) {
			var low = value.Start;
            var high = value.End;
            var middle = (low + high) / 2;
			var header = headers.Where(x => (x.Start <= middle && x.End > middle) || (x.Start <= low && x.End > low)).FirstOrDefault();
            if (header == null && value.Start <= 5) {
                middle = 1;
                header = headers.Where(x => x.Start <= middle && x.End > middle).FirstOrDefault();
            }

            return header==null ? string.Empty : header.Value.Trim(new char[] {'-'});
        }
    }


    public class SizValue {
        public string Value { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
        public string Header { get; set; }
        public int Section { get; set; }

        public SizValue() {
        }

        public SizValue(string value, int start, int end) {
            Value = value;
            Start = start;
            End = end;
        }
    }


    public class SizHead {
        public string Value { get; set; }
        public int Start { get; set; }
        public int End { get; set; }

        public SizHead() {
        }

        public SizHead(string value, int start, int end) {
            Value = value;
            Start = start;
            End = end;
        }
    }
}
