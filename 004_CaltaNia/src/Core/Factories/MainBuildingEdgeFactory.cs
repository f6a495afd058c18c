using CaltaNia.Core.Models.Edges;
using CaltaNia.Models;

namespace CaltaNia.Core.Factories
{
    /// <summary>
    /// Factory for creating MainBuildingEdges from BuildingModel
    /// Edges represent single inherent roof and wall lines of the building geometry
    /// </summary>
    public class MainBuildingEdgeFactory : IEdgeFactory<MainBuildingEdge>
    {
        /// <summary>
        /// Edges only read the model; lengths are taken from it each time an edge is built, so
        /// values reflect the model at generation time.
        /// </summary>
        private readonly BuildingModel _model;
        private readonly IGeometryCalculator _calculator;
        private readonly Core.Services.RakeRunCalculator _rakeCalculator;
        private readonly DesCtrlSummary _summary;
        /// <summary>
        /// Running count per ID prefix, so each family gets its own sequence (.001, .002, ...); the
        /// counts persist across calls, so calling GenerateEdges twice yields IDs from .010 onward
        /// rather than repeating.
        /// </summary>
        private readonly Dictionary<string, int> _idCounters = new Dictionary<string, int>();

        public MainBuildingEdgeFactory(BuildingModel model, DesCtrlSummary summary, IGeometryCalculator? calculator = null)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            // When no calculator is passed, a GeometryCalculator is made so the base perimeter
            // uses the deduction logic instead of the plain 2 × (width + length) fallback.
            _calculator = calculator ?? new Core.Services.GeometryCalculator(model);
            _summary = summary ?? throw new ArgumentNullException(nameof(summary));
            _rakeCalculator = new Core.Services.RakeRunCalculator(model);
        }

        /// <summary>
        /// Order matters for IDs only within a prefix; roof, wall and rake prefixes differ, so
        /// reordering the groups does not change any EdgeID.
        /// </summary>
        public IEnumerable<MainBuildingEdge> GenerateEdges()
        {
            var edges = new List<MainBuildingEdge>();

            // Generate roof line edges - single inherent lines from profile definition
            edges.AddRange(GenerateRoofEdges());
            
            // Generate wall edges
            edges.AddRange(GenerateWallEdges());
            
            // Generate rake edges - pure geometry calculations
            edges.AddRange(GenerateRakeEdges());
            
            return edges;
        }

        private IEnumerable<MainBuildingEdge> GenerateRoofEdges()
        {
            // Ridge - single horizontal line at peak
            yield return CreateEdge("BldMain", "Roof", "Ridge", "BldMain.Roof.Ridge");

            // Eave edges - horizontal lines at roof/wall intersections
            yield return CreateEdge("BldMain", "Roof", "Eave", "BldMain.Roof.Eave.Wall2", wallId: 2);
            // Eaves sit on walls 2 and 4 and gables on walls 1 and 3; both eaves share the prefix
            // BldMain.Roof.Eave, so Wall2 becomes .001 and Wall4 .002.
            yield return CreateEdge("BldMain", "Roof", "Eave", "BldMain.Roof.Eave.Wall4", wallId: 4);

            // Gable edges - diagonal lines from eave to ridge on side walls
            yield return CreateEdge("BldMain", "Roof", "Gable", "BldMain.Roof.Gable.Wall1", wallId: 1);
            yield return CreateEdge("BldMain", "Roof", "Gable", "BldMain.Roof.Gable.Wall3", wallId: 3);
        }

        private IEnumerable<MainBuildingEdge> GenerateWallEdges()
        {
            // Base perimeter - horizontal line at foundation level
            yield return CreateEdge("BldMain", "Wall", "Base", "BldMain.Wall.Base");

            // Wall corner edges - vertical columns at each corner (wall height)
            for (int wallId = 1; wallId <= 4; wallId++)
            {
                // All four corners take LeftEaveHeight as their length, even where the right eave
                // height could differ.
                yield return CreateEdge("BldMain", "Wall", "Corner", $"BldMain.Wall.Corner.Wall{wallId}", wallId: wallId);
            }
        }

        private IEnumerable<MainBuildingEdge> GenerateRakeEdges()
        {
            // Rake edges come from the rake calculator; their count and wall/surface IDs depend on
            // the roof type there.
            var rakeEdges = _rakeCalculator.GetMainBuildingRakeEdges();
            
            foreach (var rakeInfo in rakeEdges)
            {
                var rakeEdge = CreateRakeEdge(rakeInfo);
                yield return rakeEdge;
            }
        }

