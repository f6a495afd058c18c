/*
 * Groups section-property record types as public classes nested inside SizModel, which declares no
 * other members, so callers write SizModel.DsAngles and so on. Each record is a plain set of
 * auto-properties with the implicit parameterless constructor and no validation or computed
 * values. Strings start null and numbers start at 0 until assigned. Several records repeat the
 * same property list under different class names, so a change to one shape does not carry over to
 * its twins.
 */
namespace CaltaNia.Models.Siz;

public class SizModel
{
    #region Siz (Sections) Database

    /// <summary>
    /// Holds one DsAngles row. Type and Part are nullable text fields, the two widths and Thickness
    /// give the shape, and the rest are stored section values plus SteelYield. Unlike the other
    /// records it has centroid distances along both axes, a RadiusOfGyrationZ and a Tangent, and it
    /// uses Weight rather than UnitWeight.
    /// </summary>
    public class DsAngles
    {
        /// <summary>
        /// Both text fields are nullable, so a row may carry either, both or neither.
        /// </summary>
        public string? Type { get; set; }
        public string? Part { get; set; }
        public double Width1 { get; set; }
        public double Width2 { get; set; }
        public double Thickness { get; set; }
        public double FilletRadius { get; set; }
        public double Weight { get; set; }
        public double Area { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double DistanceToCentroidY { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double DistanceToCentroidX { get; set; }
        public double RadiusOfGyrationZ { get; set; }
        /// <summary>
        /// Tangent is stored as given; nothing here computes it from the widths or Thickness.
        /// </summary>
        public double Tangent { get; set; }
        public double SteelYield { get; set; }
    }

    /// <summary>
    /// Holds cable and hardware data in one record. CablePart and HardwarePart are nullable part
    /// strings, with Weight and HardwareWeight as the matching weights. Diameter, TensionAllow,
    /// CableOffset, CableLap, BoltExt and the slot sizes are plain doubles that read 0 when never
    /// assigned.
    /// </summary>
    public class DsCable
    {
        public string? Type { get; set; }
        public double Diameter { get; set; }
        public double Weight { get; set; }
        public double TensionAllow { get; set; }
        public double CableOffset { get; set; }
        public double CableLap { get; set; }
        public double BoltExt { get; set; }
        public string? CablePart { get; set; }
        public double HardwareWeight { get; set; }
        public string? HardwarePart { get; set; }
        public double SlotWidth { get; set; }
        public double SlotLength { get; set; }
    }

    /// <summary>
    /// Has exactly the same eighteen properties, in the same order, as DsCgirt, DsDcol, DsDgirt and
    /// DsJamb. The five have the same shape but are separate types with no common base, so a method
    /// written for one will not accept another. Name is the only text field.
    /// </summary>
    public class DsCcol
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        /// <summary>
        /// Each section value is stored on its own. Setting MomentOfInertiaX to 10 and
        /// CrossSectionalArea to 2.5 leaves RadiusOfGyrationX unchanged instead of making it
        /// sqrt(10 / 2.5) = 2.
        /// </summary>
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        /// <summary>
        /// TorsionalConstant, WarpingConstant, PolarRadiusOfGyration and DistanceToShearCenter
        /// appear only in this family of five and in DsEave.
        /// </summary>
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// Same eighteen properties as DsCcol. Because it is a separate type, moving values between the
    /// two means copying them property by property.
    /// </summary>
    public class DsCgirt
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// Another member of the DsCcol layout, keyed by a nullable Name, with every numeric field
    /// defaulting to 0.
    /// </summary>
    public class DsDcol
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// Matches DsDcol one for one. Nothing here links a DsDgirt row to a DsDcol row of the same
    /// Name.
    /// </summary>
    public class DsDgirt
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// Follows the DsCcol layout with two differences: its key is Size instead of Name, and
    /// AdditionalDepth takes the place LipSize has there. Code that finds records by a Name
    /// property, or copies LipSize, has to treat this type separately.
    /// </summary>
    public class DsEave
    {
        public string? Size { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        /// <summary>
        /// Stored as given and never added to Depth in this file.
        /// </summary>
        public double AdditionalDepth { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// Same eighteen properties as DsCcol, keyed by Name, with no members of its own.
    /// </summary>
    public class DsJamb
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
        public double TorsionalConstant { get; set; }
        public double WarpingConstant { get; set; }
        public double PolarRadiusOfGyration { get; set; }
        public double DistanceToShearCenter { get; set; }
    }

    /// <summary>
    /// The only record here with an integer field, Gage, and the only one that mixes structural
    /// values with part names. Those part names cover the panel itself and its outside and inside
    /// closures, and each closure has its own weight. The nine StartDim values form Min, Max and DM
    /// triples for end wall, side wall and roof, and nothing checks that Min is at most Max.
    /// </summary>
    public class DsPanel
    {
        public string? Type { get; set; }
        /// <summary>
        /// Gage is an integer, so it defaults to 0 and cannot hold a fractional value.
        /// </summary>
        public int Gage { get; set; }
        public double Weight { get; set; }
        public double YieldStrength { get; set; }
        public double MomentOfInertia { get; set; }
        public double AllowableMomentTension { get; set; }
        public double AllowableMomentCompression { get; set; }
        public double NetCoverageWidth { get; set; }
        public string? PanelPartName { get; set; }
        public string? OutsideClosurePart { get; set; }
        public double OutsideClosureWeight { get; set; }
        public string? InsideClosurePart { get; set; }
        public double InsideClosureWeight { get; set; }
        public double DiaphragmStrength { get; set; }
        public double RibDepth { get; set; }
        public double RibSpacing { get; set; }
        public double EndWallStartDimMin { get; set; }
        public double EndWallStartDimMax { get; set; }
        public double EndWallStartDimDM { get; set; }
        public double SideWallStartDimMin { get; set; }
        public double SideWallStartDimMax { get; set; }
        public double SideWallStartDimDM { get; set; }
        public double RoofStartDimMin { get; set; }
        public double RoofStartDimMax { get; set; }
        public double RoofStartDimDM { get; set; }
    }

    /// <summary>
    /// Uses the fourteen-property layout of DsRfrm, DsRgirt, DsWcol, DsWfrm and DsWgirt, except
    /// that its area is named CrossSectionalArea instead of Area. RadiusOfGyration,
    /// RadiusOfGyrationX and RadiusOfGyrationY are three separately stored values.
    /// </summary>
    public class DsRcol
    {
        public string? Size { get; set; }
        public double CrossSectionalArea { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Same fourteen properties, in the same order, as DsRgirt, DsWcol, DsWfrm and DsWgirt, keyed
    /// by a nullable Size. None of the dimensions are nullable, so an absent web or flange value
    /// reads as 0, not as missing.
    /// </summary>
    public class DsRfrm
    {
        public string? Size { get; set; }
        public double Area { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Identical in shape to DsRfrm; only the class name tells the two kinds of row apart.
    /// </summary>
    public class DsRgirt
    {
        public string? Size { get; set; }
        public double Area { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Another DsRfrm-shaped record. Its Area property lines up with DsRcol's CrossSectionalArea
    /// only by position, not by name.
    /// </summary>
    public class DsWcol
    {
        public string? Size { get; set; }
        public double Area { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Same layout as DsRfrm and DsWcol, with Size as its only text field.
    /// </summary>
    public class DsWfrm
    {
        public string? Size { get; set; }
        public double Area { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Completes the DsRfrm-shaped group of five that share Area as the area property name.
    /// </summary>
    public class DsWgirt
    {
        public string? Size { get; set; }
        public double Area { get; set; }
        public double Depth { get; set; }
        public double WebThickness { get; set; }
        public double FlangeWidth { get; set; }
        public double FlangeThickness { get; set; }
        public double UnitWeight { get; set; }
        public double RadiusOfGyration { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusX { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaY { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Has the same nineteen properties as DsZgirt. It splits web thickness, section modulus and Y
    /// moment of inertia into top and bottom pairs, yet keeps a single SectionModulusY. It adds
    /// Degree and DistanceToCentroidBottom, and unlike DsCcol it has no Width property.
    /// </summary>
    public class DsZcol
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double WebThicknessTop { get; set; }
        public double WebThicknessBottom { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        /// <summary>
        /// Degree is stored as given; nothing in this file uses it in a calculation.
        /// </summary>
        public double Degree { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double DistanceToCentroidBottom { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusTop { get; set; }
        public double SectionModulusBottom { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaYTop { get; set; }
        public double MomentOfInertiaYBottom { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    /// <summary>
    /// Mirrors DsZcol property for property. The two share no base class, so logic common to both
    /// has to handle each type separately.
    /// </summary>
    public class DsZgirt
    {
        public string? Name { get; set; }
        public double Depth { get; set; }
        public double WebThicknessTop { get; set; }
        public double WebThicknessBottom { get; set; }
        public double Thickness { get; set; }
        public double LipSize { get; set; }
        public double FilletRadius { get; set; }
        public double Degree { get; set; }
        public double CrossSectionalArea { get; set; }
        public double UnitWeight { get; set; }
        public double DistanceToCentroidBottom { get; set; }
        public double MomentOfInertiaX { get; set; }
        public double SectionModulusTop { get; set; }
        public double SectionModulusBottom { get; set; }
        public double RadiusOfGyrationX { get; set; }
        public double MomentOfInertiaYTop { get; set; }
        public double MomentOfInertiaYBottom { get; set; }
        public double SectionModulusY { get; set; }
        public double RadiusOfGyrationY { get; set; }
    }

    #endregion
}
