using System;
using System.Collections.Generic;
using System.Linq;
using CaltaNia.Core.Models.Edges;
using CaltaNia.Core.Services;
using CaltaNia.Mapping;
using CaltaNia.Models;

namespace CaltaNia.Core.Factories;

/// <summary>
/// Factory for generating canopy edges from 2D canopy geometry only.
/// Wall canopies use Type-44 descriptors, eave canopies use Type-29 descriptors.
/// 
/// IMPORTANT: Canopies are generated from 2D descriptors only, NOT as separate 3D members.
/// This factory creates the architectural modifications to the base walls and roof.
/// </summary>
public class CanopyEdgeFactory : IEdgeFactory<CanopyEdge>
{
    /// <summary>
    /// Model and summary are required; the constructor rejects null for either.
    /// </summary>
    private readonly BuildingModel _model;
    private readonly DesCtrlSummary _summary;
    private readonly RakeRunCalculator _rakeCalculator;
    /// <summary>
    /// Keyed by the base ID string; shared by every edge kind this factory makes.
    /// </summary>
    private readonly Dictionary<string, int> _idCounters = new();

    public CanopyEdgeFactory(BuildingModel model, DesCtrlSummary summary)
    {
        _model = model ?? throw new ArgumentNullException(nameof(model));
        _summary = summary ?? throw new ArgumentNullException(nameof(summary));
        _rakeCalculator = new RakeRunCalculator(model);
    }

    /// <summary>
    /// Generates canopy edges from Type-29 (Eave Extensions) and Type-44 (Wall Canopies) descriptors.
    /// All canopies are generated from 2D geometry descriptors, not as separate 3D members.
    /// </summary>
    public IEnumerable<CanopyEdge> GenerateEdges()
    {
        // The two lazy generators are drained here, in this order, so counters and the order of
        // edges are fixed once GenerateEdges returns.
        var edges = new List<CanopyEdge>();

        // Generate eave canopy edges from Type-29 descriptors
        edges.AddRange(GenerateType29Edges());

        // Generate wall canopy edges from Type-44 descriptors
        edges.AddRange(GenerateType44Edges());

        return edges;
    }

    /// <summary>
    /// Generates eave canopy edges from Type-29 (Eave Extension) descriptors.
    /// Type-29 defines horizontal eave extensions from the main building.
    /// </summary>
    private IEnumerable<CanopyEdge> GenerateType29Edges()
    {
        // Eave extensions are emitted before wall canopies, so Type-29 edges always come first in
        // the result.
        var eaveExtensions = SequentialSectionMapper.MapSequentialSection<EaveExtensionData>(_summary, 29);
        
        foreach (var extension in eaveExtensions)
        {
            // Create eave canopy edges that extend from the base wall
            var canopyEdges = CreateCanopyEdgeSet(
                extension.WallId,
                CanopyType.Type29,
                extension.BayStart,
                extension.BayEnd,
                extension.Width,
                0, // Eave extensions have zero height
                extension.Slope,
                extension.PurlExtendStart,
                extension.PurlExtendEnd);

            foreach (var edge in canopyEdges)
            {
                yield return edge;
            }
        }
    }

    /// <summary>
    /// Generates wall canopy edges from Type-44 (Wall Canopy) descriptors.
    /// Type-44 defines canopies that attach to and extend from walls.
    /// </summary>
    private IEnumerable<CanopyEdge> GenerateType44Edges()
    {
        var wallCanopies = SequentialSectionMapper.MapSequentialSection<WallCanopyData>(_summary, 44);
        
        foreach (var canopy in wallCanopies)
        {
            // Create wall canopy edges that extend from the specified wall
            var canopyEdges = CreateCanopyEdgeSet(
                canopy.WallId,
                CanopyType.Type44,
                canopy.BayStart,
                canopy.BayEnd,
                canopy.Width,
                canopy.Height,
                canopy.Slope,
                canopy.PurlExtendStart,
                canopy.PurlExtendEnd);

            foreach (var edge in canopyEdges)
            {
                yield return edge;
            }
        }
    }

