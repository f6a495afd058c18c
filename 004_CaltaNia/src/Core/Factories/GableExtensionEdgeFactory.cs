using System;
using System.Collections.Generic;
using System.Linq;
using CaltaNia.Core.Models.Edges;
using CaltaNia.Mapping;
using CaltaNia.Models;
using CaltaNia.Core.Services;

namespace CaltaNia.Core.Factories;

/// <summary>
/// Enhanced factory for generating gable extension edges from Type-20 descriptors.
/// Generates properly bound gable overhangs with ridge, eave, rake and wall edges,
/// and validates the critical gable-only roof structure invariant rule.
/// </summary>
public class GableExtensionEdgeFactory : IEdgeFactory<GableExtensionEdge>
{
    private readonly BuildingModel _model;
    private readonly DesCtrlSummary _summary;
    private readonly RakeRunCalculator _rakeCalculator;
    /// <summary>
    /// Only the W1 and W3 keys are ever stored; the left extension maps to W1 and the right to W3.
    /// </summary>
    private readonly Dictionary<string, double> _surface2Extensions;
    private readonly Dictionary<string, double> _surface3Extensions;
    private readonly Dictionary<string, int> _idCounters = new();

    public GableExtensionEdgeFactory(BuildingModel model, DesCtrlSummary summary)
    {
        _model = model ?? throw new ArgumentNullException(nameof(model));
        _summary = summary ?? throw new ArgumentNullException(nameof(summary));
        _rakeCalculator = new RakeRunCalculator(model);
        
        // Load both surface 2 and surface 3 Type-20 descriptors for binding validation
        var gableExtensions = SequentialSectionMapper.MapSequentialSection<GableExtensionData>(_summary, 20);
        
        _surface2Extensions = new Dictionary<string, double>();
        _surface3Extensions = new Dictionary<string, double>();
        
        foreach (var ext in gableExtensions)
        {
            // Descriptors for other surface IDs are ignored. If a surface appears more than once,
            // the last descriptor wins.
            if (ext.SurfaceId == 2)
            {
                _surface2Extensions["W1"] = ext.LeftExtension;
                _surface2Extensions["W3"] = ext.RightExtension;
            }
            else if (ext.SurfaceId == 3)
            {
                _surface3Extensions["W1"] = ext.LeftExtension;
                _surface3Extensions["W3"] = ext.RightExtension;
            }
        }
    }

    /// <summary>
    /// Generates enhanced gable extension edges from bound Type-20 descriptors.
    /// Applies the critical gable-only roof structure invariant rule.
    /// </summary>
    public IEnumerable<GableExtensionEdge> GenerateEdges()
    {
        var edges = new List<GableExtensionEdge>();
        
        // CRITICAL GABLE-ONLY RULE: Validate bindings before generating edges
        if (IsGableRoof())
        {
            ValidateGableBindingRules();
        }
        
        // Generate enhanced gable extensions with proper binding and wall edges
        var allKeys = _surface2Extensions.Keys.Union(_surface3Extensions.Keys).Distinct();
        
        foreach (var wallKey in allKeys)
        {
            var extensionLength = GetBoundExtensionForWall(wallKey);
            // A zero or negative extension on a wall emits nothing for that wall, not even the
            // wall interface edge.
            if (extensionLength > 0)
            {
                var wallEdges = GenerateGableExtensionEdgesForWall(wallKey, extensionLength);
                edges.AddRange(wallEdges);
            }
        }

        return edges;
    }

    /// <summary>
    /// Generates all properly bound gable extension edges for a single wall including:
    /// - Ridge edge
    /// - Eave-up edges (W2/W4)
    /// - Rake edge (along the roof slope)
    /// - Gable extension edge
    /// - Wall interface edge (building rake length)
    /// </summary>
    private IEnumerable<GableExtensionEdge> GenerateGableExtensionEdgesForWall(string wallKey, double extensionLength)
    {
        // 1. RIDGE EXTENSION
        yield return CreateGableExtensionEdge(wallKey, 
            "Ridge", extensionLength, 
            $"GableExt.Ridge.{wallKey}", $"{wallKey}-GableExt.Ridge",
            $"Ridge extension from {wallKey} gable: {extensionLength:F2} ft");

        // 2. EAVE-UP EXTENSIONS (W2/W4 walls) - MIRROR ALGORITHM
        if (wallKey == "W1")
        {
            // Created when generating 'from W1' → mirror on opposite walls
            yield return CreateGableExtensionEdge(wallKey, 
                "Eave", extensionLength, 
                $"GableExt.Eave.W2.{wallKey}", $"W2-GableExt.Eave.From{wallKey}",
                $"Eave extension on W2 from {wallKey} gable: {extensionLength:F2} ft");
                
            yield return CreateGableExtensionEdge(wallKey, 
                "Eave", extensionLength, 
                $"GableExt.Eave.W4.{wallKey}", $"W4-GableExt.Eave.From{wallKey}",
                $"Eave extension on W4 from {wallKey} gable: {extensionLength:F2} ft");
        }
        else if (wallKey == "W3")
        {
            // Created when generating 'from W3' → mirror on opposite walls
            yield return CreateGableExtensionEdge(wallKey, 
                "Eave", extensionLength, 
                $"GableExt.Eave.W2.{wallKey}", $"W2-GableExt.Eave.From{wallKey}",
                $"Eave extension on W2 from {wallKey} gable: {extensionLength:F2} ft");
                
            yield return CreateGableExtensionEdge(wallKey, 
                "Eave", extensionLength, 
                $"GableExt.Eave.W4.{wallKey}", $"W4-GableExt.Eave.From{wallKey}",
                $"Eave extension on W4 from {wallKey} gable: {extensionLength:F2} ft");
        }

        // 3. RAKE EXTENSION (OUT) along the roof slope
        var rakeLength = CalculateRakeExtensionLength(extensionLength);
        yield return CreateGableExtensionEdge(wallKey,
            "Rake", rakeLength,
            $"GableExt.Rake.{wallKey}", $"{wallKey}-GableExt.Rake",
            $"Rake extension (OUT) from {wallKey} gable: {rakeLength:F2} ft");

        // 4. COMPLETE GABLE EXTENSION COMPONENTS (CRITICAL EDGES)
        
        // Complete gable extension
        yield return CreateGableExtensionEdge(wallKey, 
            "Extension", extensionLength, 
            $"GableExt.{wallKey}", $"{wallKey}-GableExtension",
            $"Gable extension at {wallKey}: {extensionLength:F2} ft");
            
        // Gable interface edge (building rake length)
        var buildingRakeLength = GetBuildingRakeLength();
        yield return CreateGableExtensionEdge(wallKey,
            "Wall", buildingRakeLength,
            $"GableExt.Wall.{wallKey}", $"{wallKey}-GableExt.Wall",
            $"Gable extend (IN) at {wallKey} wall interface: {buildingRakeLength:F2} ft (building rake length)");
    }

