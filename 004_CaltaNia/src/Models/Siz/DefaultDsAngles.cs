/*
 * Builds the built-in table of angle sections as a new list on every call, so a caller can change
 * or extend the result without affecting later calls. The table holds twelve rows in three groups
 * of four, typed 'A', 'B' and 'A2'. Each group runs through the same four sizes, in order of
 * rising Area: 1.09, 1.44, 1.94 and 2.4. The Type and Part strings include their single quotes as
 * part of the text, so any code that matches against them must include the quotes too.
 */
using System.Collections.Generic;

namespace CaltaNia.Models.Siz
{
    /// <summary>
    /// Returns default list of DS angles.
    /// </summary>
    public static class DefaultDsAngles
    {
        /// <summary>
        /// Default list of angles.
        /// </summary>
        public static IEnumerable<SizModel.DsAngles> Default()
        {
            // Within each row Width1 equals Width2 and every X property equals its Y counterpart.
            // For example, 'L3X3/16' has MomentOfInertiaX and MomentOfInertiaY both 0.962 and both
            // centroid distances 0.82. Tangent is 1.0 and SteelYield is 36.0 in all twelve rows.
            // Each 'B' row copies the section properties of the 'A' row of the same size, but its
            // weight is doubled: 3.71 for 'L3X3/16' against 7.42 for 'D3X3/16', while Area stays
            // 1.09 in both.
            var dsAngles = new List<SizModel.DsAngles>
            {
                new() { Type = "'A'", Part = "'L3X3/16'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.1875, FilletRadius = 0.5, Weight = 3.71, Area = 1.09, MomentOfInertiaX = 0.962, SectionModulusX = 0.441, RadiusOfGyrationX = 0.939, DistanceToCentroidY = 0.82, MomentOfInertiaY = 0.962, SectionModulusY = 0.441, RadiusOfGyrationY = 0.939, DistanceToCentroidX = 0.82, RadiusOfGyrationZ = 0.596, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A'", Part = "'L3X1/4'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.25, FilletRadius = 0.5625, Weight = 4.9, Area = 1.44, MomentOfInertiaX = 1.24, SectionModulusX = 0.577, RadiusOfGyrationX = 0.93, DistanceToCentroidY = 0.842, MomentOfInertiaY = 1.24, SectionModulusY = 0.577, RadiusOfGyrationY = 0.93, DistanceToCentroidX = 0.842, RadiusOfGyrationZ = 0.592, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A'", Part = "'L4X1/4'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.25, FilletRadius = 0.625, Weight = 6.6, Area = 1.94, MomentOfInertiaX = 3.04, SectionModulusX = 1.05, RadiusOfGyrationX = 1.25, DistanceToCentroidY = 1.09, MomentOfInertiaY = 3.04, SectionModulusY = 1.05, RadiusOfGyrationY = 1.25, DistanceToCentroidX = 1.09, RadiusOfGyrationZ = 0.795, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A'", Part = "'L4X5/16'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.3125, FilletRadius = 0.6875, Weight = 8.2, Area = 2.4, MomentOfInertiaX = 3.71, SectionModulusX = 1.29, RadiusOfGyrationX = 1.24, DistanceToCentroidY = 1.12, MomentOfInertiaY = 3.71, SectionModulusY = 1.29, RadiusOfGyrationY = 1.24, DistanceToCentroidX = 1.12, RadiusOfGyrationZ = 0.791, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'B'", Part = "'D3X3/16'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.1875, FilletRadius = 0.5, Weight = 7.42, Area = 1.09, MomentOfInertiaX = 0.962, SectionModulusX = 0.441, RadiusOfGyrationX = 0.939, DistanceToCentroidY = 0.82, MomentOfInertiaY = 0.962, SectionModulusY = 0.441, RadiusOfGyrationY = 0.939, DistanceToCentroidX = 0.82, RadiusOfGyrationZ = 0.596, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'B'", Part = "'D3X1/4'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.25, FilletRadius = 0.5625, Weight = 9.8, Area = 1.44, MomentOfInertiaX = 1.24, SectionModulusX = 0.577, RadiusOfGyrationX = 0.93, DistanceToCentroidY = 0.842, MomentOfInertiaY = 1.24, SectionModulusY = 0.577, RadiusOfGyrationY = 0.93, DistanceToCentroidX = 0.842, RadiusOfGyrationZ = 0.592, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'B'", Part = "'D4X1/4'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.25, FilletRadius = 0.625, Weight = 13.2, Area = 1.94, MomentOfInertiaX = 3.04, SectionModulusX = 1.05, RadiusOfGyrationX = 1.25, DistanceToCentroidY = 1.09, MomentOfInertiaY = 3.04, SectionModulusY = 1.05, RadiusOfGyrationY = 1.25, DistanceToCentroidX = 1.09, RadiusOfGyrationZ = 0.795, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'B'", Part = "'D4X5/16'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.3125, FilletRadius = 0.6875, Weight = 16.4, Area = 2.4, MomentOfInertiaX = 3.71, SectionModulusX = 1.29, RadiusOfGyrationX = 1.24, DistanceToCentroidY = 1.12, MomentOfInertiaY = 3.71, SectionModulusY = 1.29, RadiusOfGyrationY = 1.24, DistanceToCentroidX = 1.12, RadiusOfGyrationZ = 0.791, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A2'", Part = "'D3X3/16'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.1875, FilletRadius = 0.5, Weight = 7.42, Area = 1.09, MomentOfInertiaX = 0.962, SectionModulusX = 0.441, RadiusOfGyrationX = 0.939, DistanceToCentroidY = 0.82, MomentOfInertiaY = 0.962, SectionModulusY = 0.441, RadiusOfGyrationY = 0.939, DistanceToCentroidX = 0.82, RadiusOfGyrationZ = 0.596, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A2'", Part = "'D3X1/4'", Width1 = 3.0, Width2 = 3.0, Thickness = 0.25, FilletRadius = 0.5625, Weight = 9.8, Area = 1.44, MomentOfInertiaX = 1.24, SectionModulusX = 0.577, RadiusOfGyrationX = 0.93, DistanceToCentroidY = 0.842, MomentOfInertiaY = 1.24, SectionModulusY = 0.577, RadiusOfGyrationY = 0.93, DistanceToCentroidX = 0.842, RadiusOfGyrationZ = 0.592, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A2'", Part = "'D4X1/4'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.25, FilletRadius = 0.625, Weight = 13.2, Area = 1.94, MomentOfInertiaX = 3.04, SectionModulusX = 1.05, RadiusOfGyrationX = 1.25, DistanceToCentroidY = 1.09, MomentOfInertiaY = 3.04, SectionModulusY = 1.05, RadiusOfGyrationY = 1.25, DistanceToCentroidX = 1.09, RadiusOfGyrationZ = 0.795, Tangent = 1.0, SteelYield = 36.0 },
                new() { Type = "'A2'", Part = "'D4X5/16'", Width1 = 4.0, Width2 = 4.0, Thickness = 0.3125, FilletRadius = 0.6875, Weight = 16.4, Area = 2.4, MomentOfInertiaX = 3.71, SectionModulusX = 1.29, RadiusOfGyrationX = 1.24, DistanceToCentroidY = 1.12, MomentOfInertiaY = 3.71, SectionModulusY = 1.29, RadiusOfGyrationY = 1.24, DistanceToCentroidX = 1.12, RadiusOfGyrationZ = 0.791, Tangent = 1.0, SteelYield = 36.0 }
            };

            // The 'A2' rows repeat the 'B' rows field for field apart from Type. A lookup by Part
            // alone therefore finds two matches for each 'D' part and needs Type to tell them
            // apart. The list is returned as IEnumerable, so callers that need indexing or a count
            // must copy it or cast it back to a list.
            return dsAngles;
        }
    }
}
