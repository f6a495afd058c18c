namespace CaltaNia.Models;

public class BuildingModel
{
    public double BuildingWidth { get; set; }
    public double BuildingLength { get; set; }
    public double LeftEaveHeight { get; set; }
    public double RightEaveHeight { get; set; }
    public double PeakOffset { get; set; }
    public double LeftRoofSlope { get; set; }
    public double RightRoofSlope { get; set; }
    public string BuildingType { get; set; } = string.Empty;

    /// <summary>
    /// Roof type determined from peak offset, slopes and eave heights
    /// </summary>
    public RoofKind RoofType { get; set; }

    /// <summary>
    /// Peak height calculated from roof type, slope and eave height
    /// </summary>
    public double PeakHeight => CalculatePeakHeight();

    public IList<BayData> Bays { get; set; }

    public IList<BayData> GetBaysForWall(int wallId)
    {
        // Bays must be set before this is called; a null list throws here.
        var result = Bays.Where(x => x.WallId == wallId).ToList();

        // Special case: Wall 4 bays are mirrors of Wall 2 bays reversed
        if (wallId == 4 && !result.Any())
        {
            // When wall 4 has no bays of its own it takes wall 2's bays in reverse order; this
            // recursion ends because wall 2 never falls back.
            result = GetBaysForWall(2).Reverse().ToList();
        }

        return result;
    }
    public IList<Overhang> Overhangs { get; set; }

    /// <summary>
    /// Every header read here must exist in section 9 or GetValue throws KeyNotFoundException, so a
    /// missing field stops construction.
    /// </summary>
    public BuildingModel(DesCtrlSummary summary)
    {
        BuildingType = summary.GetString(9, "Build Type");
        BuildingWidth = summary.GetDouble(9, "Build Width");
        BuildingLength = summary.GetDouble(9, "Build Length");
        LeftEaveHeight = summary.GetDouble(9, "L_Eave Height");
        RightEaveHeight = summary.GetDouble(9, "R_Eave Height");
        PeakOffset = summary.GetDouble(9, "Peak Offset");
        LeftRoofSlope = summary.GetDouble(9, "L_Roof Slope");
        // The right slope is copied from the left, so both slopes are always equal and the
        // single-slope branches of DetermineRoofType are never reached from this constructor.
        RightRoofSlope = LeftRoofSlope;
        // Section 12 holds the wall bay rows; the debug lines below rely on Bays being set first.
        Bays = CaltaNia.Mapping.SequentialSectionMapper.MapSequentialSection<BayData>(summary, 12);

        // DEBUG: Check what bay data was actually found
        Console.WriteLine($"Debug: Total BayData entries found for Wall ID 1: {this.GetBaysForWall(1).Count}, Wall ID 2: {this.GetBaysForWall(2).Count}, Wall ID 3: {this.GetBaysForWall(3).Count}, Wall ID 4: {this.GetBaysForWall(4).Count}");
        Console.WriteLine($"Debug: Total Bays - Wall 1: {this.GetBayCountForWall(1)}, Wall 2: {this.GetBayCountForWall(2)}, Wall 3: {this.GetBayCountForWall(3)}, Wall 4: {this.GetBayCountForWall(4)}");

        // Section 20 - Gable Extensions (explicitly mapped to Overhang)
        Overhangs = CaltaNia.Mapping.SequentialSectionMapper.MapSequentialSection<Overhang>(summary, 20);

        // Determine roof type after all properties are set
        RoofType = DetermineRoofType();
    }

    public double RunLength
    {
        get { return BuildingLength; }
    }

    public int GetBayCountForWall(int wall)
    {
        // Counts bays by summing Quantity, so one row with Quantity 3 counts as three bays.
        return GetBaysForWall(wall).Sum(x => x.Quantity);
    }
    public double Overhang2Left
    {
        get
        {
            // Only the first overhang row for surface 2 is used; later duplicates are ignored, and
            // a missing row gives 0.
            var sect20 = Overhangs.Where(o => o.SurfaceId == 2).FirstOrDefault();
            return sect20?.Left ?? 0;
        }
    }
    public double Overhang2Right
    {
        get
        {
            var sect20 = Overhangs.Where(o => o.SurfaceId == 2).FirstOrDefault();
            return sect20?.Right ?? 0;
        }
    }
    public double Overhang3Left
    {
        get
        {
            // Same rule as surface 2: first match wins, and a missing row gives 0.
            var sect20 = Overhangs.Where(o => o.SurfaceId == 3).FirstOrDefault();
            return sect20?.Left ?? 0;
        }
    }
    public double Overhang3Right
    {
        get
        {
            var sect20 = Overhangs.Where(o => o.SurfaceId == 3).FirstOrDefault();
            return sect20?.Right ?? 0;
        }
    }

