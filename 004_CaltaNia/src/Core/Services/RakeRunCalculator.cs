using System;
using System.Collections.Generic;
using CaltaNia.Models;

namespace CaltaNia.Core.Services
{
    /// <summary>
    /// Calculates rake edge run lengths for gable and single-slope roofs.
    /// Rake edges are the sloped edges on gable end walls that need aluminum trim.
    /// </summary>
    public class RakeRunCalculator
    {
        private readonly BuildingModel _model;

        public RakeRunCalculator(BuildingModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Calculates the run length for each rake edge based on roof geometry.
        /// Returns dictionary: key=surface_id, value=run_length_inches
        /// For gabled roofs, returns the same run length for both left and right rake edges.
        /// </summary>
        public Dictionary<int, double> CalculateMainBuildingRakeRuns()
        {
            var results = new Dictionary<int, double>();

            switch (_model.RoofType)
            {
                case RoofKind.SymGable:
                    // Symmetric gable: both rakes have same run
                    var symRakeRun = CalculateSymGableRakeRun();
                    // Surfaces 2 and 3 are the two roof planes, and the same keys are read back in
                    // GetMainBuildingRakeEdges.
                    results[2] = symRakeRun;
                    results[3] = symRakeRun;
                    break;

                case RoofKind.AsymGable:
                    // Asymmetric gable: each rake has different run
                    results[2] = CalculateAsymGableRakeRun(2);
                    results[3] = CalculateAsymGableRakeRun(3);
                    break;

                case RoofKind.SingleSlopeLeft:
                case RoofKind.SingleSlopeRight:
                    // Single slope: one run shared by both rake edges
                    results[2] = CalculateSingleSlopeRakeRun();
                    break;

                default:
                    // Any other roof type is priced as a symmetric gable but stores only key 2, so
                    // callers must not expect key 3 for it.
                    results[2] = CalculateSymGableRakeRun(); // Default to symmetric
                    break;
            }

            return results;
        }

        /// <summary>
        /// Calculates rake run for a canopy extension (soffit over an extension).
        /// Canopy width = extension width, canopy slope = left roof slope.
        /// </summary>
        public double CalculateCanopyRakeRun(double canopyWidth, double canopySlope)
        {
            var run = canopyWidth;
            // Slope is rise in inches per 12 of run, so slope 3 over a width of 48 gives rise 12
            // and a sloped length of sqrt(48² + 12²) ≈ 49.48. A zero width returns 0.
            var rise = run * (canopySlope / 12.0);
            return Math.Sqrt((run * run) + (rise * rise));
        }

        /// <summary>
        /// Calculates rake run for the gable end of an extension.
        /// Same formula as canopy: width = extension width, slope = roof slope.
        /// </summary>
        public double CalculateGableExtensionRakeRun(double extensionWidth)
        {
            // Uses the left roof slope
            var slope = _model.LeftRoofSlope;
            return CalculateCanopyRakeRun(extensionWidth, slope);
        }

        /// <summary>
        /// Gets the number of rake edges for a given building roof type.
        /// </summary>
        public int GetMainBuildingRakeEdgeCount()
        {
            return _model.RoofType switch
            {
                RoofKind.SymGable => 4,      // Both rakes on W1 and W3
                RoofKind.AsymGable => 4,     // Both rakes on W1 and W3
                RoofKind.SingleSlopeLeft => 2,
                RoofKind.SingleSlopeRight => 2,
                _ => 4
            };
        }

        /// <summary>
        /// Gets detailed information about all rake edges for the main building.
        /// </summary>
        public List<RakeEdgeInfo> GetMainBuildingRakeEdges()
        {
            var edges = new List<RakeEdgeInfo>();
            var rakeRuns = CalculateMainBuildingRakeRuns();

            // The edge count per roof type here must match GetMainBuildingRakeEdgeCount. Any other
            // roof type adds no edges, even though the count method reports 4 for it.
            switch (_model.RoofType)
            {
                case RoofKind.SymGable:
                    var symRakeRun = rakeRuns[2];
                    edges.Add(new RakeEdgeInfo("W1", 2, symRakeRun, "W1-Surface2-Rake"));
                    edges.Add(new RakeEdgeInfo("W1", 3, symRakeRun, "W1-Surface3-Rake"));
                    edges.Add(new RakeEdgeInfo("W3", 2, symRakeRun, "W3-Surface2-Rake"));
                    edges.Add(new RakeEdgeInfo("W3", 3, symRakeRun, "W3-Surface3-Rake"));
                    break;

                case RoofKind.AsymGable:
                    var leftRakeRun = rakeRuns[2];
                    var rightRakeRun = rakeRuns[3];
                    // The gable end walls W1 and W3 mirror each other, so each wall gets the left
                    // run on surface 2 and the right run on surface 3.
                    edges.Add(new RakeEdgeInfo("W1", 2, leftRakeRun, "W1-Surface2-Rake"));
                    edges.Add(new RakeEdgeInfo("W1", 3, rightRakeRun, "W1-Surface3-Rake"));
                    edges.Add(new RakeEdgeInfo("W3", 2, leftRakeRun, "W3-Surface2-Rake"));
                    edges.Add(new RakeEdgeInfo("W3", 3, rightRakeRun, "W3-Surface3-Rake"));
                    break;

                case RoofKind.SingleSlopeLeft:
                    var slRakeRun = rakeRuns[2];
                    // Both single-slope edges carry surface 2 and the same run and differ only in
                    // label; a consumer that keys by wall and surface would merge them.
                    edges.Add(new RakeEdgeInfo("W1", 2, slRakeRun, "W1-SingleSlope-Rake-Left"));
                    edges.Add(new RakeEdgeInfo("W1", 2, slRakeRun, "W1-SingleSlope-Rake-Right"));
                    break;

                case RoofKind.SingleSlopeRight:
                    var srRakeRun = rakeRuns[2];
                    edges.Add(new RakeEdgeInfo("W3", 2, srRakeRun, "W3-SingleSlope-Rake-Left"));
                    edges.Add(new RakeEdgeInfo("W3", 2, srRakeRun, "W3-SingleSlope-Rake-Right"));
                    break;
            }

            return edges;
        }

        /// <summary>
        /// Symmetric gable roof: both rakes have the same run.
        /// Rake run uses Pythagorean: sqrt(halfWidth^2 + (halfWidth * slope/12)^2)
        /// </summary>
        private double CalculateSymGableRakeRun()
        {
            // For symmetric gable: eave offset from peak = half the width (both sides)
            // Rake run = sqrt(halfWidth^2 + rise^2) where rise = halfWidth * (slope/12)
            var eaveOffset = _model.BuildingWidth / 2.0;
            var slope = _model.LeftRoofSlope;
            var rise = eaveOffset * (slope / 12.0);
            return Math.Sqrt((eaveOffset * eaveOffset) + (rise * rise));
        }

        /// <summary>
        /// Asymmetric gable: each side has different eave offset and run.
        /// surfaceId: 2 = left rake (using peakOffset and leftSlope), 3 = right rake (using buildingWidth - peakOffset and rightSlope)
        /// </summary>
        private double CalculateAsymGableRakeRun(int surfaceId)
        {
            double eaveOffset;
            double slope;

            if (surfaceId == 2)
            {
                // Left rake: uses peakOffset as eave distance
                eaveOffset = _model.PeakOffset;
                slope = _model.LeftRoofSlope;
            }
            else // surfaceId == 3
            {
                // Right rake: uses (buildingWidth - peakOffset) as eave distance
                eaveOffset = _model.BuildingWidth - _model.PeakOffset;
                slope = _model.RightRoofSlope;
            }

            var rise = eaveOffset * (slope / 12.0);
            return Math.Sqrt((eaveOffset * eaveOffset) + (rise * rise));
        }

        /// <summary>
        /// Single slope roof: the rake spans full building width at the selected slope.
        /// </summary>
        private double CalculateSingleSlopeRakeRun()
        {
            // The rake runs the full building width, so the low eave sits one building width from
            // the high edge; slope is rise per 12 of run, e.g. width 240 at slope 1 gives rise 20
            // and run sqrt(240² + 20²) ≈ 240.83.
            var offset = _model.BuildingWidth;
            var slope = _model.RoofType == RoofKind.SingleSlopeLeft
                ? _model.LeftRoofSlope
                : _model.RightRoofSlope;
            var rise = offset * (slope / 12.0);
            return Math.Sqrt((offset * offset) + (rise * rise));
        }
    }
}