        private MainBuildingEdge CreateRakeEdge(RakeEdgeInfo rakeInfo)
        {
            var prefix = "BldMain.Fascia.Rake";
            // All rakes share one prefix regardless of wall, so numbering follows the order the
            // calculator returns them.
            var count = _idCounters.GetValueOrDefault(prefix, 0) + 1;
            _idCounters[prefix] = count;

            var edgeId = $"{prefix}.{count:D3}";
            var name = $"BldMain.Fascia.Rake.{rakeInfo.WallId}.Surface{rakeInfo.SurfaceId}";

            var length = rakeInfo.Length;
            var lengthCalculation = GenerateRakeCalculationDescription(rakeInfo);

            return new MainBuildingEdge
            {
                EdgeID = edgeId,
                Name = name,
                Zone = "BldMain",
                Family = "Fascia",
                EdgeType = "Rake",
                Length = length,
                LengthCalculation = lengthCalculation,
                WallId = int.Parse(rakeInfo.WallId.Replace("W", "")), // Extract 2 from "W2"
                Surfaces = new List<string> { $"Surface{rakeInfo.SurfaceId}" },
                HasSoffit = false, // Rake edges don't have soffit
                Metadata = CreateRakeMetadata(rakeInfo)
            };
        }

        /// <summary>
        /// Create metadata specific to rake edges
        /// </summary>
        private Dictionary<string, object> CreateRakeMetadata(RakeEdgeInfo rakeInfo)
        {
            // IncludesExtensions is stored here as the string "False", whereas CreateMetadata
            // stores a bool, so readers must handle both.
            return new Dictionary<string, object>
            {
                ["EdgeCategory"] = "Rake",
                ["WallId"] = rakeInfo.WallId,
                ["SurfaceId"] = rakeInfo.SurfaceId,
                ["RoofType"] = _model.RoofType,
                ["CalculationMethod"] = "SinglePointMath",
                ["GeometryType"] = "Pure",
                ["IncludesExtensions"] = "False"
            };
        }

        /// <summary>
        /// Generate description of rake calculation for database storage
        /// Provides transparency about how rake length was calculated
        /// </summary>
        private string GenerateRakeCalculationDescription(RakeEdgeInfo rakeInfo)
        {
            // Run lengths are recalculated on every rake edge; the lookup throws if SurfaceId has
            // no entry in the returned runs.
            var rakeRuns = _rakeCalculator.CalculateMainBuildingRakeRuns();
            var rakeRun = rakeRuns[rakeInfo.SurfaceId];

            // For AsymGable the run on Surface 3 is the rest of the width, e.g. width 40, peak
            // offset 15 gives a 25 ft run; the fallback text covers surfaces or roof types not
            // listed.
            return _model.RoofType switch
            {
                RoofKind.SymGable =>
                    $"SymGable rake: run {_model.BuildingWidth / 2:F2} ft, slope {_model.LeftRoofSlope}:12 = {rakeRun:F2} ft",
                RoofKind.AsymGable when rakeInfo.SurfaceId == 2 =>
                    $"AsymGable Surface 2 rake: run {_model.PeakOffset:F2} ft, slope {_model.LeftRoofSlope}:12 = {rakeRun:F2} ft",
                RoofKind.AsymGable when rakeInfo.SurfaceId == 3 =>
                    $"AsymGable Surface 3 rake: run {_model.BuildingWidth - _model.PeakOffset:F2} ft, slope {_model.RightRoofSlope}:12 = {rakeRun:F2} ft",
                RoofKind.SingleSlopeLeft =>
                    $"SingleSlope rake: run {_model.BuildingWidth:F2} ft, slope {_model.LeftRoofSlope}:12 = {rakeRun:F2} ft",
                RoofKind.SingleSlopeRight =>
                    $"SingleSlope rake: run {_model.BuildingWidth:F2} ft, slope {_model.RightRoofSlope}:12 = {rakeRun:F2} ft",
                _ =>
                    $"Rake length: {rakeRun:F2} ft"
            };
        }

        /// <summary>
        /// The ID is assigned before length so that each call advances the counter exactly once,
        /// even if a length computation returns 0 for an unknown type.
        /// </summary>
        private MainBuildingEdge CreateEdge(string zone, string family, string edgeType, string name, int? wallId = null)
        {
            var prefix = $"{zone}.{family}.{edgeType}";
            var count = _idCounters.GetValueOrDefault(prefix, 0) + 1;
            _idCounters[prefix] = count;

            var edgeId = $"{prefix}.{count:D3}";

            var edge = new MainBuildingEdge
            {
                EdgeID = edgeId,
                Name = name,
                Zone = zone,
                Family = family,
                EdgeType = edgeType,
                WallId = wallId,
                Surfaces = GetSurfaces(edgeType),
                HasSoffit = edgeType == "Eave", // Eave roof edges have soffit below
                Metadata = CreateMetadata(wallId)
            };

            // Pure geometry calculations - no extensions
            var length = CalculatePureGeometryLength(edge);
            // The description is given a copy of the edge that already carries the computed
            // length, so Gable and the fallback Base text print it.
            var lengthCalculation = GetPureGeometryDescription(edge with { Length = length });

            // Records are immutable, so Length and LengthCalculation are attached through a copy
            // with the with expression.
            return edge with { Length = length, LengthCalculation = lengthCalculation };
        }

