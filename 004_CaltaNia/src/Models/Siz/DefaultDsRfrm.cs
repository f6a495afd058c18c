/*
 * Builds a fixed catalogue of 154 wide-flange section records and returns it from one static
 * factory method. Each record is a DsRfrm set by an object initializer with a Size designation and
 * thirteen numeric properties. Default creates a new list on every call, adds the records in
 * ascending UnitWeight order, and returns the list as IEnumerable<DsRfrm>. No state is kept
 * between calls, so each caller gets its own records. Many rows can be cross-checked by hand,
 * because the stored radii agree closely with sqrt(I / Area) and the Y-axis moduli with 2 ·
 * MomentOfInertiaY / FlangeWidth.
 */
using System.Collections.Generic;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Models.Siz
{
    /// <summary>
    /// Static holder with no fields. Nothing needs to be set up before calling Default, and there
    /// is no cached catalogue that separate callers could share or overwrite.
    /// </summary>
    public static class DefaultDsRfrm
    {
        /// <summary>
        /// Returns the catalogue in a fixed order. UnitWeight never decreases from the first row
        /// (10) to the last (260), and rows with equal UnitWeight follow the nominal depth in Size,
        /// so W8X15 comes before W10X15. A caller that scans for the first row meeting a
        /// requirement therefore gets the lightest qualifying section, and reordering the Add calls
        /// would change that answer. The result is never null and never empty.
        /// </summary>
        public static IEnumerable<DsRfrm> Default()
        {
            // A fresh list on every call. Every record below is also constructed inside this call,
            // so two calls return entirely separate objects, and editing a returned DsRfrm does
            // not change what the next Default() call produces.
            var dsRfrm = new List<DsRfrm>();

            // First and lightest row. In every row the number after X in Size equals UnitWeight,
            // here 10. Check: sqrt(30.8 / 2.96) = sqrt(10.405) ≈ 3.226, which matches
            // RadiusOfGyrationX 3.22.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X10",
                Area = 2.96,
                Depth = 7.48,
                WebThickness = 0.17,
                FlangeWidth = 3.94,
                FlangeThickness = 0.205,
                UnitWeight = 10,
                RadiusOfGyration = 0.99,
                MomentOfInertiaX = 30.8,
                SectionModulusX = 7.81,
                RadiusOfGyrationX = 3.22,
                MomentOfInertiaY = 2.09,
                SectionModulusY = 1.06,
                RadiusOfGyrationY = 0.841
            });
            // Second W10 weight but listed right after W8X10 because the list is ordered by
            // weight. Check: sqrt(53.8 / 3.54) = sqrt(15.20) ≈ 3.90, and 2 · 2.18 / 3.96 ≈ 1.10
            // matches SectionModulusY.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X12",
                Area = 3.54,
                Depth = 9.45,
                WebThickness = 0.19,
                FlangeWidth = 3.96,
                FlangeThickness = 0.21,
                UnitWeight = 12,
                RadiusOfGyration = 0.96,
                MomentOfInertiaX = 53.8,
                SectionModulusX = 10.9,
                RadiusOfGyrationX = 3.9,
                MomentOfInertiaY = 2.18,
                SectionModulusY = 1.1,
                RadiusOfGyrationY = 0.785
            });
            // Depth 7.48 is the same value as in W8X10; the light W8 rows up to W8X21 all store
            // 7.48. Check: sqrt(39.6 / 3.84) = sqrt(10.31) ≈ 3.21 = RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X13",
                Area = 3.84,
                Depth = 7.48,
                WebThickness = 0.23,
                FlangeWidth = 4,
                FlangeThickness = 0.255,
                UnitWeight = 13,
                RadiusOfGyration = 1.01,
                MomentOfInertiaX = 39.6,
                SectionModulusX = 9.91,
                RadiusOfGyrationX = 3.21,
                MomentOfInertiaY = 2.73,
                SectionModulusY = 1.37,
                RadiusOfGyrationY = 0.843
            });
            // The lightest W12. Y-axis check: sqrt(2.36 / 4.16) = sqrt(0.567) ≈ 0.753, exactly the
            // stored RadiusOfGyrationY. The Y-axis values stay far below the X-axis values for
            // these narrow-flange rows.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X14",
                Area = 4.16,
                Depth = 11.46,
                WebThickness = 0.2,
                FlangeWidth = 3.97,
                FlangeThickness = 0.225,
                UnitWeight = 14,
                RadiusOfGyration = 0.95,
                MomentOfInertiaX = 88.6,
                SectionModulusX = 14.9,
                RadiusOfGyrationX = 4.62,
                MomentOfInertiaY = 2.36,
                SectionModulusY = 1.19,
                RadiusOfGyrationY = 0.753
            });
            // First of two rows with UnitWeight 15. The shallower designation, W8, is placed
            // before W10. Check: 2 · 3.41 / 4.015 = 6.82 / 4.015 ≈ 1.70, which matches
            // SectionModulusY.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X15",
                Area = 4.44,
                Depth = 7.48,
                WebThickness = 0.245,
                FlangeWidth = 4.015,
                FlangeThickness = 0.315,
                UnitWeight = 15,
                RadiusOfGyration = 1.03,
                MomentOfInertiaX = 48,
                SectionModulusX = 11.8,
                RadiusOfGyrationX = 3.29,
                MomentOfInertiaY = 3.41,
                SectionModulusY = 1.7,
                RadiusOfGyrationY = 0.876
            });
            // Second UnitWeight-15 row, with Area 4.41 against 4.44 for W8X15. Check: sqrt(68.9 /
            // 4.41) = sqrt(15.62) ≈ 3.95 = RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X15",
                Area = 4.41,
                Depth = 9.45,
                WebThickness = 0.23,
                FlangeWidth = 4,
                FlangeThickness = 0.27,
                UnitWeight = 15,
                RadiusOfGyration = 0.99,
                MomentOfInertiaX = 68.9,
                SectionModulusX = 13.8,
                RadiusOfGyrationX = 3.95,
                MomentOfInertiaY = 2.89,
                SectionModulusY = 1.45,
                RadiusOfGyrationY = 0.81
            });
            // MomentOfInertiaX is written as the integer literal 103. It converts implicitly to
            // the same type as the 88.6 values assigned to this property elsewhere. Check:
            // sqrt(2.82 / 4.71) ≈ 0.774, close to RadiusOfGyrationY 0.773.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X16",
                Area = 4.71,
                Depth = 11.46,
                WebThickness = 0.22,
                FlangeWidth = 3.99,
                FlangeThickness = 0.265,
                UnitWeight = 16,
                RadiusOfGyration = 0.96,
                MomentOfInertiaX = 103,
                SectionModulusX = 17.1,
                RadiusOfGyrationX = 4.67,
                MomentOfInertiaY = 2.82,
                SectionModulusY = 1.41,
                RadiusOfGyrationY = 0.773
            });
            // Check: 2 · 3.56 / 4.01 = 7.12 / 4.01 ≈ 1.776, which rounds to SectionModulusY 1.78.
            // Depth 9.45 is shared by the W10 rows up to W10X30.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X17",
                Area = 4.99,
                Depth = 9.45,
                WebThickness = 0.24,
                FlangeWidth = 4.01,
                FlangeThickness = 0.33,
                UnitWeight = 17,
                RadiusOfGyration = 1.01,
                MomentOfInertiaX = 81.9,
                SectionModulusX = 16.2,
                RadiusOfGyrationX = 4.05,
                MomentOfInertiaY = 3.56,
                SectionModulusY = 1.78,
                RadiusOfGyrationY = 0.844
            });
            // FlangeWidth jumps from about 4 to 5.25 at this weight within the W8 group, which
            // raises every Y-axis value. Check: sqrt(7.97 / 5.26) = sqrt(1.515) ≈ 1.231, matching
            // RadiusOfGyrationY 1.23.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X18",
                Area = 5.26,
                Depth = 7.48,
                WebThickness = 0.23,
                FlangeWidth = 5.25,
                FlangeThickness = 0.33,
                UnitWeight = 18,
                RadiusOfGyration = 1.39,
                MomentOfInertiaX = 61.9,
                SectionModulusX = 15.2,
                RadiusOfGyrationX = 3.43,
                MomentOfInertiaY = 7.97,
                SectionModulusY = 3.04,
                RadiusOfGyrationY = 1.23
            });
            // First of two rows with UnitWeight 19. Check: sqrt(96.3 / 5.62) = sqrt(17.14) ≈ 4.14,
            // equal to the stored RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X19",
                Area = 5.62,
                Depth = 9.45,
                WebThickness = 0.25,
                FlangeWidth = 4.02,
                FlangeThickness = 0.395,
                UnitWeight = 19,
                RadiusOfGyration = 1.03,
                MomentOfInertiaX = 96.3,
                SectionModulusX = 18.8,
                RadiusOfGyrationX = 4.14,
                MomentOfInertiaY = 4.29,
                SectionModulusY = 2.14,
                RadiusOfGyrationY = 0.874
            });
            // RadiusOfGyration is the integer literal 1 and converts like the decimal values in
            // other rows. Check: sqrt(3.76 / 5.57) = sqrt(0.675) ≈ 0.822 = RadiusOfGyrationY.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X19",
                Area = 5.57,
                Depth = 11.46,
                WebThickness = 0.235,
                FlangeWidth = 4.005,
                FlangeThickness = 0.35,
                UnitWeight = 19,
                RadiusOfGyration = 1,
                MomentOfInertiaX = 130,
                SectionModulusX = 21.3,
                RadiusOfGyrationX = 4.82,
                MomentOfInertiaY = 3.76,
                SectionModulusY = 1.88,
                RadiusOfGyrationY = 0.822
            });
            // Last W8 row with Depth 7.48. Check: 2 · 9.77 / 5.27 = 19.54 / 5.27 ≈ 3.708, which
            // rounds to SectionModulusY 3.71.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X21",
                Area = 6.16,
                Depth = 7.48,
                WebThickness = 0.25,
                FlangeWidth = 5.27,
                FlangeThickness = 0.4,
                UnitWeight = 21,
                RadiusOfGyration = 1.41,
                MomentOfInertiaX = 75.3,
                SectionModulusX = 18.2,
                RadiusOfGyrationX = 3.49,
                MomentOfInertiaY = 9.77,
                SectionModulusY = 3.71,
                RadiusOfGyrationY = 1.26
            });
            // First of three rows with UnitWeight 22, ordered W10, W12, W14. Check: sqrt(11.4 /
            // 6.49) = sqrt(1.757) ≈ 1.325, which rounds to RadiusOfGyrationY 1.33.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X22",
                Area = 6.49,
                Depth = 9.45,
                WebThickness = 0.24,
                FlangeWidth = 5.75,
                FlangeThickness = 0.36,
                UnitWeight = 22,
                RadiusOfGyration = 1.51,
                MomentOfInertiaX = 118,
                SectionModulusX = 23.2,
                RadiusOfGyrationX = 4.27,
                MomentOfInertiaY = 11.4,
                SectionModulusY = 3.97,
                RadiusOfGyrationY = 1.33
            });
            // Check: sqrt(156 / 6.48) = sqrt(24.07) ≈ 4.907, which rounds to RadiusOfGyrationX
            // 4.91. The Area is nearly the same as its UnitWeight-22 neighbours, 6.49 and 6.49.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X22",
                Area = 6.48,
                Depth = 11.46,
                WebThickness = 0.26,
                FlangeWidth = 4.03,
                FlangeThickness = 0.425,
                UnitWeight = 22,
                RadiusOfGyration = 1.02,
                MomentOfInertiaX = 156,
                SectionModulusX = 25.4,
                RadiusOfGyrationX = 4.91,
                MomentOfInertiaY = 4.66,
                SectionModulusY = 2.31,
                RadiusOfGyrationY = 0.847
            });
            // Lightest W14. Depth 13.07 is shared by W14 rows up to W14X38. MomentOfInertiaY is
            // the integer 7, and 2 · 7 / 5 = 2.8 exactly equals SectionModulusY.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X22",
                Area = 6.49,
                Depth = 13.07,
                WebThickness = 0.23,
                FlangeWidth = 5,
                FlangeThickness = 0.335,
                UnitWeight = 22,
                RadiusOfGyration = 1.25,
                MomentOfInertiaX = 199,
                SectionModulusX = 29,
                RadiusOfGyrationX = 5.54,
                MomentOfInertiaY = 7,
                SectionModulusY = 2.8,
                RadiusOfGyrationY = 1.04
            });
            // From this weight upward every W8 row stores Depth 7.13 instead of 7.48. Check:
            // sqrt(82.8 / 7.08) = sqrt(11.69) ≈ 3.42 = RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X24",
                Area = 7.08,
                Depth = 7.13,
                WebThickness = 0.245,
                FlangeWidth = 6.495,
                FlangeThickness = 0.4,
                UnitWeight = 24,
                RadiusOfGyration = 1.76,
                MomentOfInertiaX = 82.8,
                SectionModulusX = 20.9,
                RadiusOfGyrationX = 3.42,
                MomentOfInertiaY = 18.3,
                SectionModulusY = 5.63,
                RadiusOfGyrationY = 1.61
            });
            // First of four rows with UnitWeight 26, ordered W10, W12, W14, W16. Check: sqrt(14.1
            // / 7.61) = sqrt(1.853) ≈ 1.361, matching RadiusOfGyrationY 1.36.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X26",
                Area = 7.61,
                Depth = 9.45,
                WebThickness = 0.26,
                FlangeWidth = 5.77,
                FlangeThickness = 0.44,
                UnitWeight = 26,
                RadiusOfGyration = 1.54,
                MomentOfInertiaX = 144,
                SectionModulusX = 27.9,
                RadiusOfGyrationX = 4.35,
                MomentOfInertiaY = 14.1,
                SectionModulusY = 4.89,
                RadiusOfGyrationY = 1.36
            });
            // Second UnitWeight-26 row. Its wide 6.49 FlangeWidth gives a much larger
            // MomentOfInertiaY (17.3) than W14X26 (8.91), even though the two Areas are almost
            // equal.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X26",
                Area = 7.65,
                Depth = 11.46,
                WebThickness = 0.23,
                FlangeWidth = 6.49,
                FlangeThickness = 0.38,
                UnitWeight = 26,
                RadiusOfGyration = 1.72,
                MomentOfInertiaX = 204,
                SectionModulusX = 33.4,
                RadiusOfGyrationX = 5.17,
                MomentOfInertiaY = 17.3,
                SectionModulusY = 5.34,
                RadiusOfGyrationY = 1.51
            });
            // Check: sqrt(8.91 / 7.69) = sqrt(1.159) ≈ 1.076, close to RadiusOfGyrationY 1.08.
            // MomentOfInertiaX 245 sits between the W12X26 and W16X26 rows.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X26",
                Area = 7.69,
                Depth = 13.07,
                WebThickness = 0.255,
                FlangeWidth = 5.025,
                FlangeThickness = 0.42,
                UnitWeight = 26,
                RadiusOfGyration = 1.28,
                MomentOfInertiaX = 245,
                SectionModulusX = 35.3,
                RadiusOfGyrationX = 5.65,
                MomentOfInertiaY = 8.91,
                SectionModulusY = 3.54,
                RadiusOfGyrationY = 1.08
            });
            // Lightest W16. Depth is the integer 15, and every W16 row stores that same Depth.
            // Check: sqrt(301 / 7.68) = sqrt(39.19) ≈ 6.26 = RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X26",
                Area = 7.68,
                Depth = 15,
                WebThickness = 0.25,
                FlangeWidth = 5.5,
                FlangeThickness = 0.345,
                UnitWeight = 26,
                RadiusOfGyration = 1.36,
                MomentOfInertiaX = 301,
                SectionModulusX = 38.4,
                RadiusOfGyrationX = 6.26,
                MomentOfInertiaY = 9.59,
                SectionModulusY = 3.49,
                RadiusOfGyrationY = 1.12
            });
            // Check: sqrt(21.7 / 8.25) = sqrt(2.630) ≈ 1.622, matching RadiusOfGyrationY 1.62.
            // UnitWeight / Area = 28 / 8.25 ≈ 3.39, close to the ratio found in other rows.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X28",
                Area = 8.25,
                Depth = 7.13,
                WebThickness = 0.285,
                FlangeWidth = 6.535,
                FlangeThickness = 0.465,
                UnitWeight = 28,
                RadiusOfGyration = 1.77,
                MomentOfInertiaX = 98,
                SectionModulusX = 24.3,
                RadiusOfGyrationX = 3.45,
                MomentOfInertiaY = 21.7,
                SectionModulusY = 6.63,
                RadiusOfGyrationY = 1.62
            });
            // Last W10 row with Depth 9.45. Check: 2 · 16.7 / 5.81 = 33.4 / 5.81 ≈ 5.749, matching
            // SectionModulusY 5.75.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X30",
                Area = 8.84,
                Depth = 9.45,
                WebThickness = 0.3,
                FlangeWidth = 5.81,
                FlangeThickness = 0.51,
                UnitWeight = 30,
                RadiusOfGyration = 1.55,
                MomentOfInertiaX = 170,
                SectionModulusX = 32.4,
                RadiusOfGyrationX = 4.38,
                MomentOfInertiaY = 16.7,
                SectionModulusY = 5.75,
                RadiusOfGyrationY = 1.37
            });
            // Second of three rows with UnitWeight 30. Check: sqrt(20.3 / 8.79) = sqrt(2.309) ≈
            // 1.520, equal to RadiusOfGyrationY 1.52.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X30",
                Area = 8.79,
                Depth = 11.46,
                WebThickness = 0.26,
                FlangeWidth = 6.52,
                FlangeThickness = 0.44,
                UnitWeight = 30,
                RadiusOfGyration = 1.73,
                MomentOfInertiaX = 238,
                SectionModulusX = 38.6,
                RadiusOfGyrationX = 5.21,
                MomentOfInertiaY = 20.3,
                SectionModulusY = 6.24,
                RadiusOfGyrationY = 1.52
            });
            // Check: 2 · 19.6 / 6.73 = 39.2 / 6.73 ≈ 5.825, matching SectionModulusY 5.82. Areas
            // 8.84, 8.79 and 8.85 across the three UnitWeight-30 rows stay within 0.06 of each
            // other.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X30",
                Area = 8.85,
                Depth = 13.07,
                WebThickness = 0.27,
                FlangeWidth = 6.73,
                FlangeThickness = 0.385,
                UnitWeight = 30,
                RadiusOfGyration = 1.74,
                MomentOfInertiaX = 291,
                SectionModulusX = 42,
                RadiusOfGyrationX = 5.73,
                MomentOfInertiaY = 19.6,
                SectionModulusY = 5.82,
                RadiusOfGyrationY = 1.49
            });
            // FlangeWidth widens again, to 7.995, within the W8 group. Check: sqrt(110 / 9.13) =
            // sqrt(12.05) ≈ 3.47 = RadiusOfGyrationX.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X31",
                Area = 9.13,
                Depth = 7.13,
                WebThickness = 0.285,
                FlangeWidth = 7.995,
                FlangeThickness = 0.435,
                UnitWeight = 31,
                RadiusOfGyration = 2.18,
                MomentOfInertiaX = 110,
                SectionModulusX = 27.5,
                RadiusOfGyrationX = 3.47,
                MomentOfInertiaY = 37.1,
                SectionModulusY = 9.27,
                RadiusOfGyrationY = 2.02
            });
            // Second UnitWeight-31 row, after W8X31. Check: sqrt(12.4 / 9.12) = sqrt(1.360) ≈
            // 1.166, which rounds to RadiusOfGyrationY 1.17.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X31",
                Area = 9.12,
                Depth = 15,
                WebThickness = 0.275,
                FlangeWidth = 5.525,
                FlangeThickness = 0.44,
                UnitWeight = 31,
                RadiusOfGyration = 1.39,
                MomentOfInertiaX = 375,
                SectionModulusX = 47.2,
                RadiusOfGyrationX = 6.41,
                MomentOfInertiaY = 12.4,
                SectionModulusY = 4.49,
                RadiusOfGyrationY = 1.17
            });
            // Depth 8.83 here differs from the 8.86 stored for every heavier W10 row.
            // MomentOfInertiaX 170 equals the W10X30 value. Check: 2 · 36.6 / 7.96 ≈ 9.20 =
            // SectionModulusY.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X33",
                Area = 9.71,
                Depth = 8.83,
                WebThickness = 0.29,
                FlangeWidth = 7.96,
                FlangeThickness = 0.435,
                UnitWeight = 33,
                RadiusOfGyration = 2.14,
                MomentOfInertiaX = 170,
                SectionModulusX = 35,
                RadiusOfGyrationX = 4.19,
                MomentOfInertiaY = 36.6,
                SectionModulusY = 9.2,
                RadiusOfGyrationY = 1.94
            });
            // Area is the integer literal 10, which makes this check easy: sqrt(340 / 10) =
            // sqrt(34) ≈ 5.831, matching RadiusOfGyrationX 5.83.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X34",
                Area = 10,
                Depth = 13.07,
                WebThickness = 0.285,
                FlangeWidth = 6.745,
                FlangeThickness = 0.455,
                UnitWeight = 34,
                RadiusOfGyration = 1.76,
                MomentOfInertiaX = 340,
                SectionModulusX = 48.6,
                RadiusOfGyrationX = 5.83,
                MomentOfInertiaY = 23.3,
                SectionModulusY = 6.91,
                RadiusOfGyrationY = 1.53
            });
            // First of three UnitWeight-35 rows, and all three store Area 10.3. Check: sqrt(42.6 /
            // 10.3) = sqrt(4.136) ≈ 2.034, matching RadiusOfGyrationY 2.03.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X35",
                Area = 10.3,
                Depth = 7.13,
                WebThickness = 0.31,
                FlangeWidth = 8.02,
                FlangeThickness = 0.495,
                UnitWeight = 35,
                RadiusOfGyration = 2.2,
                MomentOfInertiaX = 127,
                SectionModulusX = 31.2,
                RadiusOfGyrationX = 3.51,
                MomentOfInertiaY = 42.6,
                SectionModulusY = 10.6,
                RadiusOfGyrationY = 2.03
            });
            // Last W12 row with Depth 11.46. With the same Area as its UnitWeight-35 neighbours,
            // MomentOfInertiaX 285 falls between 127 for the W8 and 510 for the W18.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X35",
                Area = 10.3,
                Depth = 11.46,
                WebThickness = 0.3,
                FlangeWidth = 6.56,
                FlangeThickness = 0.52,
                UnitWeight = 35,
                RadiusOfGyration = 1.74,
                MomentOfInertiaX = 285,
                SectionModulusX = 45.6,
                RadiusOfGyrationX = 5.25,
                MomentOfInertiaY = 24.5,
                SectionModulusY = 7.47,
                RadiusOfGyrationY = 1.54
            });
            // Lightest W18. Depth 16.85 is shared by every W18 row. Check: sqrt(510 / 10.3) =
            // sqrt(49.51) ≈ 7.037, matching RadiusOfGyrationX 7.04.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X35",
                Area = 10.3,
                Depth = 16.85,
                WebThickness = 0.3,
                FlangeWidth = 6,
                FlangeThickness = 0.425,
                UnitWeight = 35,
                RadiusOfGyration = 1.49,
                MomentOfInertiaX = 510,
                SectionModulusX = 57.6,
                RadiusOfGyrationX = 7.04,
                MomentOfInertiaY = 15.3,
                SectionModulusY = 5.12,
                RadiusOfGyrationY = 1.22
            });
            // SectionModulusY is the integer 7. Check: 2 · 24.5 / 6.985 = 49 / 6.985 ≈ 7.015,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X36",
                Area = 10.6,
                Depth = 15,
                WebThickness = 0.295,
                FlangeWidth = 6.985,
                FlangeThickness = 0.43,
                UnitWeight = 36,
                RadiusOfGyration = 1.79,
                MomentOfInertiaX = 448,
                SectionModulusX = 56.5,
                RadiusOfGyrationX = 6.51,
                MomentOfInertiaY = 24.5,
                SectionModulusY = 7,
                RadiusOfGyrationY = 1.52
            });
            // Last W14 row with Depth 13.07. Check: sqrt(26.7 / 11.2) = sqrt(2.384) ≈ 1.544, close
            // to RadiusOfGyrationY 1.55.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X38",
                Area = 11.2,
                Depth = 13.07,
                WebThickness = 0.31,
                FlangeWidth = 6.77,
                FlangeThickness = 0.515,
                UnitWeight = 38,
                RadiusOfGyration = 1.77,
                MomentOfInertiaX = 385,
                SectionModulusX = 54.6,
                RadiusOfGyrationX = 5.87,
                MomentOfInertiaY = 26.7,
                SectionModulusY = 7.88,
                RadiusOfGyrationY = 1.55
            });
            // From this weight upward every W10 row stores Depth 8.86. MomentOfInertiaY is the
            // integer 45. Check: sqrt(45 / 11.5) = sqrt(3.913) ≈ 1.978, matching RadiusOfGyrationY
            // 1.98.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X39",
                Area = 11.5,
                Depth = 8.86,
                WebThickness = 0.315,
                FlangeWidth = 7.985,
                FlangeThickness = 0.53,
                UnitWeight = 39,
                RadiusOfGyration = 2.16,
                MomentOfInertiaX = 209,
                SectionModulusX = 42.1,
                RadiusOfGyrationX = 4.27,
                MomentOfInertiaY = 45,
                SectionModulusY = 11.3,
                RadiusOfGyrationY = 1.98
            });
            // First of four rows with UnitWeight 40, ordered W8, W12, W16, W18. Check: 2 · 49.1 /
            // 8.07 = 98.2 / 8.07 ≈ 12.17, which rounds to SectionModulusY 12.2.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X40",
                Area = 11.7,
                Depth = 7.13,
                WebThickness = 0.36,
                FlangeWidth = 8.07,
                FlangeThickness = 0.56,
                UnitWeight = 40,
                RadiusOfGyration = 2.21,
                MomentOfInertiaX = 146,
                SectionModulusX = 35.5,
                RadiusOfGyrationX = 3.53,
                MomentOfInertiaY = 49.1,
                SectionModulusY = 12.2,
                RadiusOfGyrationY = 2.04
            });
            // From here every W12 row stores Depth 10.91. SectionModulusY is the integer 11.
            // Check: sqrt(310 / 11.8) = sqrt(26.27) ≈ 5.126, which rounds to RadiusOfGyrationX
            // 5.13.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X40",
                Area = 11.8,
                Depth = 10.91,
                WebThickness = 0.295,
                FlangeWidth = 8.005,
                FlangeThickness = 0.515,
                UnitWeight = 40,
                RadiusOfGyration = 2.14,
                MomentOfInertiaX = 310,
                SectionModulusX = 51.9,
                RadiusOfGyrationX = 5.13,
                MomentOfInertiaY = 44.1,
                SectionModulusY = 11,
                RadiusOfGyrationY = 1.93
            });
            // Area 11.8 is shared with W12X40 and W18X40. Check: sqrt(518 / 11.8) = sqrt(43.90) ≈
            // 6.626, matching RadiusOfGyrationX 6.63.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X40",
                Area = 11.8,
                Depth = 15,
                WebThickness = 0.305,
                FlangeWidth = 6.995,
                FlangeThickness = 0.505,
                UnitWeight = 40,
                RadiusOfGyration = 1.82,
                MomentOfInertiaX = 518,
                SectionModulusX = 64.7,
                RadiusOfGyrationX = 6.63,
                MomentOfInertiaY = 28.9,
                SectionModulusY = 8.25,
                RadiusOfGyrationY = 1.57
            });
            // Check: sqrt(19.1 / 11.8) = sqrt(1.619) ≈ 1.272, matching RadiusOfGyrationY 1.27. Of
            // the four UnitWeight-40 rows this one has the largest MomentOfInertiaX, 612.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X40",
                Area = 11.8,
                Depth = 16.85,
                WebThickness = 0.315,
                FlangeWidth = 6.015,
                FlangeThickness = 0.525,
                UnitWeight = 40,
                RadiusOfGyration = 1.52,
                MomentOfInertiaX = 612,
                SectionModulusX = 68.4,
                RadiusOfGyrationX = 7.21,
                MomentOfInertiaY = 19.1,
                SectionModulusY = 6.35,
                RadiusOfGyrationY = 1.27
            });
            // Depth and Area are both 12.6 here, two separate properties that happen to hold the
            // same value. Every heavier W14 row keeps Depth 12.6. Check: 2 · 45.2 / 7.995 ≈ 11.31
            // = SectionModulusY 11.3.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X43",
                Area = 12.6,
                Depth = 12.6,
                WebThickness = 0.305,
                FlangeWidth = 7.995,
                FlangeThickness = 0.53,
                UnitWeight = 43,
                RadiusOfGyration = 2.12,
                MomentOfInertiaX = 428,
                SectionModulusX = 62.7,
                RadiusOfGyrationX = 5.82,
                MomentOfInertiaY = 45.2,
                SectionModulusY = 11.3,
                RadiusOfGyrationY = 1.89
            });
            // Lightest W21. Depth 19.76 is shared by every W21 row. Area is the integer 13. Check:
            // sqrt(20.7 / 13) = sqrt(1.592) ≈ 1.262, matching RadiusOfGyrationY 1.26.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X44",
                Area = 13,
                Depth = 19.76,
                WebThickness = 0.35,
                FlangeWidth = 6.5,
                FlangeThickness = 0.45,
                UnitWeight = 44,
                RadiusOfGyration = 1.57,
                MomentOfInertiaX = 843,
                SectionModulusX = 81.6,
                RadiusOfGyrationX = 8.06,
                MomentOfInertiaY = 20.7,
                SectionModulusY = 6.36,
                RadiusOfGyrationY = 1.26
            });
            // First of three rows with UnitWeight 45. Check: 2 · 53.4 / 8.02 = 106.8 / 8.02 ≈
            // 13.32, which rounds to SectionModulusY 13.3.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X45",
                Area = 13.3,
                Depth = 8.86,
                WebThickness = 0.35,
                FlangeWidth = 8.02,
                FlangeThickness = 0.62,
                UnitWeight = 45,
                RadiusOfGyration = 2.18,
                MomentOfInertiaX = 248,
                SectionModulusX = 49.1,
                RadiusOfGyrationX = 4.32,
                MomentOfInertiaY = 53.4,
                SectionModulusY = 13.3,
                RadiusOfGyrationY = 2.01
            });
            // MomentOfInertiaY is the integer 50. Check: 2 · 50 / 8.045 = 100 / 8.045 ≈ 12.43,
            // which rounds to SectionModulusY 12.4.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X45",
                Area = 13.2,
                Depth = 10.91,
                WebThickness = 0.335,
                FlangeWidth = 8.045,
                FlangeThickness = 0.575,
                UnitWeight = 45,
                RadiusOfGyration = 2.15,
                MomentOfInertiaX = 350,
                SectionModulusX = 58.1,
                RadiusOfGyrationX = 5.15,
                MomentOfInertiaY = 50,
                SectionModulusY = 12.4,
                RadiusOfGyrationY = 1.94
            });
            // Check: sqrt(32.8 / 13.3) = sqrt(2.466) ≈ 1.570, matching RadiusOfGyrationY 1.57. The
            // Area is 13.3, the same as W10X45.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X45",
                Area = 13.3,
                Depth = 15,
                WebThickness = 0.345,
                FlangeWidth = 7.035,
                FlangeThickness = 0.565,
                UnitWeight = 45,
                RadiusOfGyration = 1.83,
                MomentOfInertiaX = 586,
                SectionModulusX = 72.7,
                RadiusOfGyrationX = 6.65,
                MomentOfInertiaY = 32.8,
                SectionModulusY = 9.34,
                RadiusOfGyrationY = 1.57
            });
            // Check: 2 · 22.5 / 6.06 = 45 / 6.06 ≈ 7.43, equal to SectionModulusY. The narrow 6.06
            // flange keeps the Y-axis values low next to the large MomentOfInertiaX of 712.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X46",
                Area = 13.5,
                Depth = 16.85,
                WebThickness = 0.36,
                FlangeWidth = 6.06,
                FlangeThickness = 0.605,
                UnitWeight = 46,
                RadiusOfGyration = 1.54,
                MomentOfInertiaX = 712,
                SectionModulusX = 78.8,
                RadiusOfGyrationX = 7.25,
                MomentOfInertiaY = 22.5,
                SectionModulusY = 7.43,
                RadiusOfGyrationY = 1.29
            });
            // SectionModulusY is the integer 15. Check: 2 · 60.9 / 8.11 = 121.8 / 8.11 ≈ 15.02,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X48",
                Area = 14.1,
                Depth = 7.13,
                WebThickness = 0.4,
                FlangeWidth = 8.11,
                FlangeThickness = 0.685,
                UnitWeight = 48,
                RadiusOfGyration = 2.23,
                MomentOfInertiaX = 184,
                SectionModulusX = 43.3,
                RadiusOfGyrationX = 3.61,
                MomentOfInertiaY = 60.9,
                SectionModulusY = 15,
                RadiusOfGyrationY = 2.08
            });
            // Second UnitWeight-48 row, with the same Area 14.1 as W8X48. Check: sqrt(51.4 / 14.1)
            // = sqrt(3.645) ≈ 1.909, matching RadiusOfGyrationY 1.91.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X48",
                Area = 14.1,
                Depth = 12.6,
                WebThickness = 0.34,
                FlangeWidth = 8.03,
                FlangeThickness = 0.595,
                UnitWeight = 48,
                RadiusOfGyration = 2.13,
                MomentOfInertiaX = 485,
                SectionModulusX = 70.3,
                RadiusOfGyrationX = 5.85,
                MomentOfInertiaY = 51.4,
                SectionModulusY = 12.8,
                RadiusOfGyrationY = 1.91
            });
            // FlangeWidth is the integer 10, which makes this check exact: 2 · 93.4 / 10 = 18.68,
            // matching SectionModulusY 18.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X49",
                Area = 14.4,
                Depth = 8.86,
                WebThickness = 0.34,
                FlangeWidth = 10,
                FlangeThickness = 0.56,
                UnitWeight = 49,
                RadiusOfGyration = 2.74,
                MomentOfInertiaX = 272,
                SectionModulusX = 54.6,
                RadiusOfGyrationX = 4.35,
                MomentOfInertiaY = 93.4,
                SectionModulusY = 18.7,
                RadiusOfGyrationY = 2.54
            });
            // First of four UnitWeight-50 rows, and all four store Area 14.7. Check: sqrt(394 /
            // 14.7) = sqrt(26.80) ≈ 5.177, matching RadiusOfGyrationX 5.18.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X50",
                Area = 14.7,
                Depth = 10.91,
                WebThickness = 0.37,
                FlangeWidth = 8.08,
                FlangeThickness = 0.64,
                UnitWeight = 50,
                RadiusOfGyration = 2.17,
                MomentOfInertiaX = 394,
                SectionModulusX = 64.7,
                RadiusOfGyrationX = 5.18,
                MomentOfInertiaY = 56.3,
                SectionModulusY = 13.9,
                RadiusOfGyrationY = 1.96
            });
            // SectionModulusX is the integer 81. Check: sqrt(37.2 / 14.7) = sqrt(2.531) ≈ 1.591,
            // matching RadiusOfGyrationY 1.59.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X50",
                Area = 14.7,
                Depth = 15,
                WebThickness = 0.38,
                FlangeWidth = 7.07,
                FlangeThickness = 0.63,
                UnitWeight = 50,
                RadiusOfGyration = 1.84,
                MomentOfInertiaX = 659,
                SectionModulusX = 81,
                RadiusOfGyrationX = 6.68,
                MomentOfInertiaY = 37.2,
                SectionModulusY = 10.5,
                RadiusOfGyrationY = 1.59
            });
            // Check: 2 · 40.1 / 7.495 = 80.2 / 7.495 ≈ 10.70, equal to SectionModulusY 10.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X50",
                Area = 14.7,
                Depth = 16.85,
                WebThickness = 0.355,
                FlangeWidth = 7.495,
                FlangeThickness = 0.57,
                UnitWeight = 50,
                RadiusOfGyration = 1.94,
                MomentOfInertiaX = 800,
                SectionModulusX = 88.9,
                RadiusOfGyrationX = 7.38,
                MomentOfInertiaY = 40.1,
                SectionModulusY = 10.7,
                RadiusOfGyrationY = 1.65
            });
            // Last of the UnitWeight-50 rows, following the depth order 12, 16, 18, 21. Check:
            // sqrt(984 / 14.7) = sqrt(66.94) ≈ 8.182, matching RadiusOfGyrationX 8.18.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X50",
                Area = 14.7,
                Depth = 19.76,
                WebThickness = 0.38,
                FlangeWidth = 6.53,
                FlangeThickness = 0.535,
                UnitWeight = 50,
                RadiusOfGyration = 1.6,
                MomentOfInertiaX = 984,
                SectionModulusX = 94.5,
                RadiusOfGyrationX = 8.18,
                MomentOfInertiaY = 24.9,
                SectionModulusY = 7.64,
                RadiusOfGyrationY = 1.3
            });
            // Check: sqrt(95.8 / 15.6) = sqrt(6.141) ≈ 2.478, matching RadiusOfGyrationY 2.48. The
            // roughly 10-wide flange gives far larger Y-axis values than the W14X53 that follows.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X53",
                Area = 15.6,
                Depth = 10.91,
                WebThickness = 0.345,
                FlangeWidth = 9.995,
                FlangeThickness = 0.575,
                UnitWeight = 53,
                RadiusOfGyration = 2.71,
                MomentOfInertiaX = 425,
                SectionModulusX = 70.6,
                RadiusOfGyrationX = 5.23,
                MomentOfInertiaY = 95.8,
                SectionModulusY = 19.2,
                RadiusOfGyrationY = 2.48
            });
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X53",
                Area = 15.6,
                Depth = 12.6,
                WebThickness = 0.37,
                FlangeWidth = 8.06,
                FlangeThickness = 0.66,
                UnitWeight = 53,
                RadiusOfGyration = 2.15,
                MomentOfInertiaX = 541,
                SectionModulusX = 77.8,
                RadiusOfGyrationX = 5.89,
                MomentOfInertiaY = 57.7,
                SectionModulusY = 14.3,
                RadiusOfGyrationY = 1.92
            });
            // SectionModulusX is the integer 60. With UnitWeight 54 this row goes after both
            // UnitWeight-53 rows, even though W10 is shallower than both.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X54",
                Area = 15.8,
                Depth = 8.86,
                WebThickness = 0.37,
                FlangeWidth = 10.03,
                FlangeThickness = 0.615,
                UnitWeight = 54,
                RadiusOfGyration = 2.75,
                MomentOfInertiaX = 303,
                SectionModulusX = 60,
                RadiusOfGyrationX = 4.37,
                MomentOfInertiaY = 103,
                SectionModulusY = 20.6,
                RadiusOfGyrationY = 2.56
            });
            // First of two rows with UnitWeight 55. Check: sqrt(890 / 16.2) = sqrt(54.94) ≈ 7.412,
            // matching RadiusOfGyrationX 7.41.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X55",
                Area = 16.2,
                Depth = 16.85,
                WebThickness = 0.39,
                FlangeWidth = 7.53,
                FlangeThickness = 0.63,
                UnitWeight = 55,
                RadiusOfGyration = 1.95,
                MomentOfInertiaX = 890,
                SectionModulusX = 98.3,
                RadiusOfGyrationX = 7.41,
                MomentOfInertiaY = 44.9,
                SectionModulusY = 11.9,
                RadiusOfGyrationY = 1.67
            });
            // Lightest W24. Depth 22.56 is shared by every W24 row. Check: sqrt(29.1 / 16.2) =
            // sqrt(1.796) ≈ 1.340, equal to RadiusOfGyrationY 1.34.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X55",
                Area = 16.2,
                Depth = 22.56,
                WebThickness = 0.395,
                FlangeWidth = 7.005,
                FlangeThickness = 0.505,
                UnitWeight = 55,
                RadiusOfGyration = 1.68,
                MomentOfInertiaX = 1350,
                SectionModulusX = 114,
                RadiusOfGyrationX = 9.11,
                MomentOfInertiaY = 29.1,
                SectionModulusY = 8.3,
                RadiusOfGyrationY = 1.34
            });
            // Check: 2 · 43.1 / 7.12 = 86.2 / 7.12 ≈ 12.11, which rounds to SectionModulusY 12.1.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X57",
                Area = 16.8,
                Depth = 15,
                WebThickness = 0.43,
                FlangeWidth = 7.12,
                FlangeThickness = 0.715,
                UnitWeight = 57,
                RadiusOfGyration = 1.86,
                MomentOfInertiaX = 758,
                SectionModulusX = 92.2,
                RadiusOfGyrationX = 6.72,
                MomentOfInertiaY = 43.1,
                SectionModulusY = 12.1,
                RadiusOfGyrationY = 1.6
            });
            // SectionModulusX is the integer 111. Check: sqrt(30.6 / 16.7) = sqrt(1.832) ≈ 1.354,
            // matching RadiusOfGyrationY 1.35.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X57",
                Area = 16.7,
                Depth = 19.76,
                WebThickness = 0.405,
                FlangeWidth = 6.555,
                FlangeThickness = 0.65,
                UnitWeight = 57,
                RadiusOfGyration = 1.64,
                MomentOfInertiaX = 1170,
                SectionModulusX = 111,
                RadiusOfGyrationX = 8.36,
                MomentOfInertiaY = 30.6,
                SectionModulusY = 9.35,
                RadiusOfGyrationY = 1.35
            });
            // SectionModulusX is the integer 52. Check: sqrt(75.1 / 17.1) = sqrt(4.392) ≈ 2.096,
            // which rounds to RadiusOfGyrationY 2.1.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X58",
                Area = 17.1,
                Depth = 7.13,
                WebThickness = 0.51,
                FlangeWidth = 8.22,
                FlangeThickness = 0.81,
                UnitWeight = 58,
                RadiusOfGyration = 2.26,
                MomentOfInertiaX = 228,
                SectionModulusX = 52,
                RadiusOfGyrationX = 3.65,
                MomentOfInertiaY = 75.1,
                SectionModulusY = 18.3,
                RadiusOfGyrationY = 2.1
            });
            // Area 17 and MomentOfInertiaY 107 are both integer literals. Check: sqrt(107 / 17) =
            // sqrt(6.294) ≈ 2.509, matching RadiusOfGyrationY 2.51.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X58",
                Area = 17,
                Depth = 10.91,
                WebThickness = 0.36,
                FlangeWidth = 10.01,
                FlangeThickness = 0.64,
                UnitWeight = 58,
                RadiusOfGyration = 2.72,
                MomentOfInertiaX = 475,
                SectionModulusX = 78,
                RadiusOfGyrationX = 5.28,
                MomentOfInertiaY = 107,
                SectionModulusY = 21.4,
                RadiusOfGyrationY = 2.51
            });
            // SectionModulusY is the integer 23. Check: 2 · 116 / 10.08 = 232 / 10.08 ≈ 23.02,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X60",
                Area = 17.6,
                Depth = 8.86,
                WebThickness = 0.42,
                FlangeWidth = 10.08,
                FlangeThickness = 0.68,
                UnitWeight = 60,
                RadiusOfGyration = 2.77,
                MomentOfInertiaX = 341,
                SectionModulusX = 66.7,
                RadiusOfGyrationX = 4.39,
                MomentOfInertiaY = 116,
                SectionModulusY = 23,
                RadiusOfGyrationY = 2.57
            });
            // MomentOfInertiaX 984 is the same value as in W21X50. Check: 2 · 50.1 / 7.555 = 100.2
            // / 7.555 ≈ 13.26, which rounds to SectionModulusY 13.3.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X60",
                Area = 17.6,
                Depth = 16.85,
                WebThickness = 0.415,
                FlangeWidth = 7.555,
                FlangeThickness = 0.695,
                UnitWeight = 60,
                RadiusOfGyration = 1.96,
                MomentOfInertiaX = 984,
                SectionModulusX = 108,
                RadiusOfGyrationX = 7.47,
                MomentOfInertiaY = 50.1,
                SectionModulusY = 13.3,
                RadiusOfGyrationY = 1.69
            });
            // MomentOfInertiaY 107 repeats the W12X58 value. Check: sqrt(640 / 17.9) = sqrt(35.75)
            // ≈ 5.979, which rounds to RadiusOfGyrationX 5.98.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X61",
                Area = 17.9,
                Depth = 12.6,
                WebThickness = 0.375,
                FlangeWidth = 9.995,
                FlangeThickness = 0.645,
                UnitWeight = 61,
                RadiusOfGyration = 2.7,
                MomentOfInertiaX = 640,
                SectionModulusX = 92.2,
                RadiusOfGyrationX = 5.98,
                MomentOfInertiaY = 107,
                SectionModulusY = 21.5,
                RadiusOfGyrationY = 2.45
            });
            // First of two UnitWeight-62 rows, with W21 before W24. Check: sqrt(57.5 / 18.3) =
            // sqrt(3.142) ≈ 1.773, matching RadiusOfGyrationY 1.77.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X62",
                Area = 18.3,
                Depth = 19.76,
                WebThickness = 0.4,
                FlangeWidth = 8.24,
                FlangeThickness = 0.615,
                UnitWeight = 62,
                RadiusOfGyration = 2.1,
                MomentOfInertiaX = 1330,
                SectionModulusX = 127,
                RadiusOfGyrationX = 8.54,
                MomentOfInertiaY = 57.5,
                SectionModulusY = 13.9,
                RadiusOfGyrationY = 1.77
            });
            // Check: 2 · 34.5 / 7.04 = 69 / 7.04 ≈ 9.80, equal to SectionModulusY 9.8.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X62",
                Area = 18.2,
                Depth = 22.56,
                WebThickness = 0.43,
                FlangeWidth = 7.04,
                FlangeThickness = 0.59,
                UnitWeight = 62,
                RadiusOfGyration = 1.71,
                MomentOfInertiaX = 1550,
                SectionModulusX = 131,
                RadiusOfGyrationX = 9.2,
                MomentOfInertiaY = 34.5,
                SectionModulusY = 9.8,
                RadiusOfGyrationY = 1.38
            });
            // FlangeWidth is the integer 12. Check: sqrt(174 / 19.1) = sqrt(9.110) ≈ 3.018,
            // matching RadiusOfGyrationY 3.02.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X65",
                Area = 19.1,
                Depth = 10.91,
                WebThickness = 0.39,
                FlangeWidth = 12,
                FlangeThickness = 0.605,
                UnitWeight = 65,
                RadiusOfGyration = 3.28,
                MomentOfInertiaX = 533,
                SectionModulusX = 87.9,
                RadiusOfGyrationX = 5.28,
                MomentOfInertiaY = 174,
                SectionModulusY = 29.1,
                RadiusOfGyrationY = 3.02
            });
            // Check: 2 · 54.8 / 7.59 = 109.6 / 7.59 ≈ 14.44, which rounds to SectionModulusY 14.4.
            // The Area is 19.1, the same as W12X65.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X65",
                Area = 19.1,
                Depth = 16.85,
                WebThickness = 0.45,
                FlangeWidth = 7.59,
                FlangeThickness = 0.75,
                UnitWeight = 65,
                RadiusOfGyration = 1.97,
                MomentOfInertiaX = 1070,
                SectionModulusX = 117,
                RadiusOfGyrationX = 7.49,
                MomentOfInertiaY = 54.8,
                SectionModulusY = 14.4,
                RadiusOfGyrationY = 1.69
            });
            // Heaviest W8 row, with its thickest web (0.57) and flange (0.935). Check: sqrt(272 /
            // 19.7) = sqrt(13.81) ≈ 3.716, matching RadiusOfGyrationX 3.72.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W8X67",
                Area = 19.7,
                Depth = 7.13,
                WebThickness = 0.57,
                FlangeWidth = 8.28,
                FlangeThickness = 0.935,
                UnitWeight = 67,
                RadiusOfGyration = 2.28,
                MomentOfInertiaX = 272,
                SectionModulusX = 60.4,
                RadiusOfGyrationX = 3.72,
                MomentOfInertiaY = 88.6,
                SectionModulusY = 21.4,
                RadiusOfGyrationY = 2.12
            });
            // Check: sqrt(119 / 19.7) = sqrt(6.041) ≈ 2.458, matching RadiusOfGyrationY 2.46. The
            // Area is 19.7, the same as W8X67.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X67",
                Area = 19.7,
                Depth = 15,
                WebThickness = 0.395,
                FlangeWidth = 10.235,
                FlangeThickness = 0.665,
                UnitWeight = 67,
                RadiusOfGyration = 2.75,
                MomentOfInertiaX = 954,
                SectionModulusX = 117,
                RadiusOfGyrationX = 6.96,
                MomentOfInertiaY = 119,
                SectionModulusY = 23.2,
                RadiusOfGyrationY = 2.46
            });
            // First of four UnitWeight-68 rows. Area is the integer 20 here and in the next two
            // rows. Check: sqrt(394 / 20) = sqrt(19.7) ≈ 4.439, matching RadiusOfGyrationX 4.44.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X68",
                Area = 20,
                Depth = 8.86,
                WebThickness = 0.47,
                FlangeWidth = 10.13,
                FlangeThickness = 0.77,
                UnitWeight = 68,
                RadiusOfGyration = 2.79,
                MomentOfInertiaX = 394,
                SectionModulusX = 75.7,
                RadiusOfGyrationX = 4.44,
                MomentOfInertiaY = 134,
                SectionModulusY = 26.4,
                RadiusOfGyrationY = 2.59
            });
            // Check: sqrt(121 / 20) = sqrt(6.05) ≈ 2.460, matching RadiusOfGyrationY 2.46.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X68",
                Area = 20,
                Depth = 12.6,
                WebThickness = 0.415,
                FlangeWidth = 10.035,
                FlangeThickness = 0.72,
                UnitWeight = 68,
                RadiusOfGyration = 2.71,
                MomentOfInertiaX = 723,
                SectionModulusX = 103,
                RadiusOfGyrationX = 6.01,
                MomentOfInertiaY = 121,
                SectionModulusY = 24.2,
                RadiusOfGyrationY = 2.46
            });
            // Check: sqrt(1480 / 20) = sqrt(74) ≈ 8.602, matching RadiusOfGyrationX 8.6.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X68",
                Area = 20,
                Depth = 19.76,
                WebThickness = 0.43,
                FlangeWidth = 8.27,
                FlangeThickness = 0.685,
                UnitWeight = 68,
                RadiusOfGyration = 2.12,
                MomentOfInertiaX = 1480,
                SectionModulusX = 140,
                RadiusOfGyrationX = 8.6,
                MomentOfInertiaY = 64.7,
                SectionModulusY = 15.7,
                RadiusOfGyrationY = 1.8
            });
            // Area is 20.1 here, not 20 as in the other UnitWeight-68 rows. Check: 2 · 70.4 /
            // 8.965 ≈ 15.71, matching SectionModulusY 15.7, which is the same stored value as in
            // W21X68.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X68",
                Area = 20.1,
                Depth = 22.56,
                WebThickness = 0.415,
                FlangeWidth = 8.965,
                FlangeThickness = 0.585,
                UnitWeight = 68,
                RadiusOfGyration = 2.26,
                MomentOfInertiaX = 1830,
                SectionModulusX = 154,
                RadiusOfGyrationX = 9.55,
                MomentOfInertiaY = 70.4,
                SectionModulusY = 15.7,
                RadiusOfGyrationY = 1.87
            });
            // RadiusOfGyrationX is 7.5. Check: sqrt(60.3 / 20.8) = sqrt(2.899) ≈ 1.703, which
            // rounds to RadiusOfGyrationY 1.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X71",
                Area = 20.8,
                Depth = 16.85,
                WebThickness = 0.495,
                FlangeWidth = 7.635,
                FlangeThickness = 0.81,
                UnitWeight = 71,
                RadiusOfGyration = 1.98,
                MomentOfInertiaX = 1170,
                SectionModulusX = 127,
                RadiusOfGyrationX = 7.5,
                MomentOfInertiaY = 60.3,
                SectionModulusY = 15.8,
                RadiusOfGyrationY = 1.7
            });
            // Check: 2 · 195 / 12.04 = 390 / 12.04 ≈ 32.39, which rounds to SectionModulusY 32.4.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X72",
                Area = 21.1,
                Depth = 10.91,
                WebThickness = 0.43,
                FlangeWidth = 12.04,
                FlangeThickness = 0.67,
                UnitWeight = 72,
                RadiusOfGyration = 3.29,
                MomentOfInertiaX = 597,
                SectionModulusX = 97.4,
                RadiusOfGyrationX = 5.31,
                MomentOfInertiaY = 195,
                SectionModulusY = 32.4,
                RadiusOfGyrationY = 3.04
            });
            // MomentOfInertiaX is 1600. Check: sqrt(70.6 / 21.5) = sqrt(3.284) ≈ 1.812, matching
            // RadiusOfGyrationY 1.81.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X73",
                Area = 21.5,
                Depth = 19.76,
                WebThickness = 0.455,
                FlangeWidth = 8.295,
                FlangeThickness = 0.74,
                UnitWeight = 73,
                RadiusOfGyration = 2.13,
                MomentOfInertiaX = 1600,
                SectionModulusX = 151,
                RadiusOfGyrationX = 8.64,
                MomentOfInertiaY = 70.6,
                SectionModulusY = 17,
                RadiusOfGyrationY = 1.81
            });
            // Check: sqrt(796 / 21.8) = sqrt(36.51) ≈ 6.043, matching RadiusOfGyrationX 6.04.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X74",
                Area = 21.8,
                Depth = 12.6,
                WebThickness = 0.45,
                FlangeWidth = 10.07,
                FlangeThickness = 0.785,
                UnitWeight = 74,
                RadiusOfGyration = 2.72,
                MomentOfInertiaX = 796,
                SectionModulusX = 112,
                RadiusOfGyrationX = 6.04,
                MomentOfInertiaY = 134,
                SectionModulusY = 26.6,
                RadiusOfGyrationY = 2.48
            });
            // First of two UnitWeight-76 rows. MomentOfInertiaX 1330 equals the W21X62 value.
            // Check: sqrt(152 / 22.3) = sqrt(6.816) ≈ 2.611, matching RadiusOfGyrationY 2.61.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X76",
                Area = 22.3,
                Depth = 16.85,
                WebThickness = 0.425,
                FlangeWidth = 11.035,
                FlangeThickness = 0.68,
                UnitWeight = 76,
                RadiusOfGyration = 2.95,
                MomentOfInertiaX = 1330,
                SectionModulusX = 146,
                RadiusOfGyrationX = 7.73,
                MomentOfInertiaY = 152,
                SectionModulusY = 27.6,
                RadiusOfGyrationY = 2.61
            });
            // Check: 2 · 82.5 / 8.99 = 165 / 8.99 ≈ 18.35, which rounds to SectionModulusY 18.4.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X76",
                Area = 22.4,
                Depth = 22.56,
                WebThickness = 0.44,
                FlangeWidth = 8.99,
                FlangeThickness = 0.68,
                UnitWeight = 76,
                RadiusOfGyration = 2.29,
                MomentOfInertiaX = 2100,
                SectionModulusX = 176,
                RadiusOfGyrationX = 9.69,
                MomentOfInertiaY = 82.5,
                SectionModulusY = 18.4,
                RadiusOfGyrationY = 1.92
            });
            // First of two UnitWeight-77 rows. Check: sqrt(455 / 22.6) = sqrt(20.13) ≈ 4.487,
            // which rounds to RadiusOfGyrationX 4.49.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X77",
                Area = 22.6,
                Depth = 8.86,
                WebThickness = 0.53,
                FlangeWidth = 10.19,
                FlangeThickness = 0.87,
                UnitWeight = 77,
                RadiusOfGyration = 2.8,
                MomentOfInertiaX = 455,
                SectionModulusX = 85.9,
                RadiusOfGyrationX = 4.49,
                MomentOfInertiaY = 154,
                SectionModulusY = 30.1,
                RadiusOfGyrationY = 2.6
            });
            // RadiusOfGyrationX is the integer 7. Check: sqrt(1110 / 22.6) = sqrt(49.12) ≈ 7.008,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X77",
                Area = 22.6,
                Depth = 15,
                WebThickness = 0.455,
                FlangeWidth = 10.295,
                FlangeThickness = 0.76,
                UnitWeight = 77,
                RadiusOfGyration = 2.77,
                MomentOfInertiaX = 1110,
                SectionModulusX = 134,
                RadiusOfGyrationX = 7,
                MomentOfInertiaY = 138,
                SectionModulusY = 26.9,
                RadiusOfGyrationY = 2.47
            });
            // Check: 2 · 216 / 12.08 = 432 / 12.08 ≈ 35.76, which rounds to SectionModulusY 35.8.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X79",
                Area = 23.2,
                Depth = 10.91,
                WebThickness = 0.47,
                FlangeWidth = 12.08,
                FlangeThickness = 0.735,
                UnitWeight = 79,
                RadiusOfGyration = 3.31,
                MomentOfInertiaX = 662,
                SectionModulusX = 107,
                RadiusOfGyrationX = 5.34,
                MomentOfInertiaY = 216,
                SectionModulusY = 35.8,
                RadiusOfGyrationY = 3.05
            });
            // Check: sqrt(148 / 24.1) = sqrt(6.141) ≈ 2.478, matching RadiusOfGyrationY 2.48.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X82",
                Area = 24.1,
                Depth = 12.6,
                WebThickness = 0.51,
                FlangeWidth = 10.13,
                FlangeThickness = 0.855,
                UnitWeight = 82,
                RadiusOfGyration = 2.74,
                MomentOfInertiaX = 882,
                SectionModulusX = 123,
                RadiusOfGyrationX = 6.05,
                MomentOfInertiaY = 148,
                SectionModulusY = 29.3,
                RadiusOfGyrationY = 2.48
            });
            // MomentOfInertiaX 1830 repeats the W24X68 value. Check: 2 · 81.4 / 8.355 = 162.8 /
            // 8.355 ≈ 19.49, which rounds to SectionModulusY 19.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X83",
                Area = 24.3,
                Depth = 19.76,
                WebThickness = 0.515,
                FlangeWidth = 8.355,
                FlangeThickness = 0.835,
                UnitWeight = 83,
                RadiusOfGyration = 2.15,
                MomentOfInertiaX = 1830,
                SectionModulusX = 171,
                RadiusOfGyrationX = 8.67,
                MomentOfInertiaY = 81.4,
                SectionModulusY = 19.5,
                RadiusOfGyrationY = 1.83
            });
            // First of two UnitWeight-84 rows. Check: sqrt(94.4 / 24.7) = sqrt(3.822) ≈ 1.955,
            // matching RadiusOfGyrationY 1.95.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X84",
                Area = 24.7,
                Depth = 22.56,
                WebThickness = 0.47,
                FlangeWidth = 9.02,
                FlangeThickness = 0.77,
                UnitWeight = 84,
                RadiusOfGyration = 2.31,
                MomentOfInertiaX = 2370,
                SectionModulusX = 196,
                RadiusOfGyrationX = 9.79,
                MomentOfInertiaY = 94.4,
                SectionModulusY = 20.9,
                RadiusOfGyrationY = 1.95
            });
            // Lightest W27. Depth 25.43 is shared by every W27 row. Check: sqrt(2850 / 24.8) =
            // sqrt(114.9) ≈ 10.72, matching RadiusOfGyrationX 10.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X84",
                Area = 24.8,
                Depth = 25.43,
                WebThickness = 0.46,
                FlangeWidth = 9.96,
                FlangeThickness = 0.64,
                UnitWeight = 84,
                RadiusOfGyration = 2.49,
                MomentOfInertiaX = 2850,
                SectionModulusX = 213,
                RadiusOfGyrationX = 10.7,
                MomentOfInertiaY = 106,
                SectionModulusY = 21.2,
                RadiusOfGyrationY = 2.07
            });
            // Check: 2 · 175 / 11.09 = 350 / 11.09 ≈ 31.56, which rounds to SectionModulusY 31.6.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X86",
                Area = 25.3,
                Depth = 16.85,
                WebThickness = 0.48,
                FlangeWidth = 11.09,
                FlangeThickness = 0.77,
                UnitWeight = 86,
                RadiusOfGyration = 2.97,
                MomentOfInertiaX = 1530,
                SectionModulusX = 166,
                RadiusOfGyrationX = 7.77,
                MomentOfInertiaY = 175,
                SectionModulusY = 31.6,
                RadiusOfGyrationY = 2.63
            });
            // Check: sqrt(241 / 25.6) = sqrt(9.414) ≈ 3.068, matching RadiusOfGyrationY 3.07.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X87",
                Area = 25.6,
                Depth = 10.91,
                WebThickness = 0.515,
                FlangeWidth = 12.125,
                FlangeThickness = 0.81,
                UnitWeight = 87,
                RadiusOfGyration = 3.32,
                MomentOfInertiaX = 740,
                SectionModulusX = 118,
                RadiusOfGyrationX = 5.38,
                MomentOfInertiaY = 241,
                SectionModulusY = 39.7,
                RadiusOfGyrationY = 3.07
            });
            // Check: sqrt(534 / 25.9) = sqrt(20.62) ≈ 4.541, matching RadiusOfGyrationX 4.54.
            // FlangeThickness 0.99 is just under 1.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X88",
                Area = 25.9,
                Depth = 8.86,
                WebThickness = 0.605,
                FlangeWidth = 10.265,
                FlangeThickness = 0.99,
                UnitWeight = 88,
                RadiusOfGyration = 2.83,
                MomentOfInertiaX = 534,
                SectionModulusX = 98.5,
                RadiusOfGyrationX = 4.54,
                MomentOfInertiaY = 179,
                SectionModulusY = 34.8,
                RadiusOfGyrationY = 2.63
            });
            // Check: sqrt(163 / 26.2) = sqrt(6.221) ≈ 2.494, matching RadiusOfGyrationY 2.49.
            // MomentOfInertiaX is 1300.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X89",
                Area = 26.2,
                Depth = 15,
                WebThickness = 0.525,
                FlangeWidth = 10.365,
                FlangeThickness = 0.875,
                UnitWeight = 89,
                RadiusOfGyration = 2.79,
                MomentOfInertiaX = 1300,
                SectionModulusX = 155,
                RadiusOfGyrationX = 7.05,
                MomentOfInertiaY = 163,
                SectionModulusY = 31.4,
                RadiusOfGyrationY = 2.49
            });
            // First of two UnitWeight-90 rows. FlangeWidth jumps to 14.52 within the W14 group.
            // Check: 2 · 362 / 14.52 = 724 / 14.52 ≈ 49.86, which rounds to SectionModulusY 49.9.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X90",
                Area = 26.5,
                Depth = 12.6,
                WebThickness = 0.44,
                FlangeWidth = 14.52,
                FlangeThickness = 0.71,
                UnitWeight = 90,
                RadiusOfGyration = 3.99,
                MomentOfInertiaX = 999,
                SectionModulusX = 143,
                RadiusOfGyrationX = 6.14,
                MomentOfInertiaY = 362,
                SectionModulusY = 49.9,
                RadiusOfGyrationY = 3.7
            });
            // Lightest W30. Depth 28.31 is shared by every W30 row. MomentOfInertiaX 3620 equals
            // the W27X102 value. Check: sqrt(3620 / 26.4) = sqrt(137.1) ≈ 11.71, matching
            // RadiusOfGyrationX 11.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X90",
                Area = 26.4,
                Depth = 28.31,
                WebThickness = 0.47,
                FlangeWidth = 10.4,
                FlangeThickness = 0.61,
                UnitWeight = 90,
                RadiusOfGyration = 2.56,
                MomentOfInertiaX = 3620,
                SectionModulusX = 245,
                RadiusOfGyrationX = 11.7,
                MomentOfInertiaY = 115,
                SectionModulusY = 22.1,
                RadiusOfGyrationY = 2.09
            });
            // SectionModulusY 22.1 is the same stored value as in W30X90. Check: 2 · 92.9 / 8.42 =
            // 185.8 / 8.42 ≈ 22.07, which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X93",
                Area = 27.3,
                Depth = 19.76,
                WebThickness = 0.58,
                FlangeWidth = 8.42,
                FlangeThickness = 0.93,
                UnitWeight = 93,
                RadiusOfGyration = 2.17,
                MomentOfInertiaX = 2070,
                SectionModulusX = 192,
                RadiusOfGyrationX = 8.7,
                MomentOfInertiaY = 92.9,
                SectionModulusY = 22.1,
                RadiusOfGyrationY = 1.84
            });
            // First of two UnitWeight-94 rows. SectionModulusY is the integer 24. Check: 2 · 109 /
            // 9.065 = 218 / 9.065 ≈ 24.05, which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X94",
                Area = 27.7,
                Depth = 22.56,
                WebThickness = 0.515,
                FlangeWidth = 9.065,
                FlangeThickness = 0.875,
                UnitWeight = 94,
                RadiusOfGyration = 2.33,
                MomentOfInertiaX = 2700,
                SectionModulusX = 222,
                RadiusOfGyrationX = 9.87,
                MomentOfInertiaY = 109,
                SectionModulusY = 24,
                RadiusOfGyrationY = 1.98
            });
            // Area 27.7 is the same as W24X94. Check: sqrt(124 / 27.7) = sqrt(4.477) ≈ 2.116,
            // matching RadiusOfGyrationY 2.12.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X94",
                Area = 27.7,
                Depth = 25.43,
                WebThickness = 0.49,
                FlangeWidth = 9.99,
                FlangeThickness = 0.745,
                UnitWeight = 94,
                RadiusOfGyration = 2.53,
                MomentOfInertiaX = 3270,
                SectionModulusX = 243,
                RadiusOfGyrationX = 10.9,
                MomentOfInertiaY = 124,
                SectionModulusY = 24.8,
                RadiusOfGyrationY = 2.12
            });
            // Check: 2 · 270 / 12.16 = 540 / 12.16 ≈ 44.41, which rounds to SectionModulusY 44.4.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X96",
                Area = 28.2,
                Depth = 10.91,
                WebThickness = 0.55,
                FlangeWidth = 12.16,
                FlangeThickness = 0.9,
                UnitWeight = 96,
                RadiusOfGyration = 3.34,
                MomentOfInertiaX = 833,
                SectionModulusX = 131,
                RadiusOfGyrationX = 5.44,
                MomentOfInertiaY = 270,
                SectionModulusY = 44.4,
                RadiusOfGyrationY = 3.09
            });
            // Check: 2 · 201 / 11.145 = 402 / 11.145 ≈ 36.07, which rounds to SectionModulusY
            // 36.1.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X97",
                Area = 28.5,
                Depth = 16.85,
                WebThickness = 0.535,
                FlangeWidth = 11.145,
                FlangeThickness = 0.87,
                UnitWeight = 97,
                RadiusOfGyration = 2.99,
                MomentOfInertiaX = 1750,
                SectionModulusX = 188,
                RadiusOfGyrationX = 7.82,
                MomentOfInertiaY = 201,
                SectionModulusY = 36.1,
                RadiusOfGyrationY = 2.65
            });
            // First of two UnitWeight-99 rows, with the same Area 29.1 as W30X99. RadiusOfGyration
            // is the integer 4. Check: 2 · 402 / 14.565 ≈ 55.20, which rounds to SectionModulusY
            // 55.2.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X99",
                Area = 29.1,
                Depth = 12.6,
                WebThickness = 0.485,
                FlangeWidth = 14.565,
                FlangeThickness = 0.78,
                UnitWeight = 99,
                RadiusOfGyration = 4,
                MomentOfInertiaX = 1110,
                SectionModulusX = 157,
                RadiusOfGyrationX = 6.17,
                MomentOfInertiaY = 402,
                SectionModulusY = 55.2,
                RadiusOfGyrationY = 3.71
            });
            // Check: sqrt(3990 / 29.1) = sqrt(137.1) ≈ 11.71. RadiusOfGyrationX is 11.7, the same
            // as W30X90, because both ratios come out near 137.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X99",
                Area = 29.1,
                Depth = 28.31,
                WebThickness = 0.52,
                FlangeWidth = 10.45,
                FlangeThickness = 0.67,
                UnitWeight = 99,
                RadiusOfGyration = 2.57,
                MomentOfInertiaX = 3990,
                SectionModulusX = 269,
                RadiusOfGyrationX = 11.7,
                MomentOfInertiaY = 128,
                SectionModulusY = 24.5,
                RadiusOfGyrationY = 2.1
            });
            // First of two UnitWeight-100 rows and the first row whose FlangeThickness (1.12)
            // exceeds 1. SectionModulusY is the integer 40. Check: 2 · 207 / 10.34 ≈ 40.04, which
            // agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X100",
                Area = 29.4,
                Depth = 8.86,
                WebThickness = 0.68,
                FlangeWidth = 10.34,
                FlangeThickness = 1.12,
                UnitWeight = 100,
                RadiusOfGyration = 2.85,
                MomentOfInertiaX = 623,
                SectionModulusX = 112,
                RadiusOfGyrationX = 4.6,
                MomentOfInertiaY = 207,
                SectionModulusY = 40,
                RadiusOfGyrationY = 2.65
            });
            // Area 29.4 is the same as W10X100. Check: 2 · 186 / 10.425 = 372 / 10.425 ≈ 35.68,
            // which rounds to SectionModulusY 35.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W16X100",
                Area = 29.4,
                Depth = 15,
                WebThickness = 0.585,
                FlangeWidth = 10.425,
                FlangeThickness = 0.985,
                UnitWeight = 100,
                RadiusOfGyration = 2.81,
                MomentOfInertiaX = 1490,
                SectionModulusX = 175,
                RadiusOfGyrationX = 7.1,
                MomentOfInertiaY = 186,
                SectionModulusY = 35.7,
                RadiusOfGyrationY = 2.51
            });
            // Check: sqrt(248 / 29.8) = sqrt(8.322) ≈ 2.885, close to RadiusOfGyrationY 2.89. The
            // wide 12.29 flange gives this row a MomentOfInertiaY about 2.7 times that of W21X93.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X101",
                Area = 29.8,
                Depth = 19.76,
                WebThickness = 0.5,
                FlangeWidth = 12.29,
                FlangeThickness = 0.8,
                UnitWeight = 101,
                RadiusOfGyration = 3.27,
                MomentOfInertiaX = 2420,
                SectionModulusX = 227,
                RadiusOfGyrationX = 9.02,
                MomentOfInertiaY = 248,
                SectionModulusY = 40.3,
                RadiusOfGyrationY = 2.89
            });
            // Area 30 and RadiusOfGyrationX 11 are integer literals. Check: sqrt(3620 / 30) =
            // sqrt(120.7) ≈ 10.99, which agrees with 11.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X102",
                Area = 30,
                Depth = 25.43,
                WebThickness = 0.515,
                FlangeWidth = 10.015,
                FlangeThickness = 0.83,
                UnitWeight = 102,
                RadiusOfGyration = 2.56,
                MomentOfInertiaX = 3620,
                SectionModulusX = 267,
                RadiusOfGyrationX = 11,
                MomentOfInertiaY = 139,
                SectionModulusY = 27.8,
                RadiusOfGyrationY = 2.15
            });
            // Check: sqrt(259 / 30.6) = sqrt(8.464) ≈ 2.909, matching RadiusOfGyrationY 2.91.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X104",
                Area = 30.6,
                Depth = 22.56,
                WebThickness = 0.5,
                FlangeWidth = 12.75,
                FlangeThickness = 0.75,
                UnitWeight = 104,
                RadiusOfGyration = 3.35,
                MomentOfInertiaX = 3100,
                SectionModulusX = 258,
                RadiusOfGyrationX = 10.1,
                MomentOfInertiaY = 259,
                SectionModulusY = 40.7,
                RadiusOfGyrationY = 2.91
            });
            // First of two UnitWeight-106 rows. Check: sqrt(301 / 31.2) = sqrt(9.647) ≈ 3.106,
            // which rounds to RadiusOfGyrationY 3.11.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X106",
                Area = 31.2,
                Depth = 10.91,
                WebThickness = 0.61,
                FlangeWidth = 12.22,
                FlangeThickness = 0.99,
                UnitWeight = 106,
                RadiusOfGyration = 3.36,
                MomentOfInertiaX = 933,
                SectionModulusX = 145,
                RadiusOfGyrationX = 5.51,
                MomentOfInertiaY = 301,
                SectionModulusY = 49.3,
                RadiusOfGyrationY = 3.11
            });
            // RadiusOfGyration is the integer 3. Check: sqrt(1910 / 31.1) = sqrt(61.41) ≈ 7.837,
            // matching RadiusOfGyrationX 7.84.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X106",
                Area = 31.1,
                Depth = 16.85,
                WebThickness = 0.59,
                FlangeWidth = 11.2,
                FlangeThickness = 0.94,
                UnitWeight = 106,
                RadiusOfGyration = 3,
                MomentOfInertiaX = 1910,
                SectionModulusX = 204,
                RadiusOfGyrationX = 7.84,
                MomentOfInertiaY = 220,
                SectionModulusY = 39.4,
                RadiusOfGyrationY = 2.66
            });
            // Check: 2 · 146 / 10.475 = 292 / 10.475 ≈ 27.88, which rounds to SectionModulusY
            // 27.9.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X108",
                Area = 31.7,
                Depth = 28.31,
                WebThickness = 0.545,
                FlangeWidth = 10.475,
                FlangeThickness = 0.76,
                UnitWeight = 108,
                RadiusOfGyration = 2.61,
                MomentOfInertiaX = 4470,
                SectionModulusX = 299,
                RadiusOfGyrationX = 11.9,
                MomentOfInertiaY = 146,
                SectionModulusY = 27.9,
                RadiusOfGyrationY = 2.15
            });
            // Area is the integer 32. Check: sqrt(1240 / 32) = sqrt(38.75) ≈ 6.225, matching
            // RadiusOfGyrationX 6.22.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X109",
                Area = 32,
                Depth = 12.6,
                WebThickness = 0.525,
                FlangeWidth = 14.605,
                FlangeThickness = 0.86,
                UnitWeight = 109,
                RadiusOfGyration = 4.02,
                MomentOfInertiaX = 1240,
                SectionModulusX = 173,
                RadiusOfGyrationX = 6.22,
                MomentOfInertiaY = 447,
                SectionModulusY = 61.2,
                RadiusOfGyrationY = 3.73
            });
            // Check: sqrt(274 / 32.7) = sqrt(8.379) ≈ 2.895, close to RadiusOfGyrationY 2.9.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X111",
                Area = 32.7,
                Depth = 19.76,
                WebThickness = 0.55,
                FlangeWidth = 12.34,
                FlangeThickness = 0.875,
                UnitWeight = 111,
                RadiusOfGyration = 3.28,
                MomentOfInertiaX = 2670,
                SectionModulusX = 249,
                RadiusOfGyrationX = 9.05,
                MomentOfInertiaY = 274,
                SectionModulusY = 44.5,
                RadiusOfGyrationY = 2.9
            });
            // Heaviest W10 row, with FlangeThickness 1.25. Check: sqrt(236 / 32.9) = sqrt(7.173) ≈
            // 2.678, matching RadiusOfGyrationY 2.68.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W10X112",
                Area = 32.9,
                Depth = 8.86,
                WebThickness = 0.755,
                FlangeWidth = 10.415,
                FlangeThickness = 1.25,
                UnitWeight = 112,
                RadiusOfGyration = 2.88,
                MomentOfInertiaX = 716,
                SectionModulusX = 126,
                RadiusOfGyrationX = 4.66,
                MomentOfInertiaY = 236,
                SectionModulusY = 45.3,
                RadiusOfGyrationY = 2.68
            });
            // RadiusOfGyrationX 11 repeats the W27X102 value. Check: sqrt(4090 / 33.5) =
            // sqrt(122.1) ≈ 11.05, which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X114",
                Area = 33.5,
                Depth = 25.43,
                WebThickness = 0.57,
                FlangeWidth = 10.07,
                FlangeThickness = 0.93,
                UnitWeight = 114,
                RadiusOfGyration = 2.58,
                MomentOfInertiaX = 4090,
                SectionModulusX = 299,
                RadiusOfGyrationX = 11,
                MomentOfInertiaY = 159,
                SectionModulusY = 31.5,
                RadiusOfGyrationY = 2.18
            });
            // RadiusOfGyrationX is the integer 12. Check: sqrt(4930 / 34.2) = sqrt(144.2) ≈ 12.01,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X116",
                Area = 34.2,
                Depth = 28.31,
                WebThickness = 0.565,
                FlangeWidth = 10.495,
                FlangeThickness = 0.85,
                UnitWeight = 116,
                RadiusOfGyration = 2.64,
                MomentOfInertiaX = 4930,
                SectionModulusX = 329,
                RadiusOfGyrationX = 12,
                MomentOfInertiaY = 164,
                SectionModulusY = 31.3,
                RadiusOfGyrationY = 2.19
            });
            // Check: sqrt(297 / 34.4) = sqrt(8.634) ≈ 2.938, matching RadiusOfGyrationY 2.94.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X117",
                Area = 34.4,
                Depth = 22.56,
                WebThickness = 0.55,
                FlangeWidth = 12.8,
                FlangeThickness = 0.85,
                UnitWeight = 117,
                RadiusOfGyration = 3.37,
                MomentOfInertiaX = 3540,
                SectionModulusX = 291,
                RadiusOfGyrationX = 10.1,
                MomentOfInertiaY = 297,
                SectionModulusY = 46.5,
                RadiusOfGyrationY = 2.94
            });
            // Lightest W33. Depth 31.38 is shared by every W33 row. RadiusOfGyrationX is the
            // integer 13. Check: sqrt(5900 / 34.7) = sqrt(170.0) ≈ 13.04.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X118",
                Area = 34.7,
                Depth = 31.38,
                WebThickness = 0.55,
                FlangeWidth = 11.48,
                FlangeThickness = 0.74,
                UnitWeight = 118,
                RadiusOfGyration = 2.84,
                MomentOfInertiaX = 5900,
                SectionModulusX = 359,
                RadiusOfGyrationX = 13,
                MomentOfInertiaY = 187,
                SectionModulusY = 32.6,
                RadiusOfGyrationY = 2.32
            });
            // Heaviest W18 row. Check: 2 · 253 / 11.265 = 506 / 11.265 ≈ 44.92, which rounds to
            // SectionModulusY 44.9.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W18X119",
                Area = 35.1,
                Depth = 16.85,
                WebThickness = 0.655,
                FlangeWidth = 11.265,
                FlangeThickness = 1.06,
                UnitWeight = 119,
                RadiusOfGyration = 3.02,
                MomentOfInertiaX = 2190,
                SectionModulusX = 231,
                RadiusOfGyrationX = 7.9,
                MomentOfInertiaY = 253,
                SectionModulusY = 44.9,
                RadiusOfGyrationY = 2.69
            });
            // First of two UnitWeight-120 rows, and both store Area 35.3. SectionModulusY is the
            // integer 56. Check: 2 · 345 / 12.32 = 690 / 12.32 ≈ 56.01.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X120",
                Area = 35.3,
                Depth = 10.91,
                WebThickness = 0.71,
                FlangeWidth = 12.32,
                FlangeThickness = 1.105,
                UnitWeight = 120,
                RadiusOfGyration = 3.38,
                MomentOfInertiaX = 1070,
                SectionModulusX = 163,
                RadiusOfGyrationX = 5.58,
                MomentOfInertiaY = 345,
                SectionModulusY = 56,
                RadiusOfGyrationY = 3.13
            });
            // Check: sqrt(495 / 35.3) = sqrt(14.02) ≈ 3.745, matching RadiusOfGyrationY 3.74.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X120",
                Area = 35.3,
                Depth = 12.6,
                WebThickness = 0.59,
                FlangeWidth = 14.67,
                FlangeThickness = 0.94,
                UnitWeight = 120,
                RadiusOfGyration = 4.04,
                MomentOfInertiaX = 1380,
                SectionModulusX = 190,
                RadiusOfGyrationX = 6.24,
                MomentOfInertiaY = 495,
                SectionModulusY = 67.5,
                RadiusOfGyrationY = 3.74
            });
            // Check: 2 · 305 / 12.39 = 610 / 12.39 ≈ 49.23, which rounds to SectionModulusY 49.2.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X122",
                Area = 35.9,
                Depth = 19.76,
                WebThickness = 0.6,
                FlangeWidth = 12.39,
                FlangeThickness = 0.96,
                UnitWeight = 122,
                RadiusOfGyration = 3.3,
                MomentOfInertiaX = 2960,
                SectionModulusX = 273,
                RadiusOfGyrationX = 9.09,
                MomentOfInertiaY = 305,
                SectionModulusY = 49.2,
                RadiusOfGyrationY = 2.92
            });
            // Check: sqrt(181 / 36.5) = sqrt(4.959) ≈ 2.227, matching RadiusOfGyrationY 2.23.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X124",
                Area = 36.5,
                Depth = 28.31,
                WebThickness = 0.585,
                FlangeWidth = 10.515,
                FlangeThickness = 0.93,
                UnitWeight = 124,
                RadiusOfGyration = 2.66,
                MomentOfInertiaX = 5360,
                SectionModulusX = 355,
                RadiusOfGyrationX = 12.1,
                MomentOfInertiaY = 181,
                SectionModulusY = 34.4,
                RadiusOfGyrationY = 2.23
            });
            // Check: sqrt(6710 / 38.3) = sqrt(175.2) ≈ 13.24, matching RadiusOfGyrationX 13.2.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X130",
                Area = 38.3,
                Depth = 31.38,
                WebThickness = 0.58,
                FlangeWidth = 11.51,
                FlangeThickness = 0.855,
                UnitWeight = 130,
                RadiusOfGyration = 2.88,
                MomentOfInertiaX = 6710,
                SectionModulusX = 406,
                RadiusOfGyrationX = 13.2,
                MomentOfInertiaY = 218,
                SectionModulusY = 37.9,
                RadiusOfGyrationY = 2.39
            });
            // SectionModulusY is the integer 53. Check: sqrt(340 / 38.5) = sqrt(8.831) ≈ 2.972,
            // matching RadiusOfGyrationY 2.97.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X131",
                Area = 38.5,
                Depth = 22.56,
                WebThickness = 0.605,
                FlangeWidth = 12.855,
                FlangeThickness = 0.96,
                UnitWeight = 131,
                RadiusOfGyration = 3.4,
                MomentOfInertiaX = 4020,
                SectionModulusX = 329,
                RadiusOfGyrationX = 10.2,
                MomentOfInertiaY = 340,
                SectionModulusY = 53,
                RadiusOfGyrationY = 2.97
            });
            // First of three UnitWeight-132 rows, ordered W14, W21, W30. Check: sqrt(1530 / 38.8)
            // = sqrt(39.43) ≈ 6.280, matching RadiusOfGyrationX 6.28.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X132",
                Area = 38.8,
                Depth = 12.6,
                WebThickness = 0.645,
                FlangeWidth = 14.725,
                FlangeThickness = 1.03,
                UnitWeight = 132,
                RadiusOfGyration = 4.05,
                MomentOfInertiaX = 1530,
                SectionModulusX = 209,
                RadiusOfGyrationX = 6.28,
                MomentOfInertiaY = 548,
                SectionModulusY = 74.5,
                RadiusOfGyrationY = 3.76
            });
            // Area 38.8 is the same as W14X132. Check: sqrt(333 / 38.8) = sqrt(8.582) ≈ 2.930,
            // matching RadiusOfGyrationY 2.93.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X132",
                Area = 38.8,
                Depth = 19.76,
                WebThickness = 0.65,
                FlangeWidth = 12.44,
                FlangeThickness = 1.035,
                UnitWeight = 132,
                RadiusOfGyration = 3.31,
                MomentOfInertiaX = 3220,
                SectionModulusX = 295,
                RadiusOfGyrationX = 9.12,
                MomentOfInertiaY = 333,
                SectionModulusY = 53.5,
                RadiusOfGyrationY = 2.93
            });
            // FlangeThickness is the integer literal 1. Check: 2 · 196 / 10.545 = 392 / 10.545 ≈
            // 37.17, which rounds to SectionModulusY 37.2.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X132",
                Area = 38.9,
                Depth = 28.31,
                WebThickness = 0.615,
                FlangeWidth = 10.545,
                FlangeThickness = 1,
                UnitWeight = 132,
                RadiusOfGyration = 2.68,
                MomentOfInertiaX = 5770,
                SectionModulusX = 380,
                RadiusOfGyrationX = 12.2,
                MomentOfInertiaY = 196,
                SectionModulusY = 37.2,
                RadiusOfGyrationY = 2.25
            });
            // Lightest W36. Depth 33.97 is shared by the W36 rows up to W36X210. RadiusOfGyrationX
            // is the integer 14. Check: sqrt(7800 / 39.7) = sqrt(196.5) ≈ 14.02.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X135",
                Area = 39.7,
                Depth = 33.97,
                WebThickness = 0.6,
                FlangeWidth = 11.95,
                FlangeThickness = 0.79,
                UnitWeight = 135,
                RadiusOfGyration = 2.93,
                MomentOfInertiaX = 7800,
                SectionModulusX = 439,
                RadiusOfGyrationX = 14,
                MomentOfInertiaY = 225,
                SectionModulusY = 37.7,
                RadiusOfGyrationY = 2.38
            });
            // Check: sqrt(398 / 39.9) = sqrt(9.975) ≈ 3.158, which rounds to RadiusOfGyrationY
            // 3.16.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X136",
                Area = 39.9,
                Depth = 10.91,
                WebThickness = 0.79,
                FlangeWidth = 12.4,
                FlangeThickness = 1.25,
                UnitWeight = 136,
                RadiusOfGyration = 3.41,
                MomentOfInertiaX = 1240,
                SectionModulusX = 186,
                RadiusOfGyrationX = 5.66,
                MomentOfInertiaY = 398,
                SectionModulusY = 64.2,
                RadiusOfGyrationY = 3.16
            });
            // Check: 2 · 246 / 11.535 = 492 / 11.535 ≈ 42.65, which rounds to SectionModulusY
            // 42.7.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X141",
                Area = 41.6,
                Depth = 31.38,
                WebThickness = 0.605,
                FlangeWidth = 11.535,
                FlangeThickness = 0.96,
                UnitWeight = 141,
                RadiusOfGyration = 2.92,
                MomentOfInertiaX = 7450,
                SectionModulusX = 448,
                RadiusOfGyrationX = 13.4,
                MomentOfInertiaY = 246,
                SectionModulusY = 42.7,
                RadiusOfGyrationY = 2.43
            });
            // FlangeWidth steps from 14.725 to 15.5 within the W14 group. Check: sqrt(677 / 42.7)
            // = sqrt(15.85) ≈ 3.982, matching RadiusOfGyrationY 3.98.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X145",
                Area = 42.7,
                Depth = 12.6,
                WebThickness = 0.68,
                FlangeWidth = 15.5,
                FlangeThickness = 1.09,
                UnitWeight = 145,
                RadiusOfGyration = 4.28,
                MomentOfInertiaX = 1710,
                SectionModulusX = 232,
                RadiusOfGyrationX = 6.33,
                MomentOfInertiaY = 677,
                SectionModulusY = 87.3,
                RadiusOfGyrationY = 3.98
            });
            // First of two UnitWeight-146 rows. Area is the integer 43. Check: sqrt(4580 / 43) =
            // sqrt(106.5) ≈ 10.32, matching RadiusOfGyrationX 10.3.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X146",
                Area = 43,
                Depth = 22.56,
                WebThickness = 0.65,
                FlangeWidth = 12.9,
                FlangeThickness = 1.09,
                UnitWeight = 146,
                RadiusOfGyration = 3.43,
                MomentOfInertiaX = 4580,
                SectionModulusX = 371,
                RadiusOfGyrationX = 10.3,
                MomentOfInertiaY = 391,
                SectionModulusY = 60.5,
                RadiusOfGyrationY = 3.01
            });
            // Check: sqrt(443 / 42.9) = sqrt(10.33) ≈ 3.213, matching RadiusOfGyrationY 3.21.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X146",
                Area = 42.9,
                Depth = 25.43,
                WebThickness = 0.605,
                FlangeWidth = 13.965,
                FlangeThickness = 0.975,
                UnitWeight = 146,
                RadiusOfGyration = 3.68,
                MomentOfInertiaX = 5630,
                SectionModulusX = 411,
                RadiusOfGyrationX = 11.4,
                MomentOfInertiaY = 443,
                SectionModulusY = 63.5,
                RadiusOfGyrationY = 3.21
            });
            // Heaviest W21 row. Check: sqrt(3630 / 43.2) = sqrt(84.03) ≈ 9.167, matching
            // RadiusOfGyrationX 9.17.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W21X147",
                Area = 43.2,
                Depth = 19.76,
                WebThickness = 0.72,
                FlangeWidth = 12.51,
                FlangeThickness = 1.15,
                UnitWeight = 147,
                RadiusOfGyration = 3.34,
                MomentOfInertiaX = 3630,
                SectionModulusX = 329,
                RadiusOfGyrationX = 9.17,
                MomentOfInertiaY = 376,
                SectionModulusY = 60.1,
                RadiusOfGyrationY = 2.95
            });
            // Check: 2 · 270 / 11.975 = 540 / 11.975 ≈ 45.09, which rounds to SectionModulusY
            // 45.1.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X150",
                Area = 44.2,
                Depth = 33.97,
                WebThickness = 0.625,
                FlangeWidth = 11.975,
                FlangeThickness = 0.94,
                UnitWeight = 150,
                RadiusOfGyration = 2.99,
                MomentOfInertiaX = 9040,
                SectionModulusX = 504,
                RadiusOfGyrationX = 14.3,
                MomentOfInertiaY = 270,
                SectionModulusY = 45.1,
                RadiusOfGyrationY = 2.47
            });
            // Heaviest W12 row, with FlangeThickness 1.4. Check: sqrt(454 / 44.7) = sqrt(10.16) ≈
            // 3.187, matching RadiusOfGyrationY 3.19.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W12X152",
                Area = 44.7,
                Depth = 10.91,
                WebThickness = 0.87,
                FlangeWidth = 12.48,
                FlangeThickness = 1.4,
                UnitWeight = 152,
                RadiusOfGyration = 3.44,
                MomentOfInertiaX = 1430,
                SectionModulusX = 209,
                RadiusOfGyrationX = 5.74,
                MomentOfInertiaY = 454,
                SectionModulusY = 72.8,
                RadiusOfGyrationY = 3.19
            });
            // Area 44.7 is the same as W12X152. Check: sqrt(8160 / 44.7) = sqrt(182.6) ≈ 13.51,
            // matching RadiusOfGyrationX 13.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X152",
                Area = 44.7,
                Depth = 31.38,
                WebThickness = 0.635,
                FlangeWidth = 11.565,
                FlangeThickness = 1.055,
                UnitWeight = 152,
                RadiusOfGyration = 2.94,
                MomentOfInertiaX = 8160,
                SectionModulusX = 487,
                RadiusOfGyrationX = 13.5,
                MomentOfInertiaY = 273,
                SectionModulusY = 47.2,
                RadiusOfGyrationY = 2.47
            });
            // RadiusOfGyrationY is the integer 4. Check: sqrt(748 / 46.7) = sqrt(16.02) ≈ 4.002,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X159",
                Area = 46.7,
                Depth = 12.6,
                WebThickness = 0.745,
                FlangeWidth = 15.565,
                FlangeThickness = 1.19,
                UnitWeight = 159,
                RadiusOfGyration = 4.3,
                MomentOfInertiaX = 1900,
                SectionModulusX = 254,
                RadiusOfGyrationX = 6.38,
                MomentOfInertiaY = 748,
                SectionModulusY = 96.2,
                RadiusOfGyrationY = 4
            });
            // Area 47 and FlangeWidth 12 are integer literals. Check: sqrt(295 / 47) = sqrt(6.277)
            // ≈ 2.505, which rounds to RadiusOfGyrationY 2.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X160",
                Area = 47,
                Depth = 33.97,
                WebThickness = 0.65,
                FlangeWidth = 12,
                FlangeThickness = 1.02,
                UnitWeight = 160,
                RadiusOfGyration = 3.02,
                MomentOfInertiaX = 9750,
                SectionModulusX = 542,
                RadiusOfGyrationX = 14.4,
                MomentOfInertiaY = 295,
                SectionModulusY = 49.1,
                RadiusOfGyrationY = 2.5
            });
            // Check: sqrt(6280 / 47.4) = sqrt(132.5) ≈ 11.51, which rounds to RadiusOfGyrationX
            // 11.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X161",
                Area = 47.4,
                Depth = 25.43,
                WebThickness = 0.66,
                FlangeWidth = 14.02,
                FlangeThickness = 1.08,
                UnitWeight = 161,
                RadiusOfGyration = 3.7,
                MomentOfInertiaX = 6280,
                SectionModulusX = 455,
                RadiusOfGyrationX = 11.5,
                MomentOfInertiaY = 497,
                SectionModulusY = 70.9,
                RadiusOfGyrationY = 3.24
            });
            // Heaviest W24 row. MomentOfInertiaY 443 repeats the W27X146 value. Check: 2 · 443 /
            // 12.955 = 886 / 12.955 ≈ 68.39, which rounds to SectionModulusY 68.4.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W24X162",
                Area = 47.7,
                Depth = 22.56,
                WebThickness = 0.705,
                FlangeWidth = 12.955,
                FlangeThickness = 1.22,
                UnitWeight = 162,
                RadiusOfGyration = 3.45,
                MomentOfInertiaX = 5170,
                SectionModulusX = 414,
                RadiusOfGyrationX = 10.4,
                MomentOfInertiaY = 443,
                SectionModulusY = 68.4,
                RadiusOfGyrationY = 3.05
            });
            // Area is the integer 50. Check: sqrt(320 / 50) = sqrt(6.4) ≈ 2.530, matching
            // RadiusOfGyrationY 2.53.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X170",
                Area = 50,
                Depth = 33.97,
                WebThickness = 0.68,
                FlangeWidth = 12.03,
                FlangeThickness = 1.1,
                UnitWeight = 170,
                RadiusOfGyration = 3.04,
                MomentOfInertiaX = 10500,
                SectionModulusX = 580,
                RadiusOfGyrationX = 14.5,
                MomentOfInertiaY = 320,
                SectionModulusY = 53.2,
                RadiusOfGyrationY = 2.53
            });
            // FlangeWidth jumps to 14.985 within the W30 group. Check: 2 · 598 / 14.985 = 1196 /
            // 14.985 ≈ 79.81, which rounds to SectionModulusY 79.8.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X173",
                Area = 50.8,
                Depth = 28.31,
                WebThickness = 0.655,
                FlangeWidth = 14.985,
                FlangeThickness = 1.065,
                UnitWeight = 173,
                RadiusOfGyration = 3.94,
                MomentOfInertiaX = 8200,
                SectionModulusX = 539,
                RadiusOfGyrationX = 12.7,
                MomentOfInertiaY = 598,
                SectionModulusY = 79.8,
                RadiusOfGyrationY = 3.43
            });
            // SectionModulusY is the integer 107. Check: 2 · 838 / 15.65 = 1676 / 15.65 ≈ 107.1,
            // which agrees with it.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X176",
                Area = 51.8,
                Depth = 12.6,
                WebThickness = 0.83,
                FlangeWidth = 15.65,
                FlangeThickness = 1.31,
                UnitWeight = 176,
                RadiusOfGyration = 4.32,
                MomentOfInertiaX = 2140,
                SectionModulusX = 281,
                RadiusOfGyrationX = 6.43,
                MomentOfInertiaY = 838,
                SectionModulusY = 107,
                RadiusOfGyrationY = 4.02
            });
            // Heaviest W27 row. Check: sqrt(555 / 52.3) = sqrt(10.61) ≈ 3.258, matching
            // RadiusOfGyrationY 3.26.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W27X178",
                Area = 52.3,
                Depth = 25.43,
                WebThickness = 0.725,
                FlangeWidth = 14.085,
                FlangeThickness = 1.19,
                UnitWeight = 178,
                RadiusOfGyration = 3.72,
                MomentOfInertiaX = 6990,
                SectionModulusX = 502,
                RadiusOfGyrationX = 11.6,
                MomentOfInertiaY = 555,
                SectionModulusY = 78.8,
                RadiusOfGyrationY = 3.26
            });
            // Check: sqrt(11300 / 53.6) = sqrt(210.8) ≈ 14.52, matching RadiusOfGyrationX 14.5.
            // MomentOfInertiaX goes past 10000 here and in the surrounding W36 rows.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X182",
                Area = 53.6,
                Depth = 33.97,
                WebThickness = 0.725,
                FlangeWidth = 12.075,
                FlangeThickness = 1.18,
                UnitWeight = 182,
                RadiusOfGyration = 3.05,
                MomentOfInertiaX = 11300,
                SectionModulusX = 623,
                RadiusOfGyrationX = 14.5,
                MomentOfInertiaY = 347,
                SectionModulusY = 57.6,
                RadiusOfGyrationY = 2.55
            });
            // Check: 2 · 673 / 15.04 = 1346 / 15.04 ≈ 89.49, which rounds to SectionModulusY 89.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X191",
                Area = 56.1,
                Depth = 28.31,
                WebThickness = 0.71,
                FlangeWidth = 15.04,
                FlangeThickness = 1.185,
                UnitWeight = 191,
                RadiusOfGyration = 3.97,
                MomentOfInertiaX = 9170,
                SectionModulusX = 598,
                RadiusOfGyrationX = 12.8,
                MomentOfInertiaY = 673,
                SectionModulusY = 89.5,
                RadiusOfGyrationY = 3.46
            });
            // Heaviest W14 row. Check: sqrt(2400 / 56.8) = sqrt(42.25) ≈ 6.500, equal to
            // RadiusOfGyrationX 6.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W14X193",
                Area = 56.8,
                Depth = 12.6,
                WebThickness = 0.89,
                FlangeWidth = 15.71,
                FlangeThickness = 1.44,
                UnitWeight = 193,
                RadiusOfGyration = 4.35,
                MomentOfInertiaX = 2400,
                SectionModulusX = 310,
                RadiusOfGyrationX = 6.5,
                MomentOfInertiaY = 931,
                SectionModulusY = 119,
                RadiusOfGyrationY = 4.05
            });
            // Area is the integer 57. Check: sqrt(375 / 57) = sqrt(6.579) ≈ 2.565, close to
            // RadiusOfGyrationY 2.56.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X194",
                Area = 57,
                Depth = 33.97,
                WebThickness = 0.765,
                FlangeWidth = 12.115,
                FlangeThickness = 1.26,
                UnitWeight = 194,
                RadiusOfGyration = 3.07,
                MomentOfInertiaX = 12100,
                SectionModulusX = 664,
                RadiusOfGyrationX = 14.6,
                MomentOfInertiaY = 375,
                SectionModulusY = 61.9,
                RadiusOfGyrationY = 2.56
            });
            // First W33 row with the wider 15.745 flange. Check: sqrt(749 / 59.1) = sqrt(12.67) ≈
            // 3.560, matching RadiusOfGyrationY 3.56.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X201",
                Area = 59.1,
                Depth = 31.38,
                WebThickness = 0.715,
                FlangeWidth = 15.745,
                FlangeThickness = 1.15,
                UnitWeight = 201,
                RadiusOfGyration = 4.12,
                MomentOfInertiaX = 11500,
                SectionModulusX = 684,
                RadiusOfGyrationX = 14,
                MomentOfInertiaY = 749,
                SectionModulusY = 95.2,
                RadiusOfGyrationY = 3.56
            });
            // Last row storing Depth 33.97. Check: 2 · 411 / 12.18 = 822 / 12.18 ≈ 67.49, which
            // rounds to SectionModulusY 67.5.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X210",
                Area = 61.8,
                Depth = 33.97,
                WebThickness = 0.83,
                FlangeWidth = 12.18,
                FlangeThickness = 1.36,
                UnitWeight = 210,
                RadiusOfGyration = 3.09,
                MomentOfInertiaX = 13200,
                SectionModulusX = 719,
                RadiusOfGyrationX = 14.6,
                MomentOfInertiaY = 411,
                SectionModulusY = 67.5,
                RadiusOfGyrationY = 2.58
            });
            // Heaviest W30 row. Area 62 and SectionModulusY 100 are integer literals. Check: 2 ·
            // 757 / 15.105 = 1514 / 15.105 ≈ 100.2, which agrees with 100.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W30X211",
                Area = 62,
                Depth = 28.31,
                WebThickness = 0.775,
                FlangeWidth = 15.105,
                FlangeThickness = 1.315,
                UnitWeight = 211,
                RadiusOfGyration = 3.99,
                MomentOfInertiaX = 10300,
                SectionModulusX = 663,
                RadiusOfGyrationX = 12.9,
                MomentOfInertiaY = 757,
                SectionModulusY = 100,
                RadiusOfGyrationY = 3.49
            });
            // Area is the integer 65. Check: sqrt(840 / 65) = sqrt(12.92) ≈ 3.595, matching
            // RadiusOfGyrationY 3.59.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X221",
                Area = 65,
                Depth = 31.38,
                WebThickness = 0.775,
                FlangeWidth = 15.805,
                FlangeThickness = 1.275,
                UnitWeight = 221,
                RadiusOfGyration = 4.15,
                MomentOfInertiaX = 12800,
                SectionModulusX = 757,
                RadiusOfGyrationX = 14.1,
                MomentOfInertiaY = 840,
                SectionModulusY = 106,
                RadiusOfGyrationY = 3.59
            });
            // From here the W36 rows store Depth 33.38 and a flange of about 16.5 instead of 12.
            // Check: sqrt(940 / 67.6) = sqrt(13.91) ≈ 3.729, matching RadiusOfGyrationY 3.73.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X230",
                Area = 67.6,
                Depth = 33.38,
                WebThickness = 0.76,
                FlangeWidth = 16.47,
                FlangeThickness = 1.26,
                UnitWeight = 230,
                RadiusOfGyration = 4.3,
                MomentOfInertiaX = 15000,
                SectionModulusX = 837,
                RadiusOfGyrationX = 14.9,
                MomentOfInertiaY = 940,
                SectionModulusY = 114,
                RadiusOfGyrationY = 3.73
            });
            // Heaviest W33 row. Check: 2 · 932 / 15.86 = 1864 / 15.86 ≈ 117.5, which rounds to
            // SectionModulusY 118.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W33X241",
                Area = 70.9,
                Depth = 31.38,
                WebThickness = 0.83,
                FlangeWidth = 15.86,
                FlangeThickness = 1.4,
                UnitWeight = 241,
                RadiusOfGyration = 4.17,
                MomentOfInertiaX = 14200,
                SectionModulusX = 829,
                RadiusOfGyrationX = 14.1,
                MomentOfInertiaY = 932,
                SectionModulusY = 118,
                RadiusOfGyrationY = 3.63
            });
            // RadiusOfGyrationX is the integer 15. Check: sqrt(16100 / 72.1) = sqrt(223.3) ≈
            // 14.94, close to that stored value.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X245",
                Area = 72.1,
                Depth = 33.38,
                WebThickness = 0.8,
                FlangeWidth = 16.51,
                FlangeThickness = 1.35,
                UnitWeight = 245,
                RadiusOfGyration = 4.32,
                MomentOfInertiaX = 16100,
                SectionModulusX = 895,
                RadiusOfGyrationX = 15,
                MomentOfInertiaY = 1010,
                SectionModulusY = 123,
                RadiusOfGyrationY = 3.75
            });
            // Last and heaviest row, with the largest MomentOfInertiaX, 17300. Check: sqrt(17300 /
            // 76.5) = sqrt(226.1) ≈ 15.04, matching RadiusOfGyrationX 15, and 2 · 1090 / 16.55 ≈
            // 131.7, which rounds to SectionModulusY 132. UnitWeight / Area = 260 / 76.5 ≈ 3.40,
            // close to 10 / 2.96 ≈ 3.38 in the first row.
            dsRfrm.Add(new DsRfrm
            {
                Size = "W36X260",
                Area = 76.5,
                Depth = 33.38,
                WebThickness = 0.84,
                FlangeWidth = 16.55,
                FlangeThickness = 1.44,
                UnitWeight = 260,
                RadiusOfGyration = 4.34,
                MomentOfInertiaX = 17300,
                SectionModulusX = 953,
                RadiusOfGyrationX = 15,
                MomentOfInertiaY = 1090,
                SectionModulusY = 132,
                RadiusOfGyrationY = 3.78
            });

            // The list is returned typed as IEnumerable<DsRfrm>. It is already fully built, so
            // enumerating it several times repeats no work and yields the same 154 rows in the
            // same order each time.
            return dsRfrm;
        }
    }
}
