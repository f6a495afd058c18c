using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CaltaNia.Models.React;

namespace CaltaNia.Services
{
    /// <summary>
    /// Parser for React.out files containing structural reaction data.
    /// Parses Foundation_Loads section from React.out files and extracts reaction data.
    /// </summary>
    public class ReactOutReader
    {
        public const string FileName = "React.out";
        
        // Section markers - clean section detection without footnote interference
        private const string FoundationLoadsSectionMarker = "Foundation_Loads(k )";
        private const string RigidFrameColumnReactionsSectionMarker = "Rigid Frame Column Reactions(k )";
        private const string EndwallColumnReactionsSectionMarker = "Endwall Column Reactions(k )";
        
        // Section delimiters - clear start/end boundaries
        private const string SectionEndMarker = "-----------------------------------------------------------------------------";
        private const string ReportSectionEndMarker = "================================================================================";

        /// <summary>
        /// Reads a React.out file from the specified path and summarizes its content.
        /// </summary>
        /// <param name="filePath">The path to the React.out file.</param>
        /// <returns>A ReactSummary containing all foundation load data.</returns>
        public static ReactSummary Read(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("File path cannot be null or empty.", nameof(filePath));

            if (!File.Exists(filePath))
                throw new FileNotFoundException($"React.out file '{filePath}' not found.", filePath);

            var summary = new ReactSummary(filePath);

            try
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    Read(reader, summary);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // File access and I/O errors are passed on unchanged; every other failure is
                // wrapped with the original as the inner exception.
                throw; // Re-throw to let caller handle
            }
            catch (IOException)
            {
                throw; // Re-throw to let caller handle
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"An error occurred while parsing the React.out file: {ex.Message}", ex);
            }

