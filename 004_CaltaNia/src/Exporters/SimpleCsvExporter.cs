/*
 * Builds one edge report from four sources: main building edges and gable extensions are read
 * through their typed properties, while door/window and canopy edges arrive as plain objects and
 * are read by reflection. Each edge becomes a CsvEdgeRow with a family, edge type, wall id and
 * source tag, gaps being filled with fixed defaults. Rows are then ordered by a fixed family rank,
 * then wall id, then edge id, and WriteCsvFileAsync writes a text preamble, the CSV table and
 * summary totals. Door base removals are stored with negative length so the totals subtract them.
 */
using System.Diagnostics;
using CaltaNia.Core.Models.Edges;

namespace CaltaNia.Exporters;

/// <summary>
/// Unified CSV exporter for all edge types
/// </summary>
public static class SimpleCsvExporter
{
    /// <summary>
    /// Exports all edges (main building, door/window, canopies, gable extensions) to unified CSV
    /// </summary>
    public static async Task ExportAllEdgesToCsvAsync(
        IEnumerable<MainBuildingEdge> mainEdges,
        IEnumerable<object> doorWindowEdges,
        IEnumerable<object> canopyEdges,
        IEnumerable<GableExtensionForExport> gableEdges,
        string csvPath)
    {
        // Every source is collected into one list first so the later sort can interleave rows from
        // different sources by family.
        var allRows = new List<CsvEdgeRow>();

        // Process main building edges
        foreach (var edge in mainEdges)
        {
            // Family and wall id are derived from the name text, not from the edge's own EdgeType
            // or Zone.
            allRows.Add(new CsvEdgeRow
            {
                EdgeID = edge.EdgeID ?? "Unknown",
                Name = edge.Name ?? "Unknown",
                Zone = edge.Zone ?? "Building",
                Family = DetermineFamily(edge.Name ?? ""),
                EdgeType = edge.EdgeType ?? "Unknown",
                Length = edge.Length,
                HasSoffit = edge.HasSoffit,
                WallId = ExtractWallId(edge.Name ?? ""),
                LengthCalculation = edge.LengthCalculation ?? $"Length: {edge.Length:F2} ft",
                EdgeSource = "MainBuilding"
            });
        }

        // Process door/window edges
        foreach (var edge in doorWindowEdges)
        {
            // Door/window objects need only EdgeID, Name and Length properties; missing ones
            // become "Unknown" or 0.
            var edgeData = ExtractEdgeFromObject(edge);
            var lengthCalc = ExtractLengthCalculationFromObject(edge);
            
            // Check if this is a door base removal edge (simple check)
            if (IsDoorBaseRemovalEdge(edge))
            {
                // Negating the length puts the row into the deduction total rather than the
                // positive total in WriteCsvFileAsync; a source length of 3.5 is written as -3.50.
                allRows.Add(new CsvEdgeRow
                {
                    EdgeID = edgeData.edgeId,
                    Name = edgeData.name,
                    Zone = "Building",
                    Family = "DoorRemoval",
                    EdgeType = "BaseDeduct",
                    Length = -edgeData.length, // Ensure negative for base removals
                    HasSoffit = false,
                    WallId = ExtractWallId(edgeData.name),
                    LengthCalculation = lengthCalc ?? $"Door base removal: -{edgeData.length:F2} ft",
                    EdgeSource = "DoorRemoval"
                });
            }
            else
            {
                // Regular door/window opening perimeter
                allRows.Add(new CsvEdgeRow
                {
                    EdgeID = edgeData.edgeId,
                    Name = edgeData.name,
                    Zone = "Building",
                    Family = DetermineFamily(edgeData.name),
                    EdgeType = "Opening",
                    Length = edgeData.length,
                    HasSoffit = false,
                    WallId = ExtractWallId(edgeData.name),
                    LengthCalculation = lengthCalc ?? $"Opening perimeter: {edgeData.length:F2} ft",
                    EdgeSource = "DoorWindow"
                });
            }
        }

        // Process canopy edges
        foreach (var edge in canopyEdges)
        {
            // Canopy rows always get family "Canopy" whatever their name says, so DetermineFamily
            // is not consulted here.
            var edgeData = ExtractEdgeFromObject(edge);
            var lengthCalc = ExtractLengthCalculationFromObject(edge);
            
            allRows.Add(new CsvEdgeRow
            {
                EdgeID = edgeData.edgeId,
                Name = edgeData.name,
                Zone = "Building",
                Family = "Canopy",
                EdgeType = "Extension",
                Length = edgeData.length,
                HasSoffit = false,
                WallId = ExtractWallId(edgeData.name),
                LengthCalculation = lengthCalc ?? $"Canopy length: {edgeData.length:F2} ft",
                EdgeSource = "Canopy"
            });
        }

        // Process gable extension edges
        foreach (var edge in gableEdges)
        {
            // GableExtensionForExport defaults its strings to empty, so these ?? fallbacks apply
            // only when a property was set to null; an empty value stays empty in the output.
            var lengthCalc = edge.LengthCalculation ?? $"Gable extension: {edge.Length:F2} ft";
            
            allRows.Add(new CsvEdgeRow
            {
                EdgeID = edge.EdgeID ?? "Unknown",
                Name = edge.Name ?? "Unknown",
                Zone = edge.Zone ?? "Building",
                Family = edge.Family ?? "GableExtension",
                EdgeType = edge.EdgeType ?? "Extension",
                Length = edge.Length,
                HasSoffit = edge.HasSoffit,
                WallId = edge.WallId ?? "N/A",
                LengthCalculation = lengthCalc,
                EdgeSource = "GableExtension"
            });
        }

        // Sort by family and then by edge ID for consistent output
        var sortedRows = allRows
            .OrderBy(row => GetFamilySortOrder(row.Family))
            .ThenBy(row => row.WallId)
            .ThenBy(row => row.EdgeID)
            .ToList();

        // Write to CSV
        await WriteCsvFileAsync(sortedRows, csvPath);
    }

