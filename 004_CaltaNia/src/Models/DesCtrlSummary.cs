using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;

namespace CaltaNia.Models;

public class DesCtrlSummary
{
    public string JobDirectory { get; set; }
    public List<SizValue> Values { get; set; }

    public DesCtrlSummary(string jobDirectory)
    {
        JobDirectory = jobDirectory;
        Values = new List<SizValue>();
    }

    public IEnumerable<SizValue> Section(int section)
    {
        return Values.Where(x => x.Section == section);
    }
    public double GetDouble(int section, string header)
    {
        return GetValue<double>(section, header, "double");
    }
    
    public int GetInt(int section,  string header)
    {
        return GetValue<int>(section, header, "integer");
    }

    public string GetString(int section,  string header)
    {
        return GetValue<string>(section, header, "string");
    }
    private T GetValue<T>(int section, string header, string typeName)
    {
        if (header == null)
            throw new ArgumentNullException(nameof(header));
        // Section numbers are accepted only from 1 to 82.
        if (section <= 0 || section > 82)
            throw new ArgumentException("Invalid section number.", nameof(section));
        var sizValue = Values.FirstOrDefault(v =>
            v.Section == section && string.Equals(v.Header, header, StringComparison.OrdinalIgnoreCase));
        if (sizValue == null)
            throw new KeyNotFoundException($"No value found for section {section}, header '{header}'.");
        // Strings are returned as they are, with no conversion.
        if (typeof(T) == typeof(string))
            return (T)(object)sizValue.Value;
        try
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter.CanConvertFrom(typeof(string)))
            {
                // Invariant culture is used, so a decimal comma such as "1,5" does not parse as
                // 1.5.
                return (T)converter.ConvertFromInvariantString(sizValue.Value);
            }
        }
        catch (Exception ex)
        {
            throw new FormatException(
                $"Value '{sizValue.Value}' for section {section}, header '{header}' " +
                $"is not a valid {typeName}.", ex);
        }
        try
        {
            // Reached only when the converter cannot read strings; it uses the current culture.
            return (T)Convert.ChangeType(sizValue.Value, typeof(T));
        }
        catch (Exception ex)
        {
            throw new FormatException(
                $"Value '{sizValue.Value}' for section {section}, header '{header}' " +
                $"could not be converted to {typeName}.", ex);
        }
    }

    /// <summary>
    /// Each data line picks its own matching mode, so lines within one section can be mapped
    /// differently.
    /// </summary>
    public void SyncDataToHead(int section, List<List<SizHead>> sectionHeads, List<List<SizValue>> sectionData)
    {
        // Build combined headers from all header lines using ordinal matching
        var combinedHeaders = BuildCombinedHeadersOrdinally(sectionHeads);

        // Process each data line
        foreach (var dataLine in sectionData)
        {
            // Check if this section uses ordinal data format (no position information)
            bool useOrdinalFormat = DetectOrdinalFormat(dataLine, sectionHeads);

            if (useOrdinalFormat)
            {
                // Use ordinal matching - ignore positions entirely
                ProcessLineOrdinally(section, dataLine, combinedHeaders);
            }
            else
            {
                // Use position-based matching
                ProcessLineByPosition(section, dataLine, sectionHeads);
            }
        }
    }

    /// <summary>
    /// Detects if a section uses ordinal data format by analyzing header and data positioning
    /// </summary>
    private bool DetectOrdinalFormat(List<SizValue> dataLine, List<List<SizHead>> sectionHeads)
    {
        if (dataLine.Count == 0) return false;

        // Get the position of the first meaningful header (not * headers)
        int firstMeaningfulHeaderStart = GetFirstMeaningfulHeaderStart(sectionHeads);

        // Check if first data value starts very close to the first meaningful header
        // This suggests ordinal format where values are positioned sequentially
        if (dataLine[0].Start > firstMeaningfulHeaderStart + 10)
        {
            return false; // Data is positioned far from headers, likely position-based
        }

        // Check if there are more meaningful headers than data values
        var actualHeaders = sectionHeads
            .Select(line => line.Where(h => !string.IsNullOrWhiteSpace(h.Value) && h.Value.Trim() != "*").ToList())
            .Where(line => line.Count > 0)
            .ToList();

        // If we have one header line with more headers than data values, use ordinal
        if (actualHeaders.Count == 1 && actualHeaders[0].Count > dataLine.Count)
        {
            return true;
        }

        // Collect the headers found by position for each data value
        var valuesWithHeaders = new List<string>();
        foreach (var value in dataLine)
        {
            var positionBasedHeader = GetPositionBasedHeader(value, sectionHeads);
            if (!string.IsNullOrEmpty(positionBasedHeader))
            {
                valuesWithHeaders.Add(positionBasedHeader);
            }
        }

        // If several data values map to the same header by position, use ordinal
        var unmatchedCount = valuesWithHeaders.Count - valuesWithHeaders.Distinct().Count();
        return unmatchedCount > 0;
    }

    private int GetFirstMeaningfulHeaderStart(List<List<SizHead>> sectionHeads)
    {
        foreach (var headerLine in sectionHeads)
        {
            foreach (var header in headerLine)
            {
                if (!string.IsNullOrWhiteSpace(header.Value) && header.Value.Trim() != "*")
                {
                    return header.Start;
                }
            }
        }
        // With no real headers the start is 0, so only values beginning within 10 columns can be
        // ordinal.
        return 0;
    }

    private string GetPositionBasedHeader(SizValue value, List<List<SizHead>> sectionHeads)
    {
        string prefix = string.Empty;
        // Walks the header lines from the bottom up and prepends each upper line, so a result
        // reads top line first, for example "L_Eave Height".
        for (int i = sectionHeads.Count - 1; i >= 0; i--)
        {
            var headerValue = FindHeaderForValue(value, sectionHeads[i]);
            if (!string.IsNullOrEmpty(headerValue))
            {
                prefix = string.IsNullOrEmpty(prefix) ? headerValue : headerValue + " " + prefix;
            }
        }
        // Leading '*' markers are stripped, so "*Wall Id" becomes "Wall Id".
        return prefix.TrimStart('*').Trim();
    }
    /// <summary>
    /// Builds combined headers using ordinal matching - combines whitespace-separated words in order
    /// </summary>
    private List<string> BuildCombinedHeadersOrdinally(List<List<SizHead>> sectionHeads)
    {
        // Filter to only lines with meaningful headers (not empty or just * values)
        var meaningfulHeaderLines = sectionHeads
            .Select(line => line.Where(h => !string.IsNullOrWhiteSpace(h.Value) && h.Value.Trim() != "*").ToList())
            .Where(line => line.Count > 0)
            .ToList();

        if (meaningfulHeaderLines.Count == 0)
            return new List<string>();

        if (meaningfulHeaderLines.Count == 1)
        {
            // Single line - these are the complete headers
            var singleLineHeaders = meaningfulHeaderLines[0].Select(h => h.Value.Trim().TrimStart('*').Trim('-')).ToList();
            // Each header on a single header line is kept separate and matched to a value by index.
            return singleLineHeaders;
        }

        // Multiple lines - need to combine headers from different lines at each ordinal position
        // The line with the most headers determines the structure
        int maxHeaders = meaningfulHeaderLines.Max(l => l.Count);
        var ordinalHeaders = new List<string>();

        for (int ordinal = 0; ordinal < maxHeaders; ordinal++)
        {
            var headerParts = new List<string>();

            // Collect header parts from each line at this ordinal position
            foreach (var headerLine in meaningfulHeaderLines)
            {
                if (ordinal < headerLine.Count)
                {
                    var part = headerLine[ordinal].Value.Trim().TrimStart('*').Trim('-');
                    if (!string.IsNullOrEmpty(part))
                    {
                        headerParts.Add(part);
                    }
                }
            }

            // Combine the parts for this ordinal position
            ordinalHeaders.Add(string.Join(" ", headerParts));
        }

        return ordinalHeaders;
    }

    /// <summary>
    /// Processes a data line using ordinal matching instead of position-based matching
    /// </summary>
    private void ProcessLineOrdinally(int section, List<SizValue> dataLine, List<string> ordinalHeaders)
    {
        // Process each data value sequentially, matching to ordinal headers
        for (int i = 0; i < dataLine.Count; i++)
        {
            var value = dataLine[i];

            // If we have a corresponding header, use it
            if (i < ordinalHeaders.Count)
            {
                value.Section = section;
                // Assigns the header by index; values past the last header are appended to the
                // value added just before.
                value.Header = ordinalHeaders[i];
                Values.Add(value);
            }
            else
            {
                // No more headers - append to previous value if it exists
                var previousValue = Values.LastOrDefault();
                if (previousValue != null)
                {
                    previousValue.Value = previousValue.Value + " " + value.Value;
                }
                // If no previous value, this orphaned value is skipped
            }
        }
    }

    /// <summary>
    /// Position-based processing logic
    /// </summary>
    private void ProcessLineByPosition(int section, List<SizValue> dataLine, List<List<SizHead>> sectionHeads)
    {
        foreach (var value in dataLine)
        {
            // Use the current header and any previous headers to determine the final value
            var fullValue = GetPositionBasedHeader(value, sectionHeads);
            if (!string.IsNullOrEmpty(fullValue))
            {
                value.Section = section;
                value.Header = fullValue;
                Values.Add(value);
            }
            else if (ValuePastHeaders(value, sectionHeads))
            {
                // Merge with the previous value if it exists
                var previousValue = Values.LastOrDefault();
                if (previousValue != null)
                {
                    previousValue.Value = previousValue.Value + " " + value.Value;
                }
                else
                {
                    throw new ArgumentNullException($"Section {section} no header found for {value.Value} at {value.Start}");
                }
            }
            else
            {
                throw new ArgumentNullException($"Section {section} no header found for {value.Value} at {value.Start}");
            }
        }
    }
    private bool ValuePastHeaders(SizValue value, List<List<SizHead>> sectionHeads)
    {
        // Determine the farthest end position among all headers
        int maxHeaderEnd = sectionHeads.Max(x => x.Max(y => y.End));
        // If the value's end is at or beyond that position, it has moved past the headers
        return value.End >= maxHeaderEnd;
    }
    /// <summary>
    /// Finds the most appropriate header for a value based on position matching
    /// </summary>
    /// <param name="value">The value to find a header for</param>
    /// <param name="headers">List of headers to search in</param>
    /// <returns>The matching header value, or empty string if no match found</returns>
    private string FindHeaderForValue(SizValue value, List<SizHead> headers)
    {
        // First try exact position matching with symmetric logic
        int middle = (value.Start + value.End) / 2;
        // Uses integer division for the midpoint. A header matches if it covers either the
        // midpoint or the start column; the first match in list order wins.
        var header = headers.Where(x => (x.Start <= middle && x.End > middle) || 
                                       (x.Start <= value.Start && x.End > value.Start)).FirstOrDefault();
        
        // Handle special cases where positions might be off
        if (header == null && value.Start <= 5)
        {
            // Values in the first 5 columns fall back to whichever header covers column 1.
            middle = 1;
            header = headers.Where(x => x.Start <= middle && x.End > middle).FirstOrDefault();
        }
        
        // FALLBACK: If still no header found, try closest position matching
        if (header == null && headers.Count > 0)
        {
            var valueCenter = (value.Start + value.End) / 2.0;
            SizHead closestHeader = null;
            double closestDistance = double.MaxValue;
            
            foreach (var h in headers)
            {
                if (!string.IsNullOrWhiteSpace(h.Value) && h.Value.Trim() != "*")
                {
                    var headerCenter = (h.Start + h.End) / 2.0;
                    var distance = Math.Abs(valueCenter - headerCenter);
                    
                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        closestHeader = h;
                    }
                }
            }
            
            // Only use closest match if the distance is reasonable (within 1.5x the header width)
            if (closestHeader != null)
            {
                // Header width has a floor of 10, so a narrow header still accepts values up to 15
                // columns from its centre.
                var headerWidth = Math.Max(closestHeader.End - closestHeader.Start, 10);
                var maxAcceptableDistance = headerWidth * 1.5;
                
                if (closestDistance <= maxAcceptableDistance)
                {
                    header = closestHeader;
                }
            }
        }
        
        // Strips surrounding '-' characters so that dashed headers compare as plain text.
        return header?.Value.Trim('-') ?? string.Empty;
    }
    public bool FileExists()
    {
        return System.IO.File.Exists(Path.Combine(JobDirectory, "DESCTRL.IN"));
    }

    public string GetValue(int section, string header)
    {
        // Exact, case-sensitive header match; a miss returns an empty string instead of throwing.
        var value = Values.Where(x => x.Section == section && x.Header == header).FirstOrDefault();
        if (value == null)
            return string.Empty;
        return value.Value;
    }

}