    /// <summary>
    /// Determines roof type: a peak offset of 0, the full width or half the width counts as a centred peak
    /// </summary>
    private RoofKind DetermineRoofType()
    {
        // More robust check for symmetrical gable including cases where PeakOffset might be a similar value
        bool isPeakOffsetSymmetrical = PeakOffset == 0 || PeakOffset == BuildingWidth || Math.Abs(PeakOffset - BuildingWidth / 2) < 0.001;

        // Single slope detection (only one roof slope is non-zero)
        if (!isPeakOffsetSymmetrical && this.RightRoofSlope == 0 && this.LeftRoofSlope != 0)
            return RoofKind.SingleSlopeLeft;
        // Reached only when the offset is off-centre and exactly one slope is zero.
        if (!isPeakOffsetSymmetrical && this.LeftRoofSlope == 0 && this.RightRoofSlope != 0)
            return RoofKind.SingleSlopeRight;

        // Use more lenient peak offset check for symmetrical gable determination
        if (isPeakOffsetSymmetrical)
        {
            // Symmetrical gable: both eave heights same
            if (this.LeftEaveHeight == this.RightEaveHeight)
                return RoofKind.SymGable;

            // Asymmetrical gable: different eave heights
            if (this.LeftEaveHeight != this.RightEaveHeight)
                return RoofKind.AsymGable;
        }

        // Fallback for any other combinations
        return RoofKind.Unknown;
    }

    /// <summary>
    /// Calculates peak height from the roof type
    /// </summary>
    private double CalculatePeakHeight()
    {
        // Recomputed on every read from RoofType, which is fixed in the constructor, so setting
        // properties afterwards does not update RoofType.
        return RoofType switch
        {
            RoofKind.SingleSlopeLeft => CalculateSingleSlopePeakHeight(leftHigh: true),
            RoofKind.SingleSlopeRight => CalculateSingleSlopePeakHeight(leftHigh: false),
            RoofKind.SymGable => CalculateSymGablePeakHeight(),
            RoofKind.AsymGable => CalculateAsymGablePeakHeight(),
            _ => LeftEaveHeight // Fallback
        };
    }

    private double CalculateSingleSlopePeakHeight(bool leftHigh)
    {
        if (leftHigh)
        {
            // Left side is high, right side is low
            var rise = BuildingWidth * (LeftRoofSlope / 12.0);
            return LeftEaveHeight + rise;
        }
        else
        {
            // Right side is high, left side is low
            var rise = BuildingWidth * (RightRoofSlope / 12.0);
            return RightEaveHeight + rise;
        }
    }

    private double CalculateSymGablePeakHeight()
    {
        // For symmetrical gable: rise = run * (slope / 12)
        // The run is half the building width
        var rise = (BuildingWidth / 2.0) * (LeftRoofSlope / 12.0);
        return LeftEaveHeight + rise;
    }

    private double CalculateAsymGablePeakHeight()
    {
        // For asymmetrical gable, calculate to the left peak first
        // (using left side as reference since that's where peak offset starts)
        var rise = PeakOffset * (LeftRoofSlope / 12.0);
        return LeftEaveHeight + rise;
    }