    /// <summary>
    /// Check if edge is door base removal edge (simple legacy implementation)
    /// </summary>
    private static bool IsDoorBaseRemovalEdge(object edge)
    {
        // Check if it's a DoorBaseRemovalEdge by type name or properties
        var edgeType = edge.GetType();
        
        // Matching is by type name only, so any class named DoorBaseRemovalEdge qualifies
        // regardless of its namespace.
        if (edgeType.Name == "DoorBaseRemovalEdge")
            return true;
            
        // Check if it has RemovalType property set to BaseDeduct
        var typeProperty = edgeType.GetProperty("RemovalType");
        if (typeProperty != null)
        {
            var typeValue = typeProperty.GetValue(edge);
            // ToString lets RemovalType be either a string or an enum member named BaseDeduct; a
            // null value gives false.
            return typeValue?.ToString() == "BaseDeduct";
        }
        
        return false;
    }
    
    /// <summary>
    /// Extract length calculation from any edge object
    /// </summary>
    private static string? ExtractLengthCalculationFromObject(object edge)
    {
        // Reflection failures are swallowed so one odd object cannot stop the export; the caller
        // then writes its own generated text.
        try
        {
            var edgeType = edge.GetType();
            var lengthCalcProperty = edgeType.GetProperty("LengthCalculation");
            
            if (lengthCalcProperty != null)
            {
                var lengthCalcValue = lengthCalcProperty.GetValue(edge);
                // A property that exists but holds null also returns null, which likewise triggers
                // the caller's generated text.
                return lengthCalcValue?.ToString();
            }
        }
        catch
        {
            // Fallback if property extraction fails
        }
        
        return null; // Will be handled by fallback logic above
    }

    /// <summary>
    /// Extract edge data from door/window or canopy edge objects
    /// </summary>
    private static (string edgeId, string name, double length) ExtractEdgeFromObject(object edge)
    {
        try
        {
            var edgeType = edge.GetType();
            var edgeIdProperty = edgeType.GetProperty("EdgeID");
            var lengthProperty = edgeType.GetProperty("Length");
            var nameProperty = edgeType.GetProperty("Name");
            
            var edgeId = edgeIdProperty?.GetValue(edge)?.ToString() ?? "Unknown";
            var name = nameProperty?.GetValue(edge)?.ToString() ?? "Unknown";
            
            double length = 0.0;
            // Length may be double, float or int, or anything whose ToString parses as a double; a
            // missing or unparseable value leaves 0.
            if (lengthProperty != null)
            {
                var lengthValue = lengthProperty.GetValue(edge);
                if (lengthValue is double d)
                    length = d;
                else if (lengthValue is float f)
                    length = f;
                else if (lengthValue is int i)
                    length = i;
                else if (double.TryParse(lengthValue?.ToString(), out var parsed))
                    length = parsed;
            }
            
            return (edgeId, name, length);
        }
        catch
        {
            // Any exception while reading yields the same defaults as an object with none of the
            // properties.
            return ("Unknown", "Unknown", 0.0);
        }
    }

