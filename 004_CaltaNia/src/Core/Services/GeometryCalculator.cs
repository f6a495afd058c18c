using CaltaNia.Core.Models;
using CaltaNia.Core.Models.Edges;
using CaltaNia.Mapping;
using CaltaNia.Models;
using CaltaNia.Models.Edges;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaNia.Core.Services
{
    /// <summary>
    /// Computes edge lengths and readable breakdowns from the building model; the descriptions
    /// label results in feet.
    /// </summary>
    public class GeometryCalculator : IGeometryCalculator
    {
        private readonly BuildingModel _model;
        private readonly Lazy<Dictionary<int, List<double>>> _bayPositionsCache;

        public GeometryCalculator(BuildingModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            // All wall bay positions are computed once, on first use.
            _bayPositionsCache = new Lazy<Dictionary<int, List<double>>>(CalculateAllBayPositions);
        }

        // Length calculation per edge type
        public double CalculateLength(IEdge edge)
        {
            // Unknown edge types give zero length rather than failing.
            return edge switch
            {
                MainBuildingEdge mainEdge => CalculateMainBuildingLength(mainEdge),
                CanopyEdge canopyEdge => CalculateCanopyLength(canopyEdge),
                DoorEdge doorEdge => CalculateDoorLength(doorEdge),
                WindowEdge windowEdge => CalculateWindowLength(windowEdge),
                GableExtensionEdge gableEdge => CalculateGableExtensionLength(gableEdge),
                DoorBaseRemovalEdge removalEdge => removalEdge.RemovedLength,
                _ => 0.0
            };
        }

        // Calculation description per edge type
        public string GetCalculationDescription(IEdge edge)
        {
            // The descriptions print edge.Length, so they only match the calculation once that
            // value has been stored on the edge.
            return edge switch
            {
                MainBuildingEdge mainEdge => GetMainBuildingDescription(mainEdge),
                CanopyEdge canopyEdge => GetCanopyDescription(canopyEdge),
                DoorEdge doorEdge => GetDoorDescription(doorEdge),
                WindowEdge windowEdge => GetWindowDescription(windowEdge),
                GableExtensionEdge gableEdge => GetGableExtensionDescription(gableEdge),
                DoorBaseRemovalEdge removalEdge => GetDoorRemovalDescription(removalEdge),
                _ => "No calculation available"
            };
        }

        /// <summary>
        /// Sums the width of every opening on the base wall
        /// (section 13, SillHeight == 0).
        /// </summary>
        public double CalculateTotalDoorBaseDeductions(DesCtrlSummary summary)
        {
            // Openings with a zero sill height stand on the base, so their width is subtracted
            // from the base run; each call re-maps section 13.
            return summary.MapSequentialSection<WallOpeningData>(13)
                .Where(opening => opening.SillHeight == 0)
                .Sum(opening => opening.Width);
        }

        /// <summary>
        /// Pure base-wall perimeter (2 × (Width + Length)) with door-base
        /// removals subtracted.
        /// </summary>
        public double CalculateAdjustedBasePerimeter(DesCtrlSummary summary)
        {
            // For example a 40 by 100 building with one 12 wide base door gives 2 × 140 − 12 =
            // 268.
            double basePerimeter = 2.0 * (_model.BuildingWidth + _model.BuildingLength);
            double doorDeductions = CalculateTotalDoorBaseDeductions(summary);
            return basePerimeter - doorDeductions;
        }

        /// <summary>
        /// Human-readable breakdown matching CalculateAdjustedBasePerimeter.
        /// </summary>
        public string GetBaseCalculationWithDeductions(DesCtrlSummary summary)
        {
            double basePerimeter = 2 * (_model.BuildingWidth + _model.BuildingLength);
            double totalDeductions = CalculateTotalDoorBaseDeductions(summary);
            double calculatedLength = basePerimeter - totalDeductions;

            // Must use the same formula as CalculateAdjustedBasePerimeter so the text and the
            // number agree.
            return $"Base perimeter: 2 × ({_model.BuildingWidth:F2} + {_model.BuildingLength:F2}) = {basePerimeter:F2} ft, " +
                   $"minus door deductions {totalDeductions:F2} ft = {calculatedLength:F2} ft";
        }

        private Dictionary<int, List<double>> CalculateAllBayPositions()
        {
            Dictionary<int, List<double>> positions = [];

            // Walls are numbered 1 to 4; other IDs have no cached positions.
            for (int wallId = 1; wallId <= 4; wallId++)
            {
                IList<BayData> bays = _model.GetBaysForWall(wallId);

                List<double> wallPositions =
                [
                    0.0 // Start position
                ];

                double currentPos = 0.0;
                foreach (BayData bay in bays)
                {
                    // Each bay group adds Quantity equal-width bays, for example two 25 wide bays
                    // give positions 0, 25, 50.
                    for (int i = 0; i < bay.Quantity; i++)
                    {
                        currentPos += bay.Width;
                        wallPositions.Add(currentPos);
                    }
                }

                // Right wall positions need to be measured from the end
                if (wallId == 4)
                {
                    // Mirrors positions to RunLength − p and sorts descending, so with RunLength
                    // 100 the positions 0, 25, 50 become 100, 75, 50.
                    wallPositions = [.. wallPositions.Select(p => _model.RunLength - p).OrderByDescending(p => p)];
                }

                positions[wallId] = wallPositions;
            }

            return positions;
        }

        // Main building edge lengths
        private double CalculateMainBuildingLength(MainBuildingEdge edge)
        {
            return edge.EdgeType switch
            {
                "Eave" => CalculatePureEaveLength(),
                "Ridge" => CalculatePureRidgeLength(),
                "Gable" => CalculatePureGableLength(),
                "Corner" => _model.LeftEaveHeight,
                "Base" => CalculatePureBasePerimeter(),
                "GableRake" => CalculatePureGableRakeLength(),
                _ => 0.0
            };
        }

        // Eave: Pure building geometry (excluding extensions)
        private double CalculatePureEaveLength()
        {
            return _model.BuildingLength; // Pure building length, no extensions
        }

        // Ridge: Pure building geometry (excluding extensions)
        private double CalculatePureRidgeLength()
        {
            return _model.BuildingLength; // Pure building length, no extensions
        }

        // Gable: Pure geometric calculation (excluding extensions)
        private double CalculatePureGableLength()
        {
            // Half width along the roof slope
            double halfWidth = _model.BuildingWidth / 2.0;
            // The slope is rise per 12 of run; for 1:12 and width 40 this gives 20 /
            // cos(atan(1/12)), about 20.07.
            double roofSlope = Math.Atan(_model.LeftRoofSlope / 12.0);
            return (halfWidth / Math.Cos(roofSlope));
        }

        // Base: Pure building perimeter (excluding extensions)
        private double CalculatePureBasePerimeter()
        {
            return 2 * (_model.BuildingWidth + _model.BuildingLength); // Pure building perimeter, no extensions
        }

        // GableRake: Pure geometric diagonal calculation
        private double CalculatePureGableRakeLength()
        {
            // Pythagorean with full geometric components
            double halfWidth = _model.BuildingWidth / 2.0;
            double riseComponent = halfWidth * (_model.LeftRoofSlope / 12.0);
            // Equal to the gable value above, since both give halfWidth × √(1 + (slope/12)²).
            return Math.Sqrt((riseComponent * riseComponent) + (halfWidth * halfWidth));
        }

        private double CalculateGableExtensionLength(GableExtensionEdge gable)
        {
            return gable.ExtensionType switch
            {
                "Ridge" => gable.LeftExtension + gable.RightExtension, // Ridge extensions are horizontal
                "Eave" => gable.LeftExtension + gable.RightExtension,   // Eave extensions are horizontal
                "Rake" => CalculateRakeExtensionLength(gable.LeftExtension + gable.RightExtension), // Rake angled
                "Extension" => gable.LeftExtension + gable.RightExtension,   // General extension
                "Soffit" => CalculateSoffitExtensionLength(gable.LeftExtension + gable.RightExtension), // Soffit perpendicular
                _ => gable.LeftExtension + gable.RightExtension
            };
        }

        private double CalculateRakeExtensionLength(double horizontalExtension)
        {
            // Rake extensions follow the roof slope: actual length = horizontal / cos(angle)
            double roofSlopeRadians = Math.Atan(_model.LeftRoofSlope / 12.0);
            return horizontalExtension / Math.Cos(roofSlopeRadians);
        }

        /// <summary>
        /// Returns the combined extension as the soffit edge length.
        /// </summary>
        private double CalculateSoffitExtensionLength(double extension)
        {
            // Soffit extensions are perpendicular to main surface
            return extension; // Edge length equals the extension
        }

        private double CalculateCanopyLength(CanopyEdge edge)
        {
            // For canopies, the length depends on the edge type
            return edge.CanopyEdgeType switch
            {
                "Eave" => edge.Width,   // Width of canopy along the eave
                "Rake" => edge.Height,  // Height of canopy along the rake
                "Endwall" => edge.Width, // Width of canopy along endwall
                _ => edge.EndPosition - edge.StartPosition // Fallback to position-based length
            };
        }

        private double CalculateDoorLength(DoorEdge door)
        {
            // Wall geo - doors: length = width + height*2
            return door.DoorWidth + (door.DoorHeight * 2);
        }

        private double CalculateWindowLength(WindowEdge window)
        {
            // Wall geo - simple windows: perimeter = 2*(height+width)
            return (window.WindowWidth * 2) + (window.WindowHeight * 2);
        }

        private string GetMainBuildingDescription(MainBuildingEdge edge)
        {
            return edge.EdgeType switch
            {
                "Eave" => $"Pure building length = {_model.BuildingLength:F2} ft (excluding extensions)",
                "Ridge" => $"Pure building length = {_model.BuildingLength:F2} ft (excluding extensions)",
                "Gable" => $"Pure gable length = {edge.Length:F2} ft (BuildingWidth: {_model.BuildingWidth:F2} ft, slope: {_model.LeftRoofSlope}:12)",
                "Corner" => $"Wall height = {_model.LeftEaveHeight:F2} ft",
                "Base" => $"Pure perimeter = 2 × ({_model.BuildingWidth:F2} + {_model.BuildingLength:F2}) = {edge.Length:F2} ft",
                "GableRake" => $"Pure rake length = {edge.Length:F2} ft (slope: {_model.LeftRoofSlope}:12)",
                _ => $"Pure geometry length = {edge.Length:F2} ft"
            };
        }

        private string GetCanopyDescription(CanopyEdge edge)
        {
            return $"Wall {edge.WallId} Canopy: {edge.CanopyType} from bay {edge.StartBay} to {edge.EndBay}, {edge.CanopyEdgeType} = {edge.Length:F2} ft";
        }

        private string GetDoorDescription(DoorEdge door)
        {
            return $"Wall {door.WallId} Type{door.DoorType} Door: Width ({door.DoorWidth:F2}) + Height×2 ({door.DoorHeight * 2:F2}) = {door.Length:F2} ft";
        }

        private string GetWindowDescription(WindowEdge window)
        {
            return $"Wall {window.WallId} Type{window.WindowType} Window: Perimeter = {window.Length:F2} ft";
        }

        private string GetGableExtensionDescription(GableExtensionEdge gable)
        {
            return $"Surface {gable.SurfaceId} Gable Extension: {gable.ExtensionType} = {gable.Length:F2} ft (Left: {gable.LeftExtension:F2}, Right: {gable.RightExtension:F2})";
        }

        private string GetDoorRemovalDescription(DoorBaseRemovalEdge removal)
        {
            // Eight or more in both width and height is labelled a garage door; this affects only
            // the text.
            string doorType = removal.DoorWidth >= 8 && removal.DoorHeight >= 8 ? "Garage Door" : "Walk Door";
            return $"Wall {removal.WallId} {doorType}: {removal.RemovedLength:F2} ft deducted from base edge";
        }

        // Interface method implementation
        public List<double> GetBayPositions(int wallId)
        {
            // Return cached bay positions (computed on first use)
            return _bayPositionsCache.Value.GetValueOrDefault(wallId, []);
        }

        /// <summary>
        /// Calculate eave length extended by the overhangs
        /// </summary>
        public double CalculateExtendedEaveLength()
        {
            // Adds the two stated overhang values to the building length; the ridge below uses the
            // same sum.
            return _model.BuildingLength + _model.Overhang2Left + _model.Overhang3Left;
        }

        /// <summary>
        /// Calculate ridge length extended by the overhangs
        /// </summary>
        public double CalculateExtendedRidgeLength()
        {
            return _model.BuildingLength + _model.Overhang2Left + _model.Overhang3Left;
        }
    }
}
