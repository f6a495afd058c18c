/*
 * Loads panel rows from DS_PANEL.SIZ in a folder, following the same line rules as the jamb
 * reader. Reading stops at a line beginning with "stop" in any case, and lines starting with "*"
 * and blank lines are skipped. Each remaining line is split into whitespace tokens, with
 * single-quoted text kept as one token, and only lines with at least 25 tokens are kept. The type,
 * panel part and both closure parts are copied as text. Gage is an integer and every other column
 * a double, and any of these becomes 0 when it does not parse.
 */
using CaltaNia.Models.Siz;
using System.Text.RegularExpressions;

namespace CaltaNia.Services.Siz;

public class DsPanelReader
{
    /// <summary>
    /// Matches the panel writer's file name, so written files read back here.
    /// </summary>
    protected static string SizName => "DS_PANEL.SIZ";
    public static IEnumerable<SizModel.DsPanel> Read(string folderPath)
    {
        var fullPath = Path.Combine(folderPath, SizName);
        var panels = new List<SizModel.DsPanel>();

        // Throws if the file or folder is missing. The file is closed when Read returns.
        using var reader = new StreamReader(fullPath);
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            // Checked before the comment test, so a line like "*Stop" does not end reading.
            if (line.ToLower().StartsWith("stop")) break;

            if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

            // For example, 'PBR' 26 0.950 gives ["PBR", "26", "0.950"], with the quotes removed
            // and any spaces inside them kept.
            var parts = Regex.Matches(line, @"'([^']*)'|(\S+)")
                             .Cast<Match>()
                             .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                             .ToArray();

            // Lines with fewer columns are skipped without error, and columns past the 25th are
            // ignored.
            if (parts.Length >= 25)
            {
                // Gage uses int.TryParse, so a value written as "26.0" fails and becomes 0, which
                // the panel writer then always comments out. A quoted empty token '' yields an
                // empty string for a text column.
                var panel = new SizModel.DsPanel
                {
                    Type = parts[0],
                    Gage = int.TryParse(parts[1], out var gage) ? gage : 0,
                    Weight = double.TryParse(parts[2], out var weight) ? weight : 0,
                    YieldStrength = double.TryParse(parts[3], out var yieldStrength) ? yieldStrength : 0,
                    MomentOfInertia = double.TryParse(parts[4], out var momentOfInertia) ? momentOfInertia : 0,
                    AllowableMomentTension = double.TryParse(parts[5], out var allowableMomentTension) ? allowableMomentTension : 0,
                    AllowableMomentCompression = double.TryParse(parts[6], out var allowableMomentCompression) ? allowableMomentCompression : 0,
                    NetCoverageWidth = double.TryParse(parts[7], out var netCoverageWidth) ? netCoverageWidth : 0,
                    PanelPartName = parts[8],
                    OutsideClosurePart = parts[9],
                    OutsideClosureWeight = double.TryParse(parts[10], out var outsideClosureWeight) ? outsideClosureWeight : 0,
                    InsideClosurePart = parts[11],
                    InsideClosureWeight = double.TryParse(parts[12], out var insideClosureWeight) ? insideClosureWeight : 0,
                    DiaphragmStrength = double.TryParse(parts[13], out var diaphragmStrength) ? diaphragmStrength : 0,
                    RibDepth = double.TryParse(parts[14], out var ribDepth) ? ribDepth : 0,
                    RibSpacing = double.TryParse(parts[15], out var ribSpacing) ? ribSpacing : 0,
                    EndWallStartDimMin = double.TryParse(parts[16], out var endWallStartDimMin) ? endWallStartDimMin : 0,
                    EndWallStartDimMax = double.TryParse(parts[17], out var endWallStartDimMax) ? endWallStartDimMax : 0,
                    EndWallStartDimDM = double.TryParse(parts[18], out var endWallStartDimDM) ? endWallStartDimDM : 0,
                    SideWallStartDimMin = double.TryParse(parts[19], out var sideWallStartDimMin) ? sideWallStartDimMin : 0,
                    SideWallStartDimMax = double.TryParse(parts[20], out var sideWallStartDimMax) ? sideWallStartDimMax : 0,
                    SideWallStartDimDM = double.TryParse(parts[21], out var sideWallStartDimDM) ? sideWallStartDimDM : 0,
                    RoofStartDimMin = double.TryParse(parts[22], out var roofStartDimMin) ? roofStartDimMin : 0,
                    RoofStartDimMax = double.TryParse(parts[23], out var roofStartDimMax) ? roofStartDimMax : 0,
                    RoofStartDimDM = double.TryParse(parts[24], out var roofStartDimDM) ? roofStartDimDM : 0
                };
                // Panels are added in file order.
                panels.Add(panel);
            }
        }

        return panels;
    }
}
