/*
 * Supplies a fixed catalogue of six DsDcol section records, each holding its dimensions and
 * precomputed section properties, for code that needs default values. Nothing here is calculated:
 * every property is a literal, so when an entry is added or changed its values must be kept
 * consistent by hand. The using static directive lets members of SizModel be named here without
 * qualification.
 */
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Models.Siz;

/// <summary>
/// Holds no state. The entries cover two widths, 3.15 and 3.94, each at three thicknesses, .0984,
/// .0787 and .0591. Depth, LipSize and FilletRadius are the same in all six, and
/// DistanceToShearCenter is 0 in each.
/// </summary>
public static class DefaultDsDcol
{
    /// <summary>
    /// Each call builds a new list of new objects, so a caller may edit or add entries without
    /// affecting what other callers get. The list is not sorted: the 10X60 group runs from thickest
    /// to thinnest and the 10X80 group the other way. Code that depends on order should sort the
    /// list or look entries up by Name, which is distinct in every entry.
    /// </summary>
    public static IEnumerable<DsDcol> Default() => new List<DsDcol>
    {
        new()
        {
            // Derived values agree with the others: RadiusOfGyrationX = sqrt(38.837 / 3.174) ≈
            // 3.498 and SectionModulusX ≈ 38.837 / (9.84 / 2) ≈ 7.89. UnitWeight is about 3.40
            // times CrossSectionalArea in every entry (10.8 / 3.174 ≈ 3.40), so changing one value
            // means recomputing the related ones.
            Name = "10X60D12",
            Depth = 9.84,
            Width = 3.15,
            Thickness = .0984,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 3.174,
            UnitWeight = 10.8,
            MomentOfInertiaX = 38.837,
            SectionModulusX = 7.892,
            RadiusOfGyrationX = 3.498,
            MomentOfInertiaY = 2.131,
            SectionModulusY = 1.353,
            RadiusOfGyrationY = .819,
            TorsionalConstant = .01024,
            WarpingConstant = 106.22,
            PolarRadiusOfGyration = 3.59,
            DistanceToShearCenter = 0
        },
        new()
        {
            Name = "10X60D14",
            Depth = 9.84,
            Width = 3.15,
            Thickness = .0787,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 2.554,
            UnitWeight = 8.69,
            MomentOfInertiaX = 31.461,
            SectionModulusX = 6.393,
            RadiusOfGyrationX = 3.51,
            MomentOfInertiaY = 1.738,
            SectionModulusY = 1.104,
            RadiusOfGyrationY = .825,
            TorsionalConstant = .00527,
            WarpingConstant = 88.44,
            PolarRadiusOfGyration = 3.61,
            DistanceToShearCenter = 0
        },
        new()
        {
            Name = "10X60D16",
            Depth = 9.84,
            Width = 3.15,
            Thickness = .0591,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 1.929,
            UnitWeight = 6.56,
            MomentOfInertiaX = 23.926,
            SectionModulusX = 4.862,
            RadiusOfGyrationX = 3.522,
            MomentOfInertiaY = 1.331,
            SectionModulusY = .845,
            RadiusOfGyrationY = .831,
            TorsionalConstant = .00225,
            WarpingConstant = 69.1,
            PolarRadiusOfGyration = 3.62,
            DistanceToShearCenter = 0
        },
        new()
        {
            Name = "10X80D16",
            Depth = 9.84,
            Width = 3.94,
            Thickness = .0591,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 2.022,
            UnitWeight = 6.88,
            MomentOfInertiaX = 26.153,
            SectionModulusX = 5.314,
            RadiusOfGyrationX = 3.596,
            MomentOfInertiaY = 2.213,
            SectionModulusY = 1.124,
            RadiusOfGyrationY = 1.046,
            TorsionalConstant = .00235,
            WarpingConstant = 110.65,
            PolarRadiusOfGyration = 3.75,
            DistanceToShearCenter = 0
        },
        new()
        {
            Name = "10X80D14",
            Depth = 9.84,
            Width = 3.94,
            Thickness = .0787,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 2.677,
            UnitWeight = 9.11,
            MomentOfInertiaX = 34.414,
            SectionModulusX = 6.993,
            RadiusOfGyrationX = 3.585,
            MomentOfInertiaY = 2.897,
            SectionModulusY = 1.472,
            RadiusOfGyrationY = 1.04,
            TorsionalConstant = .00553,
            WarpingConstant = 142.4,
            PolarRadiusOfGyration = 3.73,
            DistanceToShearCenter = 0
        },
        new()
        {
            Name = "10X80D12",
            Depth = 9.84,
            Width = 3.94,
            Thickness = .0984,
            LipSize = 1.97,
            FilletRadius = .188,
            CrossSectionalArea = 3.329,
            UnitWeight = 11.33,
            MomentOfInertiaX = 42.515,
            SectionModulusX = 8.639,
            RadiusOfGyrationX = 3.574,
            MomentOfInertiaY = 3.562,
            SectionModulusY = 1.809,
            RadiusOfGyrationY = 1.034,
            TorsionalConstant = .01074,
            WarpingConstant = 172.0,
            PolarRadiusOfGyration = 3.72,
            DistanceToShearCenter = 0
        }
    };
}