            return summary;
        }

        /// <summary>
        /// Reads content from an existing StreamReader and populates the provided ReactSummary.
        /// </summary>
        /// <param name="reader">The StreamReader containing React.out content.</param>
        /// <param name="summary">The ReactSummary to populate with parsed data.</param>
        public static void Read(StreamReader reader, ReactSummary summary)
        {
            // Reset reader position to ensure we can parse the entire file
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            // Without discarding the buffer the reader would keep returning text it had already
            // buffered from the old position.
            reader.DiscardBufferedData();
            
            // Extract Foundation_Loads section
            if (FindSectionStart(reader, FoundationLoadsSectionMarker))
            {
                ParseFoundationLoadsSection(reader, summary);
            }

            // Reset reader position again for the next section
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            reader.DiscardBufferedData();

            // Extract Rigid Frame Column Reactions section
            if (FindSectionStart(reader, RigidFrameColumnReactionsSectionMarker))
            {
                ParseRigidFrameColumnReactionsSection(reader, summary);
            }

            // Reset reader position for the next section
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            reader.DiscardBufferedData();

            // Extract Endwall Column Reactions section
            if (FindSectionStart(reader, EndwallColumnReactionsSectionMarker))
            {
                ParseEndwallColumnReactionsSection(reader, summary);
            }

            // Reset reader position for footnotes parsing
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            reader.DiscardBufferedData();

            // Parse footnotes (only applies to Foundation Loads for now)
            ParseFootnotes(reader, summary);
            
            // Reset reader position for rigid frame footnotes parsing
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            reader.DiscardBufferedData();
            
            // Parse rigid frame column reaction footnotes
            ParseRigidFrameColumnReactionFootnotes(reader, summary);
        }

        /// <summary>
        /// Finds the start of a section by looking for the section marker.
        /// Uses simple text matching without regex to avoid footnote interference.
        /// </summary>
        /// <param name="reader">The StreamReader.</param>
        /// <param name="sectionMarker">The section marker to find.</param>
        /// <returns>True if section marker is found, false otherwise.</returns>
        private static bool FindSectionStart(StreamReader reader, string sectionMarker)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Use simple contains check - more reliable than regex for section detection
                if (line.Contains(sectionMarker))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the Foundation_Loads section and extracts all reaction data.
        /// </summary>
        /// <param name="reader">The StreamReader positioned after the section header.</param>
        /// <param name="summary">The ReactSummary to populate.</param>
        private static void ParseFoundationLoadsSection(StreamReader reader, ReactSummary summary)
        {
            string line;
            int lineNumber = 0;
            FoundationLoadEntry currentEntry = null;

            while ((line = reader.ReadLine()) != null)
            {
                lineNumber++;

                // Only the "=====" line ends the section; the "-----" separators inside it are
                // skipped.
                if (line.Contains(ReportSectionEndMarker))
                {
                    break; // End of Foundation_Loads section
                }

                // Skip header lines and separator lines
                if (line.StartsWith("-----") || 
                    line.Trim().StartsWith("Frame") || 
                    line.Trim().StartsWith("Line") ||
                    string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                // Check if this is a continuation line (starts with spaces and indicates second row of CSV)
                if (line.StartsWith("                ") && currentEntry != null)
                {
                    ParseFoundationLoadContinuationLine(line, currentEntry);
                    continue;
                }

                // Parse the data line
                var entry = ParseFoundationLoadDataLine(line, lineNumber);
                if (entry != null)
                {
                    summary.AddFoundationLoadEntry(entry);
                    currentEntry = entry; // Track current entry for continuation lines
                }
            }
        }

        /// <summary>
        /// Parses a continuation line that adds more foundation load data to the current entry.
        /// Continuation lines contain additional data rows for the same frame/column.
        /// </summary>
        /// <param name="line">The continuation line to parse.</param>
        /// <param name="entry">The current foundation load entry to add data to.</param>
        private static void ParseFoundationLoadContinuationLine(string line, FoundationLoadEntry entry)
        {
            try
            {
                // Expected format: "                1*  5.83  -5.87                    0.00"
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                
                if (parts.Length >= 3)
                {
                    // Parse second row data
                    if (int.TryParse(parts[0].Replace("*", ""), out int row) &&
                        double.TryParse(parts[1], out double col1Value) &&
                        double.TryParse(parts[2], out double col2Value))
                    {
                        // Determine load type based on the original line structure
                        string trimmedLine = line.TrimStart();
                        LoadType loadType;
                        
                        // Thirty or more leading spaces put the first value in a later column, so
                        // the pair is read as MaxNegative.
                        if (line.Length - trimmedLine.Length >= 30)
                        {
                            // Third column data (usually maximum negative)
                            loadType = LoadType.MaxNegative;
                        }
                        else
                        {
                            // Second column data (usually maximum positive)
                            loadType = LoadType.MaxPositive;
                        }

                        entry.AddFoundationLoad(new FoundationLoad(row, col1Value, col2Value, loadType));
                    }
                }
                
                // Check for additional pairs of rows in continuation line
                if (parts.Length >= 6)
                {
                    // Parse fourth and fifth columns
                    if (int.TryParse(parts[3].Replace("*", ""), out int row) &&
                        double.TryParse(parts[4], out double col3Value) &&
                        double.TryParse(parts[5], out double col4Value))
                    {
                        entry.AddFoundationLoad(new FoundationLoad(row, col3Value, col4Value, LoadType.MaxNegative));
                    }
                }
            }
            catch (Exception)
            {
                // Ignore errors in continuation lines to avoid breaking the main parsing
            }
        }

        /// <summary>
        /// Parses a single Foundation_Loads data line into a FoundationLoadEntry.
        /// Handles CSV continuation when data is too long for a single line.
        /// </summary>
        /// <param name="line">The data line to parse.</param>
        /// <param name="lineNumber">The line number in the file.</param>
        /// <returns>A FoundationLoadEntry or null if parsing fails.</returns>
        private static FoundationLoadEntry ParseFoundationLoadDataLine(string line, int lineNumber)
        {
            // This catches whitespace-only lines when the method is called from elsewhere; the
            // section loop already skips them.
            if (string.IsNullOrWhiteSpace(line))
                return null;
            
            // Skip continuation lines (they start with spaces and have no frame/column data)
            if (line.StartsWith("                "))
                return null;

            // Expected format: "  1001-01B   26  -0.40   -3.25    0.17   10.16   50.80    4.63   16.51  0.375"
            // But could be: "  1002-01 *   1B   2.53   -2.06   -1.33    7.95              26.82    0.63"
            
            // Use fixed column positions based on React.out format
            // Column 1: Frame (positions 0-7)
            // Column 2: Line (positions 7-13)
            // Column 3: Row (positions 13-20)
            // Column 4: First load value (positions 20-27)
            // Column 5: Second load value (positions 27-34)
            // Column 6: Third load value (positions 34-41)
            // Column 7: First numerical (positions 41-48)
            // Column 8: Anchor bolt number (positions 48-52)
            // Column 9: Anchor bolt diameter (positions 52-59)
            // Column 10: Base plate width (positions 59-66)
            // Column 11: Base plate length (positions 66-72)
            // Column 12: Base plate thickness (positions 72-78)
            
            if (line.Length < 15) // Minimum length for frame/column data
                return null;
            
            // Extract frame and column (fields 1 and 2)
            string frameLine = ExtractField(line, 0, 7).Trim();
            // The column field is six characters from offset 7; after trimming it must be exactly
            // one letter, so "1B" or "A*" are rejected.
            string columnLine = ExtractField(line, 7, 6).Trim();
            
            // Validate frame and column
            if (!IsValidFrameLine(frameLine) || !IsValidColumnLine(columnLine))
                return null;

            var entry = new FoundationLoadEntry(frameLine, columnLine, lineNumber, line);

            // If line is long enough, parse the numerical data
            if (line.Length >= 78) // Line has all numerical data
            {
                ParseNumericalValues(line, entry);
            }
            
            return entry;
        }

        /// <summary>
        /// Extracts a field from a fixed-width position.
        /// </summary>
        /// <param name="line">The line to extract from.</param>
        /// <param name="start">The start position.</param>
        /// <param name="length">The length to extract.</param>
        /// <returns>The extracted field.</returns>
        private static string ExtractField(string line, int start, int length)
        {
            if (start >= line.Length)
                return string.Empty;
            
            // The field is clipped at the end of the line, so a short line gives a partial field
            // or an empty one, never an exception.
            int actualLength = Math.Min(length, line.Length - start);
            return line.Substring(start, actualLength);
        }

        /// <summary>
        /// Parses the numerical values from a CSV row.
        /// </summary>
        /// <param name="line">The CSV line.</param>
        /// <param name="entry">The FoundationLoadEntry to populate.</param>
        private static void ParseNumericalValues(string line, FoundationLoadEntry entry)
        {
            try
            {
                // Split the line by spaces and FILTER OUT EMPTY ENTRIES (important for fixed-width format)
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                // Check if this might be a 2-row line first
                if (parts.Length >= 8)
                {
                    // Parse FIRST ROW load data (following React.out format)
                    // Parts layout: [0=frame, 1=line, 2=plate/bolt, 3=first col, 4=second col, 5=third col, 6=extra si, 7=extra la]
                    
                    // Row 0: First load data (third column)
                    if (int.TryParse(parts[2], out int row0) && 
                        double.TryParse(parts[3], out double col1_0) && 
                        double.TryParse(parts[4], out double col2_0))
                    {
                        entry.AddFoundationLoad(new FoundationLoad(row0, col1_0, col2_0, LoadType.MaxPositive));
                    }
                    
                    // Row 1: Second load data (fourth and fifth columns)
                    if (int.TryParse(parts[5], out int row1) && 
                        double.TryParse(parts[6], out double col1_1) && 
                        double.TryParse(parts[7], out double col2_1))
                    {
                        entry.AddFoundationLoad(new FoundationLoad(row1, col1_1, col2_1, LoadType.MaxNegative));
                    }
                }

                // Extract anchor bolt and base plate parameters using fixed column widths from React.out specification
                // Column 8 (Anchor Bolt Number): positions 48-52 (4 chars wide) - e.g. "16" at position 50
                // Column 9 (Anchor Bolt Diameter): positions 52-59 (7 chars wide) - e.g. "0.500" at 54-60  
                // Column 10 (Base Plate Width): positions 59-66 (7 chars wide) - e.g. "7.22" at 60-64
                // Column 11 (Base Plate Length): positions 66-72 (6 chars wide) - e.g. "9.50" at 67-71
                // Column 12 (Base Plate Thickness): positions 72-78 (6 chars wide) - e.g. "0.500" at 73-78
                string boltNumStr = ExtractField(line, 48, 4).Trim();       // Anchor bolt number 
                // The widths here differ slightly from the position table above: 7, 6, 5 and 6
                // characters rather than 7, 7, 6 and 6.
                string boltDiaStr = ExtractField(line, 52, 7).Trim();       // Anchor bolt diameter  
                string plateWidthStr = ExtractField(line, 59, 6).Trim();     // Base plate width
                string plateLengthStr = ExtractField(line, 66, 5).Trim();    // Base plate length
                string plateThickStr = ExtractField(line, 72, 6).Trim();     // Base plate thickness

                // Handle empty strings gracefully (some columns may be empty in React.out files)
                if (!string.IsNullOrEmpty(boltNumStr) && int.TryParse(boltNumStr, out int boltNum))
                    entry.AnchorBoltNumber = boltNum;
                if (!string.IsNullOrEmpty(boltDiaStr) && double.TryParse(boltDiaStr, out double boltDia))
                    entry.AnchorBoltDiameter = boltDia;
                if (!string.IsNullOrEmpty(plateWidthStr) && double.TryParse(plateWidthStr, out double plateWidth))
                    entry.BasePlateWidth = plateWidth;
                if (!string.IsNullOrEmpty(plateLengthStr) && double.TryParse(plateLengthStr, out double plateLength))
                    entry.BasePlateLength = plateLength;
                if (!string.IsNullOrEmpty(plateThickStr) && double.TryParse(plateThickStr, out double plateThick))
                    entry.BasePlateThickness = plateThick;
            }
            catch (Exception)
            {
                // If parsing fails, continue with partial data
                // This allows us to parse what we can from malformed lines
            }
        }

        /// <summary>
        /// Validates if a frame line is valid.
        /// </summary>
        /// <param name="frameLine">The frame line to validate.</param>
        /// <returns>True if valid, false otherwise.</returns>
        private static bool IsValidFrameLine(string frameLine)
        {
            if (string.IsNullOrEmpty(frameLine))
                return false;
            // Accepts any value that is an integer once footnote markers ("*") are removed
            return int.TryParse(frameLine.Replace("*", ""), out _);
        }

        /// <summary>
        /// Validates if a column line is valid.
        /// </summary>
        /// <param name="columnLine">The column line to validate.</param>
        /// <returns>True if valid, false otherwise.</returns>
        private static bool IsValidColumnLine(string columnLine)
        {
            if (string.IsNullOrEmpty(columnLine))
                return false;
            // Exactly one letter is required, so two-letter column lines are never accepted.
            return columnLine.Length == 1 && char.IsLetter(columnLine[0]);
        }

        #region Rigid Frame Column Reactions Parsing

        /// <summary>
        /// Parses the Rigid Frame Column Reactions section and extracts all reaction data.
        /// </summary>
        /// <param name="reader">The StreamReader positioned after the section header.</param>
        /// <param name="summary">The ReactSummary to populate.</param>
        private static void ParseRigidFrameColumnReactionsSection(StreamReader reader, ReactSummary summary)
        {
            string line;
            int currentTableNumber = 0;
            
            while ((line = reader.ReadLine()) != null)
            {
                // Check for section end markers
                if (line.Contains(ReportSectionEndMarker) || line.Contains(EndwallColumnReactionsSectionMarker))
                {
                    break; // End of Rigid Frame Column Reactions section
                }

                // Detect table headers to track which table we're in
                if (line.Trim().StartsWith("Frame") && line.Contains("Col"))
                {
                    currentTableNumber++;
                    continue;
                }

                // Skip separator lines and empty lines
                if (line.StartsWith("-----") || 
                    line.Trim().StartsWith("Line") ||
                    string.IsNullOrWhiteSpace(line) ||
                    line.Trim() == "Column")
                {
                    continue;
                }

                // Parse data lines
                var reaction = ParseRigidFrameColumnReactionDataLine(line, currentTableNumber);
                if (reaction != null)
                {
                    // Check if a reaction with the same Frame Line and Column Line already exists
                    var existingReaction = summary.RigidFrameColumnReactions
                        .FirstOrDefault(r => r.FrameLine == reaction.FrameLine && r.ColumnLine == reaction.ColumnLine);
                    
                    if (existingReaction != null)
                    {
                        // Update existing reaction with new load data
                        UpdateExistingRigidFrameReaction(existingReaction, reaction);
                    }
                    else
                    {
                        // Add new reaction
                        summary.AddRigidFrameColumnReaction(reaction);
                    }
                }
            }
        }

        /// <summary>
        /// Updates an existing RigidFrameColumnReaction with new load data from a different table.
        /// </summary>
        /// <param name="existing">The existing reaction to update.</param>
        /// <param name="newData">The new data to merge.</param>
        private static void UpdateExistingRigidFrameReaction(RigidFrameColumnReaction existing, RigidFrameColumnReaction newData)
        {
            // Merge load data by taking non-zero values from the new data
            if (newData.DeadHorizontal != 0.0) existing.DeadHorizontal = newData.DeadHorizontal;
            if (newData.DeadVertical != 0.0) existing.DeadVertical = newData.DeadVertical;
            if (newData.CollateralHorizontal != 0.0) existing.CollateralHorizontal = newData.CollateralHorizontal;
            if (newData.CollateralVertical != 0.0) existing.CollateralVertical = newData.CollateralVertical;
            if (newData.LiveHorizontal != 0.0) existing.LiveHorizontal = newData.LiveHorizontal;
            if (newData.LiveVertical != 0.0) existing.LiveVertical = newData.LiveVertical;
            if (newData.WindLeft1Horizontal != 0.0) existing.WindLeft1Horizontal = newData.WindLeft1Horizontal;
            if (newData.WindLeft1Vertical != 0.0) existing.WindLeft1Vertical = newData.WindLeft1Vertical;
            if (newData.WindRight1Horizontal != 0.0) existing.WindRight1Horizontal = newData.WindRight1Horizontal;
            if (newData.WindRight1Vertical != 0.0) existing.WindRight1Vertical = newData.WindRight1Vertical;
            if (newData.WindLeft2Horizontal != 0.0) existing.WindLeft2Horizontal = newData.WindLeft2Horizontal;
            if (newData.WindLeft2Vertical != 0.0) existing.WindLeft2Vertical = newData.WindLeft2Vertical;
            if (newData.WindRight2Horizontal != 0.0) existing.WindRight2Horizontal = newData.WindRight2Horizontal;
            if (newData.WindRight2Vertical != 0.0) existing.WindRight2Vertical = newData.WindRight2Vertical;
            if (newData.WindLong1Horizontal != 0.0) existing.WindLong1Horizontal = newData.WindLong1Horizontal;
            if (newData.WindLong1Vertical != 0.0) existing.WindLong1Vertical = newData.WindLong1Vertical;
            if (newData.WindLong2Horizontal != 0.0) existing.WindLong2Horizontal = newData.WindLong2Horizontal;
            if (newData.WindLong2Vertical != 0.0) existing.WindLong2Vertical = newData.WindLong2Vertical;
            if (newData.SeismicLeftHorizontal != 0.0) existing.SeismicLeftHorizontal = newData.SeismicLeftHorizontal;
            if (newData.SeismicLeftVertical != 0.0) existing.SeismicLeftVertical = newData.SeismicLeftVertical;
            if (newData.SeismicRightHorizontal != 0.0) existing.SeismicRightHorizontal = newData.SeismicRightHorizontal;
            if (newData.SeismicRightVertical != 0.0) existing.SeismicRightVertical = newData.SeismicRightVertical;
            if (newData.SeismicLongHorizontal != 0.0) existing.SeismicLongHorizontal = newData.SeismicLongHorizontal;
            if (newData.SeismicLongVertical != 0.0) existing.SeismicLongVertical = newData.SeismicLongVertical;
        }

        /// <summary>
        /// Parses a single Rigid Frame Column Reactions data line into a RigidFrameColumnReaction.
        /// </summary>
        /// <param name="line">The data line to parse.</param>
        /// <param name="tableNumber">The table number (1-3) to determine which load types to expect.</param>
        /// <returns>A RigidFrameColumnReaction or null if parsing fails.</returns>
        private static RigidFrameColumnReaction ParseRigidFrameColumnReactionDataLine(string line, int tableNumber)
        {
            if (string.IsNullOrWhiteSpace(line))
                return null;

            // Split the line by spaces and FILTER OUT EMPTY ENTRIES (important for fixed-width format)
            string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            
            if (parts.Length < 3)
                return null;

            // First two columns are Frame Line and Column Line
            string frameLine = parts[0].Trim();
            string columnLine = parts[1].Trim();

            // Validate frame and column
            if (!IsValidFrameLine(frameLine) || !IsValidColumnLine(columnLine))
                return null;

            var reaction = new RigidFrameColumnReaction
            {
                FrameLine = frameLine,
                ColumnLine = columnLine
            };

            // Parse load data based on which table we're in
            try
            {
                switch (tableNumber)
                {
                    case 1: // Dead, Collateral, Live, Wind(X) 1
                        // Rows with fewer than twelve tokens still produce a reaction, but its
                        // loads for this table stay zero.
                        if (parts.Length >= 12)
                        {
                            if (double.TryParse(parts[2], out double dh)) reaction.DeadHorizontal = dh;
                            if (double.TryParse(parts[3], out double dv)) reaction.DeadVertical = dv;
                            if (double.TryParse(parts[4], out double ch)) reaction.CollateralHorizontal = ch;
                            if (double.TryParse(parts[5], out double cv)) reaction.CollateralVertical = cv;
                            if (double.TryParse(parts[6], out double lh)) reaction.LiveHorizontal = lh;
                            if (double.TryParse(parts[7], out double lv)) reaction.LiveVertical = lv;
                            if (double.TryParse(parts[8], out double wl1h)) reaction.WindLeft1Horizontal = wl1h;
                            if (double.TryParse(parts[9], out double wl1v)) reaction.WindLeft1Vertical = wl1v;
                            if (double.TryParse(parts[10], out double wr1h)) reaction.WindRight1Horizontal = wr1h;
                            if (double.TryParse(parts[11], out double wr1v)) reaction.WindRight1Vertical = wr1v;
                        }
                        break;

                    case 2: // Wind(X) 2, Wind(Y) 1, Wind(Y) 2, Seismic-Left
                        if (parts.Length >= 12)
                        {
                            if (double.TryParse(parts[2], out double wl2h)) reaction.WindLeft2Horizontal = wl2h;
                            if (double.TryParse(parts[3], out double wl2v)) reaction.WindLeft2Vertical = wl2v;
                            if (double.TryParse(parts[4], out double wr2h)) reaction.WindRight2Horizontal = wr2h;
                            if (double.TryParse(parts[5], out double wr2v)) reaction.WindRight2Vertical = wr2v;
                            if (double.TryParse(parts[6], out double wlo1h)) reaction.WindLong1Horizontal = wlo1h;
                            if (double.TryParse(parts[7], out double wlo1v)) reaction.WindLong1Vertical = wlo1v;
                            if (double.TryParse(parts[8], out double wlo2h)) reaction.WindLong2Horizontal = wlo2h;
                            if (double.TryParse(parts[9], out double wlo2v)) reaction.WindLong2Vertical = wlo2v;
                            if (double.TryParse(parts[10], out double sl2h)) reaction.SeismicLeftHorizontal = sl2h;
                            if (double.TryParse(parts[11], out double sl2v)) reaction.SeismicLeftVertical = sl2v;
                        }
                        break;

                    // Any table number after 3 matches no case, so such rows add reactions with no
                    // loads.
                    case 3: // Seismic-Right, Seismic-Long
                        if (parts.Length >= 6)
                        {
                            if (double.TryParse(parts[2], out double sr2h)) reaction.SeismicRightHorizontal = sr2h;
                            if (double.TryParse(parts[3], out double sr2v)) reaction.SeismicRightVertical = sr2v;
                            if (double.TryParse(parts[4], out double slh)) reaction.SeismicLongHorizontal = slh;
                            if (double.TryParse(parts[5], out double slv)) reaction.SeismicLongVertical = slv;
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // If parsing fails, continue with partial data
                // This allows us to parse what we can from malformed lines
            }

            return reaction;
        }

        #endregion

        #region Endwall Column Reactions Parsing

        /// <summary>
        /// Parses the Endwall Column Reactions section and extracts all endwall column reaction data.
        /// </summary>
        /// <param name="reader">The StreamReader positioned after the section header.</param>
        /// <param name="summary">The ReactSummary to populate.</param>
        private static void ParseEndwallColumnReactionsSection(StreamReader reader, ReactSummary summary)
        {
            string line;
            
            while ((line = reader.ReadLine()) != null)
            {
                // Check for section end markers
                if (line.Contains(ReportSectionEndMarker))
                {
                    break; // End of Endwall Column Reactions section
                }

                // Skip header lines and separator lines
                if (line.StartsWith("-----") || 
                    line.Trim().StartsWith("Frame") || 
                    line.Trim().StartsWith("Line") ||
                    line.Trim() == "Column" ||
                    line.Trim().StartsWith("Wind") ||
                    string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                // Parse the data line
                var endwallReaction = ParseEndwallColumnReactionDataLine(line);
                if (endwallReaction != null)
                {
                    summary.AddEndwallColumnReaction(endwallReaction);
                }
            }
        }

        /// <summary>
        /// Parses a single Endwall Column Reactions data line into an EndwallColumnReaction.
        /// Example line: "   5  A   0.23   -0.78    5.11"
        /// with footnote: "   5023* A   0.23   -0.78    5.11"
        /// </summary>
        /// <param name="line">The data line to parse.</param>
        /// <returns>An EndwallColumnReaction or null if parsing fails.</returns>
        private static EndwallColumnReaction ParseEndwallColumnReactionDataLine(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
                return null;

            // Split the line by spaces and FILTER OUT EMPTY ENTRIES
            string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            
            // Five tokens are needed (frame, column and three loads); the footnote form "5023*" is
            // still one token.
            if (parts.Length < 5)
                return null;

            // First two columns are Frame Line and Column Line
            string frameLine = parts[0].Trim();
            string columnLine = parts[1].Trim();

            // Validate frame and column
            if (!IsValidFrameLine(frameLine) || !IsValidColumnLine(columnLine))
                return null;

            try
            {
                // Parse the three load values: Dead Horizontal, Collateral Horizontal, Wind Horizontal
                double deadHorizontal = double.TryParse(parts[2], out double dh) ? dh : 0.0;
                double collateralHorizontal = double.TryParse(parts[3], out double ch) ? ch : 0.0;
                double windHorizontal = double.TryParse(parts[4], out double wh) ? wh : 0.0;

                return new EndwallColumnReaction(frameLine, columnLine, deadHorizontal, collateralHorizontal, windHorizontal);
            }
            catch (Exception)
            {
                // If parsing fails, return null
                return null;
            }
        }

        #endregion

        #region Footnote Parsing

        /// <summary>
        /// Parses Foundation_Loads footnotes that identify which column lines correspond to which frame lines.
        /// Simple and robust CSV-like parsing that mirrors the data section logic.
        /// </summary>
        /// <param name="reader">The StreamReader positioned for footnote scanning.</param>
        /// <param name="summary">The ReactSummary to populate with footnote data.</param>
        private static void ParseFootnotes(StreamReader reader, ReactSummary summary)
        {
            string line;
            // The line is trimmed before matching, so indented footnotes such as "5*  Frame Lines:
            // 1,2" still match.
            Regex footnoteRegex = new Regex(@"^(\d+\*)\s+Frame Lines:(.+)$", RegexOptions.IgnoreCase);

            bool inCorrectSection = false;
            while ((line = reader.ReadLine()) != null)
            {
                // Check if we've entered Foundation_Loads section
                if (line.Contains(FoundationLoadsSectionMarker))
                {
                    inCorrectSection = true;
                    continue;
                }
                
                // Check for end of Foundation_Loads section
                if (line.Contains(RigidFrameColumnReactionsSectionMarker) || 
                    line.Contains(EndwallColumnReactionsSectionMarker))
                {
                    inCorrectSection = false;
                    break;
                }
                
                // Only parse footnotes if we're in the Foundation_Loads section
                if (!inCorrectSection)
                    continue;
                
                var match = footnoteRegex.Match(line.Trim());
                if (match.Success)
                {
                    string footnoteId = match.Groups[1].Value.Trim(); // "5*"
                    string footnoteText = match.Groups[2].Value.Trim();
                    // The stored text gets the "Frame Lines:" prefix back, because the regex does
                    // not capture it.
                    summary.AddFootnote(footnoteId, "Frame Lines:" + footnoteText);
                }
            }
        }
        
        /// <summary>
        /// Parses footnotes within the Rigid Frame Column Reactions section.
        /// </summary>
        /// <param name="reader">The StreamReader positioned for footnote scanning.</param>
        /// <param name="summary">The ReactSummary to populate with footnote data.</param>
        private static void ParseRigidFrameColumnReactionFootnotes(StreamReader reader, ReactSummary summary)
        {
            string line;
            Regex footnoteRegex = new Regex(@"^(\d+\*)\s+Frame Lines:(.+)$", RegexOptions.IgnoreCase);

            bool inCorrectSection = false;
            while ((line = reader.ReadLine()) != null)
            {
                // Check if we've entered Rigid Frame Column Reactions section
                if (line.Contains(RigidFrameColumnReactionsSectionMarker))
                {
                    inCorrectSection = true;
                    continue;
                }
                
                // Check for end of Rigid Frame Column Reactions section
                if (line.Contains(EndwallColumnReactionsSectionMarker) || (line.Contains(FoundationLoadsSectionMarker) & inCorrectSection))
                {
                    inCorrectSection = false;
                    break;
                }
                
                // Only parse footnotes if we're in the Rigid Frame Column Reactions section
                if (!inCorrectSection)
                    continue;
                
                var match = footnoteRegex.Match(line.Trim());
                if (match.Success)
                {
                    string footnoteId = match.Groups[1].Value.Trim(); // "5*"
                    string footnoteText = match.Groups[2].Value.Trim();
                    summary.AddRigidFrameColumnReactionFootnote(footnoteId, "Frame Lines:" + footnoteText);
                }
            }
        }
        #endregion
    }
}