    /// <summary>
    /// Determines family based on edge name patterns
    /// </summary>
    private static string DetermineFamily(string name)
    {
        if (string.IsNullOrEmpty(name))
            return "Unknown";

        // Checks run in order and the first hit wins, so a name matching several patterns falls
        // into the earlier family: "roof.gableextension" returns Gable, not GableExtension, and a
        // name with both "window" and "door" returns Window.
        var lowerName = name.ToLower();
        
        // Main building roof families
        if (lowerName.Contains("roof.ridge"))
            return "Ridge";
        if (lowerName.Contains("roof.eave"))
            return "Eave";
        if (lowerName.Contains("roof.gable"))
            return "Gable";
        
        // Wall families
        if (lowerName.Contains("wall.base"))
            return "Base";
        if (lowerName.Contains("wall.corner"))
            return "Corner";
        
        // Fascia
        if (lowerName.Contains("fascia.gable") || lowerName.Contains("fascia.rake"))
            return "Fascia";
        
        // Door/window families
        if (lowerName.Contains("window"))
            return "Window";
        // A door name containing "removal" skips this and lands in DoorRemoval only if it contains
        // "doorremoval" or "baseremoval"; "Door.Removal" has neither and becomes Other.
        if (lowerName.Contains("door") && !lowerName.Contains("removal"))
            return "Door";
        if (lowerName.Contains("doorremoval") || lowerName.Contains("baseremoval"))
            return "DoorRemoval";
        
        // Canopy
        if (lowerName.Contains("canopy"))
            return "Canopy";
        
        // Gable extensions
        if (lowerName.Contains("gableextension"))
            return "GableExtension";
            
        return "Other";
    }

    /// <summary>
    /// Extracts wall ID from edge name
    /// </summary>
    private static string ExtractWallId(string name)
    {
        if (string.IsNullOrEmpty(name))
            return "N/A";

        // Look for patterns like "Wall000029" or "Wall000034"
        if (name.Contains(".Wall"))
        {
            // E.g. "Roof.Eave.Wall000029" yields the part "Wall000029" and returns "W000029",
            // keeping the zero padding.
            var parts = name.Split('.');
            var wallPart = parts.FirstOrDefault(p => p.StartsWith("Wall"));
            if (wallPart != null)
            {
                var wallNum = wallPart.Replace("Wall", "");
                return $"W{wallNum}";
            }
        }

        // Look for patterns like "W1-", "W2-" 
        if (name.Contains("W") && (name.Contains("-") || name.Contains(".")))
        {
            // The W test is case-sensitive. E.g. "W1-Door-3" splits into "W1", "Door", "3" and
            // returns "W1"; the part must start with capital W and be at most three characters, so
            // "W123" does not qualify.
            var dashParts = name.Split(['-', '.']);
            var wallPart = dashParts.FirstOrDefault(p => p.StartsWith("W") && p.Length <= 3);
            if (wallPart != null)
                return wallPart;
        }

        return "N/A";
    }

    /// <summary>
    /// Gets sort order for families to keep related items together
    /// </summary>
    private static int GetFamilySortOrder(string family)
    {
        // Families outside this list, including "Other" and "Unknown", share rank 99 and sort
        // after all named families, then by wall id and edge id.
        return family switch
        {
            "Ridge" => 1,
            "Eave" => 2,
            "Gable" => 3,
            "Base" => 4,
            "Corner" => 5,
            "Fascia" => 6,
            "Window" => 7,
            "Door" => 8,
            "DoorRemoval" => 9,
            "Canopy" => 10,
            "GableExtension" => 11,
            _ => 99 // Unknown/Other families go last
        };
    }

