/*
 * Reads girt-section rows from DS_RGIRT.SIZ in a folder into DsRgirt objects, in file order.
 * Reading stops at a line beginning with "stop" in any case, and lines starting with "*" and blank
 * lines are skipped. Each remaining line is split into whitespace tokens, with single-quoted text
 * kept whole. Lines with fewer than 14 tokens are dropped, and numbers that fail to parse become
 * 0.
 */
using CaltaNia.Models.Siz;
using System.Text.RegularExpressions;

namespace CaltaNia.Services.Siz;

public class DsRgirtReader
{
    /// <summary>
    /// Matches the girt writer's file name.
    /// </summary>
    protected static string SizName => "DS_RGIRT.SIZ";
    public static IEnumerable<SizModel.DsRgirt> Read(string folderPath)
    {
        var fullPath = Path.Combine(folderPath, SizName);
        var rgirts = new List<SizModel.DsRgirt>();

        // Throws if the file or folder is missing. The file is closed when Read returns.
        using var reader = new StreamReader(fullPath);
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            // The test ignores case and runs before the "*" check.
            if (line.ToLower().StartsWith("stop")) break; // Stop reading on "Stop"

            if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue; // Skip header or comments

            // For example, 'W8X10' 2.96 7.89 gives ["W8X10", "2.96", "7.89"].
            var parts = Regex.Matches(line, @"'([^']*)'|(\S+)")
                             .Cast<Match>()
                             .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                             .ToArray();

            // This is a minimum: extra tokens are ignored, and shorter lines are skipped without
            // error.
            if (parts.Length >= 14) // Expect 14 fields per line
            {
                // Columns follow the writer's header order, size through Ry.
                var rgirt = new SizModel.DsRgirt
                {
                    Size = parts[0],
                    Area = double.TryParse(parts[1], out var area) ? area : 0,
                    Depth = double.TryParse(parts[2], out var depth) ? depth : 0,
                    WebThickness = double.TryParse(parts[3], out var wThk) ? wThk : 0,
                    FlangeWidth = double.TryParse(parts[4], out var fWid) ? fWid : 0,
                    FlangeThickness = double.TryParse(parts[5], out var fThk) ? fThk : 0,
                    UnitWeight = double.TryParse(parts[6], out var uwt) ? uwt : 0,
                    RadiusOfGyration = double.TryParse(parts[7], out var rt) ? rt : 0,
                    MomentOfInertiaX = double.TryParse(parts[8], out var ix) ? ix : 0,
                    SectionModulusX = double.TryParse(parts[9], out var sx) ? sx : 0,
                    RadiusOfGyrationX = double.TryParse(parts[10], out var rx) ? rx : 0,
                    MomentOfInertiaY = double.TryParse(parts[11], out var iy) ? iy : 0,
                    SectionModulusY = double.TryParse(parts[12], out var sy) ? sy : 0,
                    RadiusOfGyrationY = double.TryParse(parts[13], out var ry) ? ry : 0
                };
                rgirts.Add(rgirt);
            }
        }

        return rgirts;
    }
}