        /// <summary>
        /// Calculate pure geometry length by edge type - NO EXTENSIONS APPLIED
        /// </summary>
        private double CalculatePureGeometryLength(MainBuildingEdge edge)
        {
            // Unknown edge types get length 0 rather than an exception.
            return edge.EdgeType switch
            {
                "Eave" => _model.BuildingLength, // Pure eave length = building length (no extensions)
                "Ridge" => _model.BuildingLength, // Pure building length (no extensions)
                "Gable" => CalculatePureGableLength(), // Pure gable calculation
                "Corner" => _model.LeftEaveHeight, // Wall height column (pure geometry)
                "Base" => CalculatePureBasePerimeter(), // Pure foundation perimeter
                _ => 0.0
            };
        }

        /// <summary>
        /// Calculate pure gable length from building width and roof slopes
        /// No extensions applied
        /// </summary>
        private double CalculatePureGableLength()
        {
            if (_model.RoofType == RoofKind.AsymGable)
            {
                return _model.PeakOffset / Math.Cos(Math.Atan(_model.LeftRoofSlope / 12.0))
                    + (_model.BuildingWidth - _model.PeakOffset) / Math.Cos(Math.Atan(_model.RightRoofSlope / 12.0));
            }

            // BuildingWidth / Cos(Atan(slope/12))
            return _model.BuildingWidth / Math.Cos(Math.Atan(_model.LeftRoofSlope / 12.0));
        }

        /// <summary>
        /// Calculate pure base perimeter with SkirtBoard deductions
        /// </summary>
        private double CalculatePureBasePerimeter()
        {
            // Delegate to GeometryCalculator for consistent deduction logic
            if (_calculator is Core.Services.GeometryCalculator geoCalc)
            {
                // Only the concrete GeometryCalculator exposes the skirt-board deduction; other
                // IGeometryCalculator implementations fall to the plain perimeter.
                return geoCalc.CalculateAdjustedBasePerimeter(_summary);
            }
            
            // Fallback calculation if calculator not available
            return 2 * (_model.BuildingWidth + _model.BuildingLength);
        }

        /// <summary>
        /// Get pure geometry calculation description
        /// No extensions mentioned in descriptions
        /// </summary>
        private string GetPureGeometryDescription(MainBuildingEdge edge)
        {
            return edge.EdgeType switch
            {
                "Eave" => $"Pure building length = {_model.BuildingLength:F2} ft (no extensions)",
                "Ridge" => $"Pure building length = {_model.BuildingLength:F2} ft (no extensions)",
                "Gable" => $"Pure gable length = {edge.Length:F2} ft (BuildingWidth: {_model.BuildingWidth:F2} ft)",
                "Corner" => $"Wall height = {_model.LeftEaveHeight:F2} ft",
                "Base" => _calculator is Core.Services.GeometryCalculator geoCalc 
                    ? geoCalc.GetBaseCalculationWithDeductions(_summary)
                    : $"Pure perimeter = 2 × ({_model.BuildingWidth:F2} + {_model.BuildingLength:F2}) = {edge.Length:F2} ft",
                _ => $"Pure geometry length = {edge.Length:F2} ft"
            };
        }

        /// <summary>
        /// Get surfaces for edge type (simplified for edge-focused processing)
        /// </summary>
        private static List<string> GetSurfaces(string edgeType) => edgeType switch
        {
            "Eave" => ["Eave"],
            "Ridge" => ["Ridge"],
            "Gable" => ["Gable"],
            "Corner" => ["Corner"],
            "Base" => ["Base"],
            "Rake" => ["Rake"],
            _ => ["Face"]
        };

        /// <summary>
        /// WallId is stored as a string so it matches the rake metadata, where WallId is the raw
        /// text such as "W2".
        /// </summary>
        private static Dictionary<string, object> CreateMetadata(int? wallId)
        {
            var metadata = new Dictionary<string, object>
            {
                ["EdgeCategory"] = "MainBuilding",
                ["GeometryType"] = "Pure",
                ["IncludesExtensions"] = false
            };

            if (wallId.HasValue)
            {
                metadata["WallId"] = wallId.Value.ToString();
            }

            return metadata;
        }
    }
}