    /// <summary>
    /// Creates the complete set of canopy edges for a canopy descriptor.
    /// 
    /// WALL/EAVE EDGES (bay-span based):
    /// Edge = (Bay span length) + (Purl Extension Start) + (Purl Extension End)
    /// 
    /// RAKE EDGES (one for each side):
    /// Calculated by the rake run calculator from the canopy width and slope.
    /// </summary>
    private IEnumerable<CanopyEdge> CreateCanopyEdgeSet(
        int wallId,
        CanopyType canopyType,
        int startBay,
        int endBay,
        double width,
        double height,
        double slope,
        double purlStart,
        double purlEnd)
    {
        // Calculate bay positions
        var bayPositions = CalculateBayPositions(wallId);
        // Bay numbers are 1-based and index the boundary list, so bay 1 maps to position 0 and bay
        // N to the start of the Nth bay. An out-of-range or non-positive start bay falls back to
        // the wall start.
        var startPos = startBay > 0 && startBay <= bayPositions.Count ? bayPositions[startBay - 1] : 0;
        // An out-of-range end bay collapses the span to the start position, giving a zero bay
        // span, so the wall and eave edges then carry only the purlin extensions.
        var endPos = endBay > 0 && endBay <= bayPositions.Count ? bayPositions[endBay - 1] : startPos;

        // Bay-span based calculation for wall edges
        var baySpanLength = Math.Abs(endPos - startPos);
        // Example: bays at 0, 25, 50, start bay 1 and end bay 3 give a span of 50; with purlin
        // extensions of 1.5 and 1.5 the wall and eave edges are each 53 ft.
        var wallEaveLength = baySpanLength + purlStart + purlEnd;
        
        // Rake length: single width only (hypotenuse)
        var rakeLength = _rakeCalculator.CalculateCanopyRakeRun(width, slope);

        // Create all four edges

        // Wall canopy edge (bay-span + purl extensions)
        yield return CreateCanopyEdge(wallId, canopyType, startBay, endBay, width, height, slope,
            purlStart, purlEnd, startPos, endPos, "Wall", wallEaveLength,
            $"Canopy wall edge: bay span {baySpanLength:F2} + extensions {purlStart:F2} + {purlEnd:F2} = {wallEaveLength:F2} ft");

        // Eave canopy edge (bay-span + purl extensions)
        yield return CreateCanopyEdge(wallId, canopyType, startBay, endBay, width, height, slope,
            purlStart, purlEnd, startPos, endPos, "Eave", wallEaveLength,
            $"Canopy eave edge: bay span {baySpanLength:F2} + extensions {purlStart:F2} + {purlEnd:F2} = {wallEaveLength:F2} ft");

        // Left rake edge (width-based hypotenuse)
        yield return CreateCanopyEdge(wallId, canopyType, startBay, endBay, width, height, slope,
            purlStart, purlEnd, startPos, endPos, "RakeLeft", rakeLength,
            $"Canopy left rake: width {width:F2} ft, slope {slope}:12 = {rakeLength:F2} ft (single point math)");

        // Right rake edge (width-based hypotenuse)
        yield return CreateCanopyEdge(wallId, canopyType, startBay, endBay, width, height, slope,
            purlStart, purlEnd, startPos, endPos, "RakeRight", rakeLength,
            $"Canopy right rake: width {width:F2} ft, slope {slope}:12 = {rakeLength:F2} ft (single point math)");
    }

    /// <summary>
    /// Creates a single canopy edge with all properties and metadata.
    /// </summary>
    private CanopyEdge CreateCanopyEdge(
        int wallId,
        CanopyType canopyType,
        int startBay,
        int endBay,
        double width,
        double height,
        double slope,
        double purlStart,
        double purlEnd,
        double startPos,
        double endPos,
        string edgeType,
        double length,
        string calculation)
    {
        var baseKey = $"Canopy.{canopyType}.W{wallId}.{edgeType}";
        // Counters are kept per canopy type, wall and edge type, so each descriptor on the same
        // wall gets the next suffix (.001, .002, ...). The counters live for the life of the
        // factory, so calling GenerateEdges twice keeps numbering on rather than restarting.
        var counter = _idCounters.GetValueOrDefault(baseKey, 0) + 1;
        _idCounters[baseKey] = counter;

        return new CanopyEdge
        {
            EdgeID = $"{baseKey}.{counter:D3}",
            Name = $"W{wallId}-Canopy.{canopyType}.{edgeType}.Bay{startBay}-{endBay}",
            WallId = wallId,
            CanopyType = canopyType,
            StartBay = startBay,
            EndBay = endBay,
            Width = width,
            Height = height,
            Slope = slope,
            PurlExtendStart = purlStart,
            PurlExtendEnd = purlEnd,
            StartPosition = startPos,
            EndPosition = endPos,
            Length = length,
            LengthCalculation = calculation,
            CanopyFamily = "Canopy",
            CanopyEdgeType = edgeType,
            Metadata = CreateCanopyMetadata(wallId, canopyType, edgeType)
        };
    }

    /// <summary>
    /// Calculates cumulative bay positions for a wall (feet from wall start).
    /// </summary>
    private List<double> CalculateBayPositions(int wallId)
    {
        var bays = _model.GetBaysForWall(wallId);
        // The list starts with 0 and adds one boundary per bay, so it holds one more entry than
        // there are bays. Each bay group is expanded by its Quantity, so widths 25×2 then 30×1
        // give 0, 25, 50, 80.
        var positions = new List<double> { 0 };
        var cumulative = 0.0;

        foreach (var bay in bays)
        {
            for (int i = 0; i < bay.Quantity; i++)
            {
                cumulative += bay.Width;
                positions.Add(cumulative);
            }
        }

        return positions;
    }



    /// <summary>
    /// Creates standardized metadata for canopy edges.
    /// </summary>
    private static Dictionary<string, object> CreateCanopyMetadata(int wallId, CanopyType canopyType, string edgeType)
    {
        return new Dictionary<string, object>
        {
            { "EdgeCategory", "Canopy" },
            { "WallId", wallId },
            { "CanopyType", canopyType },
            { "EdgeType", edgeType },
            { "CalculationMethod", edgeType.Contains("Rake") ? "SinglePointMath" : "BaySpanPlusExtensions" }
        };
    }
}