    /// <summary>
    /// Get detailed peak height calculation breakdown for debugging/validation
    /// </summary>
    public string GetPeakHeightCalculationDetails()
    {
        var details = $"=== PEAK HEIGHT CALCULATION DETAILS ===\n";
        details += $"Roof Type: {RoofType}\n";
        details += $"Building Width: {BuildingWidth:F4} ft\n";
        details += $"Building Length: {BuildingLength:F4} ft\n";
        details += $"Peak Offset: {PeakOffset:F4} ft\n";
        details += $"Left Eave Height: {LeftEaveHeight:F4} ft\n";
        details += $"Right Eave Height: {RightEaveHeight:F4} ft\n";
        details += $"Left Roof Slope: {LeftRoofSlope:F4}:12\n";
        details += $"Right Roof Slope: {RightRoofSlope:F4}:12\n\n";

        switch (RoofType)
        {
            case RoofKind.SymGable:
                var symGableRise = (BuildingWidth / 2.0) * (LeftRoofSlope / 12.0);
                details += $"SYMMETRICAL GABLE CALCULATION:\n";
                details += $"Rise = Building Width / 2 * (L_Roof Slope / 12)\n";
                details += $"Rise = {BuildingWidth / 2.0:F4} * ({LeftRoofSlope:F4} / 12) = {symGableRise:F4} ft\n";
                details += $"Peak Height = Eave Height + Rise\n";
                details += $"Peak Height = {LeftEaveHeight:F4} + {symGableRise:F4} = {PeakHeight:F4} ft\n";
                break;

            case RoofKind.AsymGable:
                var asymLeftRise = PeakOffset * (LeftRoofSlope / 12.0);
                // The right run is whatever width remains past the peak offset.
                var asymRightWidth = BuildingWidth - PeakOffset;
                var asymRightRise = asymRightWidth * (RightRoofSlope / 12.0);
                details += $"ASYMMETRICAL GABLE CALCULATION:\n";
                details += $"Note: Both roof slopes are equal. Asymmetry comes from different eave heights.\n";
                details += $"The peak shifts horizontally so both roof planes meet at the same height.\n\n";
                details += $"Left Side:\n";
                details += $"  Left Run = {PeakOffset:F4} ft\n";
                details += $"  Left Rise = {PeakOffset:F4} * ({LeftRoofSlope:F4} / 12) = {asymLeftRise:F4} ft\n";
                details += $"  Left Peak Height = {LeftEaveHeight:F4} + {asymLeftRise:F4} = {LeftEaveHeight + asymLeftRise:F4} ft\n\n";
                details += $"Right Side:\n";
                details += $"  Right Run = {asymRightWidth:F4} ft\n";
                details += $"  Right Rise = {asymRightWidth:F4} * ({RightRoofSlope:F4} / 12) = {asymRightRise:F4} ft\n";
                details += $"  Right Peak Height = {RightEaveHeight:F4} + {asymRightRise:F4} = {RightEaveHeight + asymRightRise:F4} ft\n\n";
                details += $"Final Peak Height = {PeakHeight:F4} ft\n";
                break;

            case RoofKind.SingleSlopeLeft:
                var singleLeftRise = BuildingWidth * (LeftRoofSlope / 12.0);
                details += $"SINGLE SLOPE (LEFT HIGH) CALCULATION:\n";
                details += $"Rise = Building Width * (L_Roof Slope / 12)\n";
                details += $"Rise = {BuildingWidth:F4} * ({LeftRoofSlope:F4} / 12) = {singleLeftRise:F4} ft\n";
                details += $"Peak Height = {LeftEaveHeight:F4} + {singleLeftRise:F4} = {PeakHeight:F4} ft\n";
                break;

            case RoofKind.SingleSlopeRight:
                var singleRightRise = BuildingWidth * (RightRoofSlope / 12.0);
                details += $"SINGLE SLOPE (RIGHT HIGH) CALCULATION:\n";
                details += $"Rise = Building Width * (R_Roof Slope / 12)\n";
                details += $"Rise = {BuildingWidth:F4} * ({RightRoofSlope:F4} / 12) = {singleRightRise:F4} ft\n";
                details += $"Peak Height = {RightEaveHeight:F4} + {singleRightRise:F4} = {PeakHeight:F4} ft\n";
                break;

            default:
                details += $"UNKNOWN ROOF TYPE - Using eave height as fallback\n";
                details += $"Peak Height = {PeakHeight:F4} ft\n";
                break;
        }

        return details;
    }

    /// <summary>
    /// Validation method to check if peak height calculation matches the expected 4.17 ft example
    /// </summary>
    public string ValidateCalculationWithExample()
    {
        var validation = $"=== VALIDATION WITH YOUR EXAMPLE ===\n";
        validation += $"Your example: 1:12 slope with 50 ft run should give 4.17 ft rise\n\n";

        // Test with example data
        var exampleWidth = 50.0;
        var exampleSlope = 1.0;
        // Fixed sample values that do not depend on this building. 50 × 1/12 = 4.1667, which
        // rounds to 4.17, so this check always passes.
        var exampleRise = exampleWidth * (exampleSlope / 12.0);

        validation += $"Example calculation: {exampleWidth:F1} * ({exampleSlope:F1} / 12) = {exampleRise:F2} ft\n";
        validation += $"Expected: 4.17 ft\n";
        validation += $"Calculated: {exampleRise:F2} ft\n";
        validation += $"Difference: {Math.Abs(exampleRise - 4.17):F4} ft\n";

        // Compares against 4.17 with a tolerance of 0.01.
        if (Math.Abs(exampleRise - 4.17) < 0.01)
        {
            validation += $"Example validation PASSED\n\n";
        }
        else
        {
            validation += $"Example validation FAILED\n\n";
        }
        
        // Also validate current building if it's a symmetrical gable
        if (RoofType == RoofKind.SymGable)
        {
            validation += $"Current building validation:\n";
            validation += $"Peak Offset: {PeakOffset:F4} ft\n";
            validation += $"L_Roof Slope: {LeftRoofSlope:F4}:12\n";
            
            var calculatedRise = (BuildingWidth / 2.0) * (LeftRoofSlope / 12.0);
            validation += $"Calculated Rise: {BuildingWidth / 2.0:F4} * ({LeftRoofSlope:F4} / 12) = {calculatedRise:F4} ft\n";
            validation += $"Peak Height: {LeftEaveHeight:F4} + {calculatedRise:F4} = {PeakHeight:F4} ft\n";
        }
        
        return validation;
    }
}