    /// <summary>
    /// Gets the main building rake length for roof surface 2.
    /// </summary>
    private double GetBuildingRakeLength()
    {
        return _rakeCalculator.CalculateMainBuildingRakeRuns().GetValueOrDefault(2, 0.0);
    }

    /// <summary>
    /// Creates a single gable extension edge with specified properties.
    /// </summary>
    private GableExtensionEdge CreateGableExtensionEdge(string wallKey, string edgeType, double length,
        string edgeId, string name, string calculation)
    {
        var counter = _idCounters.GetValueOrDefault(edgeId, 0) + 1;
        _idCounters[edgeId] = counter;

        // Only W1 and W3 ever reach this method, so the surface ID is 2 in practice.
        var surfaceId = (wallKey == "W1" || wallKey == "W3") ? 2 : 0; // Gable extensions are roof-adjacent

        return new GableExtensionEdge
        {
            EdgeID = $"{edgeId}.{counter:D3}",
            Name = name,
            Length = length,
            LengthCalculation = calculation,
            SurfaceId = surfaceId,
            ExtensionType = "type20",
            LeftExtension = wallKey == "W1" ? length : 0.0,
            RightExtension = wallKey == "W3" ? length : 0.0,
            Metadata = CreateGableExtensionMetadata(wallKey, edgeType)
        };
    }

    /// <summary>
    /// Gets the bound extension length for the specified wall from surface 2 descriptors.
    /// </summary>
    private double GetBoundExtensionForWall(string wallKey)
    {
        // Surface 2 provides complete gable extension data (both left and right)
        // Surface 3 data is validated to match but not used for edge generation
        return _surface2Extensions.GetValueOrDefault(wallKey, 0.0);
    }

    /// <summary>
    /// Calculates the rake extension length using roof pitch and horizontal extension.
    /// </summary>
    private double CalculateRakeExtensionLength(double extensionLength)
    {
        // The pitch always comes from the left roof slope, even on an asymmetric gable.
        var roofPitch = System.Math.Atan(_model.LeftRoofSlope / 12.0);
        return extensionLength / System.Math.Cos(roofPitch); // Simplified calculation
    }

    /// <summary>
    /// CRITICAL GABLE-ONLY ROOF STRUCTURE INVARIANT RULE
    /// Validates that for every gable roof, surface 2 extension equals surface 3 extension
    /// within tolerance, enforcing the bound gable overhang rule.
    /// </summary>
    private void ValidateGableBindingRules()
    {
        // Differences up to 0.001 ft pass. A wall that is present on one surface only is compared
        // against 0, so a one-sided extension larger than the tolerance throws.
        const double tolerance = 1e-3;
        
        var allKeys = _surface2Extensions.Keys.Union(_surface3Extensions.Keys);
        foreach (var wallKey in allKeys)
        {
            var surface2Length = _surface2Extensions.GetValueOrDefault(wallKey, 0.0);
            var surface3Length = _surface3Extensions.GetValueOrDefault(wallKey, 0.0);
            
            if (Math.Abs(surface2Length - surface3Length) > tolerance)
            {
                // The throw aborts the whole GenerateEdges call, so no partial list of edges is
                // returned.
                throw new InvalidOperationException(
                    $"Gable binding rule violation at {wallKey}: " +
                    $"Surface 2 extension ({surface2Length:F4}) must equal " +
                    $"Surface 3 extension ({surface3Length:F4}) for gable roofs");
            }
        }
    }

    /// <summary>
    /// Determines if this is a gable roof structure.
    /// </summary>
    private bool IsGableRoof()
    {
        return _model.RoofType == RoofKind.SymGable || _model.RoofType == RoofKind.AsymGable;
    }

    /// <summary>
    /// Creates enhanced metadata for gable extension edges.
    /// </summary>
    private Dictionary<string, object> CreateGableExtensionMetadata(string wallKey, string edgeType)
    {
        return new Dictionary<string, object>
        {
            { "EdgeCategory", "GableExtension" },
            { "WallKey", wallKey },
            { "ExtensionType", edgeType },
            { "RoofType", _model.RoofType },
            { "GenerationMethod", "Enhanced" },
            { "BindingRulesValidated", IsGableRoof() },
            { "SoffitIncluded", "False" },
            { "WallEdgeIncluded", "True" }
        };
    }
}
