/*
 * Loads jamb section rows from DS_JAMB.SIZ in a given folder into DsJamb objects, in file order.
 * Read takes the file line by line and ends at the first line that begins with "stop" in any
 * letter case. It skips lines starting with "*" and blank lines, and splits each remaining line
 * into tokens, where single-quoted text counts as one token without its quotes. A line with at
 * least 18 tokens becomes one DsJamb; a shorter line is dropped without error.
 */
using CaltaNia.Models.Siz;
using System.Text.RegularExpressions;

namespace CaltaNia.Services.Siz;

public class DsJambReader
{
    /// <summary>
    /// Same name the jamb writer produces, so a folder written by it can be read back here.
    /// </summary>
    protected static string SizName => "DS_JAMB.SIZ";
    public static IEnumerable<SizModel.DsJamb> Read(string folderPath)
    {
        var fullPath = Path.Combine(folderPath, SizName);
        var jambs = new List<SizModel.DsJamb>();

        // The StreamReader constructor throws if the file or folder is missing, and the using
        // declaration closes the file when Read returns.
        using var reader = new StreamReader(fullPath);
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            // The test ignores case and runs before the "*" check, so "STOP" ends reading but
            // "*stop" is only a comment.
            if (line.ToLower().StartsWith("stop")) break; // Stop reading if "Stop" is encountered

            if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue; // Skip header or comment lines

            // For example, 'J 8' 8.000 3.50 gives ["J 8", "8.000", "3.50"], so quoted text may
            // hold spaces.
            var parts = Regex.Matches(line, @"'([^']*)'|(\S+)")
                             .Cast<Match>()
                             .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                             .ToArray();

            // Tokens past the 18th are ignored.
            if (parts.Length >= 18) // Ensure the line has all required fields
            {
                // A numeric token that fails double.TryParse under the current culture becomes 0
                // and does not reject the line, so "n/a" in the depth column gives Depth 0.
                var jamb = new SizModel.DsJamb
                {
                    Name = parts[0],
                    Depth = double.TryParse(parts[1], out var depth) ? depth : 0,
                    Width = double.TryParse(parts[2], out var width) ? width : 0,
                    Thickness = double.TryParse(parts[3], out var thickness) ? thickness : 0,
                    LipSize = double.TryParse(parts[4], out var lipSize) ? lipSize : 0,
                    FilletRadius = double.TryParse(parts[5], out var filletRadius) ? filletRadius : 0,
                    CrossSectionalArea = double.TryParse(parts[6], out var crossSectionalArea) ? crossSectionalArea : 0,
                    UnitWeight = double.TryParse(parts[7], out var unitWeight) ? unitWeight : 0,
                    MomentOfInertiaX = double.TryParse(parts[8], out var momentOfInertiaX) ? momentOfInertiaX : 0,
                    SectionModulusX = double.TryParse(parts[9], out var sectionModulusX) ? sectionModulusX : 0,
                    RadiusOfGyrationX = double.TryParse(parts[10], out var radiusOfGyrationX) ? radiusOfGyrationX : 0,
                    MomentOfInertiaY = double.TryParse(parts[11], out var momentOfInertiaY) ? momentOfInertiaY : 0,
                    SectionModulusY = double.TryParse(parts[12], out var sectionModulusY) ? sectionModulusY : 0,
                    RadiusOfGyrationY = double.TryParse(parts[13], out var radiusOfGyrationY) ? radiusOfGyrationY : 0,
                    TorsionalConstant = double.TryParse(parts[14], out var torsionalConstant) ? torsionalConstant : 0,
                    WarpingConstant = double.TryParse(parts[15], out var warpingConstant) ? warpingConstant : 0,
                    PolarRadiusOfGyration = double.TryParse(parts[16], out var polarRadiusOfGyration) ? polarRadiusOfGyration : 0,
                    DistanceToShearCenter = double.TryParse(parts[17], out var distanceToShearCenter) ? distanceToShearCenter : 0
                };
                jambs.Add(jamb);
            }
        }

        return jambs;
    }
} 