    /// <summary>
    /// Writes the CSV file with proper formatting
    /// </summary>
    private static async Task WriteCsvFileAsync(List<CsvEdgeRow> rows, string csvPath)
    {
        // StreamWriter with a path creates the file or overwrites an existing one; the using
        // declaration flushes and closes it when the method returns.
        using var writer = new StreamWriter(csvPath);
        
        // Write unified header comment
        await writer.WriteLineAsync("CaltaNia2 Unified Edge Report");
        // DateTime.Now gives local time, so repeated runs differ in this line even for identical
        // edges.
        await writer.WriteLineAsync($"Generated: {DateTime.Now:MM/dd/yyyy h:mm:ss tt}");
        await writer.WriteLineAsync($"Total Edges: {rows.Count}");
        await writer.WriteLineAsync();
        
        // Edge source breakdown
        var sourceGroups = rows.GroupBy(r => r.EdgeSource)
            .Select(g => $"{g.Key}: {g.Count()} edges").ToList();
        // Counts per EdgeSource follow the order in which each source first appears in the sorted
        // rows, e.g. "MainBuilding: 12 edges, DoorRemoval: 2 edges".
        await writer.WriteLineAsync($"Edge Summary: {string.Join(", ", sourceGroups)}");
        await writer.WriteLineAsync();
        
        // Door Base Removal Summary  
        var doorRemovals = rows.Where(r => r.Family == "DoorRemoval").ToList();
        // This block is skipped when no row has family DoorRemoval; Math.Abs turns the negative
        // lengths back into positive footage.
        if (doorRemovals.Any())
        {
            var totalRemovals = doorRemovals.Sum(r => Math.Abs(r.Length));
            await writer.WriteLineAsync($"Door Base Deductions: {doorRemovals.Count} doors, {totalRemovals:F2} ft total");
            await writer.WriteLineAsync();
        }
        
        // Write CSV header
        await writer.WriteLineAsync("EdgeID,Name,Zone,Family,EdgeType,Length (ft),HasSoffit,WallId,LengthCalculation,EdgeSource");
        
        // Write data rows
        foreach (var row in rows)
        {
            // Name and LengthCalculation are wrapped in double quotes so commas inside them stay
            // in one cell; lengths use two decimals.
            await writer.WriteLineAsync(
                $"{row.EdgeID}," +
                $"\"{row.Name}\",{row.Zone},{row.Family},{row.EdgeType}," +
                $"{row.Length:F2},{row.HasSoffit},{row.WallId}," +
                $"\"{row.LengthCalculation}\",{row.EdgeSource}");
        }
        
        // Write totals row
        await writer.WriteLineAsync();
        await writer.WriteLineAsync("=== SUMMARY STATISTICS ===");
        
        // Calculate summary statistics including deductions
        var positiveRows = rows.Where(r => r.Length >= 0).ToList();
        // Zero-length rows count as positive. Example: lengths 100, 20 and -3 give positive
        // 120.00, deductions 3.00 and net 117.00.
        var negativeRows = rows.Where(r => r.Length < 0).ToList();
        
        var totalPositiveLength = positiveRows.Sum(r => r.Length);
        var totalDeductions = negativeRows.Sum(r => Math.Abs(r.Length));
        var netLength = totalPositiveLength - totalDeductions;
        
        await writer.WriteLineAsync($"Total Positive Length: {totalPositiveLength:F2} ft");
        await writer.WriteLineAsync($"Total Deductions: {totalDeductions:F2} ft");  
        await writer.WriteLineAsync($"Net Length: {netLength:F2} ft");
        
        // Family breakdown
        var familyBreakdown = positiveRows
            .GroupBy(r => r.Family)
            .Select(g => $"{g.Key}: {g.Sum(r => r.Length):F2} ft")
            .ToList();
        // The breakdown uses positive rows only, so DoorRemoval rows with negative lengths do not
        // appear in it.
        await writer.WriteLineAsync($"Family Breakdown: {string.Join(", ", familyBreakdown)}");
    }
}

/// <summary>
/// CSV row model for unified edge export
/// </summary>
internal class CsvEdgeRow
{
    /// <summary>
    /// One output row; every text field starts empty and is filled by ExportAllEdgesToCsvAsync
    /// before writing.
    /// </summary>
    public string EdgeID { get; set; } = "";
    public string Name { get; set; } = "";
    public string Zone { get; set; } = "";
    public string Family { get; set; } = "";
    public string EdgeType { get; set; } = "";
    public double Length { get; set; }
    public bool HasSoffit { get; set; }
    public string WallId { get; set; } = "";
    public string LengthCalculation { get; set; } = "";
    public string EdgeSource { get; set; } = "";
}

/// <summary>
/// Gable extension data for CSV export
/// </summary>
public class GableExtensionForExport
{
    public string EdgeID { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public double Length { get; set; }
    public bool HasSoffit { get; set; }
    public string WallId { get; set; } = string.Empty;
    public string RoofType { get; set; } = string.Empty;
    public string Zone { get; set; } = string.Empty;
    public string Family { get; set; } = string.Empty;
    public string EdgeType { get; set; } = string.Empty;
    public string LengthCalculation { get; set; } = string.Empty;
}
