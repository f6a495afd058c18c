/*
 * Holds one part row of an assembly and turns the numbered CoordX/CoordY entries in the inherited
 * Properties dictionary into a closed outline in millimetres. The outline is built on first access
 * to Coords and then cached, so later changes to Properties do not reach it. RevisedLength falls
 * back to Length until a value is set.
 */
using CaltaNia.Extensions;
using CaltaNia.Utilities;
using System.Globalization;

namespace CaltaNia.Models.Assemblies;

public class ComponentPart : AssemblyPartBase
{
    private double? _revisedLength; // nullable backing field

    public string? PartId { get; set; }
    public string? AssemblyId { get; set; }
    public string? Mark { get; set; }
    public int? Quantity { get; set; }
    public string? Type { get; set; }
    public double? Width { get; set; }
    public double? Width1 { get; set; }
    public double? Width2 { get; set; }
    public double? Thickness { get; set; }
    public double? Length { get; set; }

    // This setter/getter must stay nullable
    public double? RevisedLength
    {
        // Returns Length while no revision is stored; assigning null restores that fallback.
        get => _revisedLength ?? Length;
        set => _revisedLength = value;
    }

    public double RevisedWeightKg { get; set; }

    public double? WeightLb
    {
        // Computed from WeightKg on each read by dividing by kilograms per pound; null when
        // WeightKg is null.
        get => WeightKg / 0.45359237;
        set => _weightLb = value;
    }

    public double? WeightKg { get; set; }
    public int? HoleLocation1 { get; set; }
    public double HoleDiameter1 { get; set; }
    public double HoleGage1 { get; set; }
    public string? PlateId { get; set; }
    public string? PlateNo { get; set; }
    public double PlateSurfaceArea { get; set; }
    public string? EMark { get; set; }
    public string? Description { get; set; }
    public string? StandardItem { get; set; }
    public string? Error { get; set; }
    private double? _weightLb; // backing field

    // Lazily built from the CoordX/CoordY properties.
    private IList<Core.Models.Coord>? _coords;
    public IList<Core.Models.Coord> Coords => _coords ??= BuildCoords();

    private IList<Core.Models.Coord> BuildCoords()
    {
        // Pairs each CoordX key with its numeric suffix and sorts by that number, so CoordX10
        // follows CoordX2 rather than coming before it as it would in text order.
        var indices = Properties
            .Where(kvp => kvp.Key.StartsWith("CoordX", StringComparison.Ordinal))
            .Select(kvp =>
            {
                var suffix = kvp.Key[("CoordX".Length)..];
                // NumberStyles.None rejects signs, spaces and an empty suffix, so a bare CoordX
                // key throws.
                if (!int.TryParse(suffix, NumberStyles.None, CultureInfo.InvariantCulture, out var n))
                {
                    throw new InvalidOperationException(
                    $"Malformed coordinate key {kvp.Key} on part {PartId}.");
                }

                return (n, kvp.Value);
            })
            .OrderBy(t => t.n)
            .ToList();

        // With no coordinates the part gets an empty fixed-size list instead of an exception.
        if (indices.Count == 0)
        {
            return Array.Empty<CaltaNia.Core.Models.Coord>();
        }
        List<CaltaNia.Core.Models.Coord> points = new List<CaltaNia.Core.Models.Coord>(indices.Count);

        foreach (var (index, rawX) in indices)
        {
            var yKey = $"CoordY{index}";
            // Every X index needs a matching Y, while a CoordY key with no matching X is never
            // read.
            if (!Properties.TryGetValue(yKey, out var rawY))
            {
                throw new InvalidOperationException(
                $"Missing {yKey} for part {PartId}.");
            }

            // Source values are in inches; coordinates are stored in millimetres.
            if (!double.TryParse(rawX, NumberStyles.Float,
                CultureInfo.InvariantCulture, out var xIn)
                || !double.TryParse(rawY, NumberStyles.Float,
                CultureInfo.InvariantCulture, out var yIn))
            {
                throw new InvalidOperationException(
                $"Non-numeric coordinate at index {index} on part {PartId}.");
            }

            // For example, CoordX1 = 2 becomes 50.8 mm.
            points.Add(new CaltaNia.Core.Models.Coord(xIn * 25.4, yIn * 25.4));
        }
        // Each point is compared with its predecessor in the unfiltered list, so a run of repeated
        // points collapses to its first point.
        points = [.. points.WhereIndexed((p, i) => i == 0 || !MathUtils.ArePointsEqual(p, points[i - 1]))];

        // Closes the ring by appending the first point when it differs from the last.
        if (points.Count > 0 && !MathUtils.ArePointsEqual(points[0], points[^1]))
        {
            points.Add(points[0]);
        }

        return points;
    }
}
