/*
 * Builds a fixed catalogue of welded-girder section records as DsWgirt objects, which callers get
 * by calling Default(). Each record pairs a Size label with plate dimensions (Depth, WebThickness,
 * FlangeWidth, FlangeThickness) and with section properties (area, unit weight, moments of
 * inertia, section moduli and radii of gyration). The values are literals and none is computed
 * here. The class holds no state, so the catalogue only exists once Default() builds it. The
 * static using brings SizModel's members into scope unqualified, which is how DsWgirt is referred
 * to here without a prefix.
 */
using System.Collections.Generic;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Models.Siz
{
    /// <summary>
    /// Holder for the built-in girder table, with no fields and no caching. To add, remove or
    /// correct a section, edit the literal list in Default(). Nothing else here derives or checks
    /// the values, so a change to one property of an entry does not update any related property.
    /// </summary>
    public static class DefaultDsWgirt
    {
        /// <summary>
        /// Allocates a new List&lt;DsWgirt&gt; and new DsWgirt instances on every call, so a caller
        /// that edits or reorders the returned objects does not affect the result of a later call.
        /// Repeated calls repeat the whole construction, so a caller that needs the table often can
        /// hold on to one result. The list is built eagerly, not by deferred enumeration. It is
        /// returned typed as IEnumerable&lt;DsWgirt&gt;, which exposes it only for iteration
        /// without casting.
        /// </summary>
        public static IEnumerable<DsWgirt> Default()
        {
            // The collection initializer adds the entries in the order written, and enumeration
            // returns them in that same order. They are grouped by increasing Depth, from about 7
            // up to about 23. Within a group, most neighbouring entries form pairs with the same
            // Depth, FlangeWidth and FlangeThickness, where the first has WebThickness 0.158 and
            // the second 0.236. The thicker web raises Area, UnitWeight and MomentOfInertiaX and
            // lowers RadiusOfGyrationX and RadiusOfGyrationY. Any lookup that takes the first
            // match by a property inherits this order.
            return new List<DsWgirt>()
            {
                new DsWgirt
                {
                    // The stored radii agree with the usual relation r = sqrt(I / Area) for this
                    // entry. RadiusOfGyrationX: sqrt(39.4 / 3.5) = sqrt(11.26) ≈ 3.36.
                    // RadiusOfGyrationY: sqrt(4.7 / 3.5) = sqrt(1.343) ≈ 1.16. Because these
                    // values are written in and not calculated, a changed Area or moment of
                    // inertia needs the matching radius recomputed by hand to keep the record
                    // consistent.
                    Size = "W8456",
                    Area = 3.5,
                    Depth = 7.41,
                    WebThickness = 0.158,
                    FlangeWidth = 4.93,
                    FlangeThickness = 0.236,
                    UnitWeight = 11.9,
                    RadiusOfGyration = 1.32,
                    MomentOfInertiaX = 39.4,
                    SectionModulusX = 10,
                    RadiusOfGyrationX = 3.36,
                    MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9,
                    RadiusOfGyrationY = 1.16
                },
                new DsWgirt
                {
                    Size = "W8656",
                    Area = 4.1,
                    Depth = 7.41,
                    WebThickness = 0.236,
                    FlangeWidth = 4.93,
                    FlangeThickness = 0.236,
                    UnitWeight = 13.9,
                    RadiusOfGyration = 1.27,
                    MomentOfInertiaX = 42,
                    SectionModulusX = 10.7,
                    RadiusOfGyrationX = 3.21,
                    MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9,
                    RadiusOfGyrationY = 1.08
                },
                new DsWgirt
                {
                    Size = "W8466",
                    Area = 4.0,
                    Depth = 7.41,
                    WebThickness = 0.158,
                    FlangeWidth = 5.91,
                    FlangeThickness = 0.236,
                    UnitWeight = 13.5,
                    RadiusOfGyration = 1.6,
                    MomentOfInertiaX = 46.2,
                    SectionModulusX = 11.7,
                    RadiusOfGyrationX = 3.41,
                    MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8,
                    RadiusOfGyrationY = 1.43
                },
                new DsWgirt
                {
                    Size = "W8666",
                    Area = 4.5,
                    Depth = 7.41,
                    WebThickness = 0.236,
                    FlangeWidth = 5.91,
                    FlangeThickness = 0.236,
                    UnitWeight = 15.5,
                    RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 48.8,
                    SectionModulusX = 12.4,
                    RadiusOfGyrationX = 3.28,
                    MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8,
                    RadiusOfGyrationY = 1.34
                },
                new DsWgirt
                {
                    Size = "W8458",
                    Area = 4.2,
                    Depth = 7.25,
                    WebThickness = 0.158,
                    FlangeWidth = 4.93,
                    FlangeThickness = 0.315,
                    UnitWeight = 14.5,
                    RadiusOfGyration = 1.34,
                    MomentOfInertiaX = 49.5,
                    SectionModulusX = 12.6,
                    RadiusOfGyrationX = 3.41,
                    MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.5,
                    RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W8658", Depth = 7.25, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 4.8, UnitWeight = 16.4, RadiusOfGyration = 1.31,
                    MomentOfInertiaX = 52, SectionModulusX = 13.2,
                    RadiusOfGyrationX = 3.28, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.6, RadiusOfGyrationY = 1.14
                },
                new DsWgirt {
                    Size = "W84510", Depth = 7.09, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 5.0, UnitWeight = 17.0, RadiusOfGyration = 1.36,
                    MomentOfInertiaX = 59.1, SectionModulusX = 15.0,
                    RadiusOfGyrationX = 3.44, MomentOfInertiaY = 7.8,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.25
                },
                new DsWgirt {
                    Size = "W86510", Depth = 7.09, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 5.6, UnitWeight = 18.9, RadiusOfGyration = 1.33,
                    MomentOfInertiaX = 61.4, SectionModulusX = 15.6,
                    RadiusOfGyrationX = 3.33, MomentOfInertiaY = 7.9,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.19
                },
                new DsWgirt {
                    Size = "W8468", Depth = 7.25, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 4.9, UnitWeight = 16.6, RadiusOfGyration = 1.63,
                    MomentOfInertiaX = 58.3, SectionModulusX = 14.8,
                    RadiusOfGyrationX = 3.46, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.49
                },
                new DsWgirt {
                    Size = "W8668", Depth = 7.25, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 5.4, UnitWeight = 18.5, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 60.8, SectionModulusX = 15.4,
                    RadiusOfGyrationX = 3.34, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.41
                },
                new DsWgirt {
                    Size = "W8486", Depth = 7.41, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 4.9, UnitWeight = 16.6, RadiusOfGyration = 2.16,
                    MomentOfInertiaX = 59.8, SectionModulusX = 15.2,
                    RadiusOfGyrationX = 3.5, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.99
                },
                new DsWgirt {
                    Size = "W8686", Depth = 7.41, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 5.5, UnitWeight = 18.6, RadiusOfGyration = 2.12,
                    MomentOfInertiaX = 62.4, SectionModulusX = 15.8,
                    RadiusOfGyrationX = 3.38, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.88
                },
                new DsWgirt {
                    Size = "W84610", Depth = 7.09, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 5.8, UnitWeight = 19.7, RadiusOfGyration = 1.64,
                    MomentOfInertiaX = 70.0, SectionModulusX = 17.8,
                    RadiusOfGyrationX = 3.48, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.53
                },
                new DsWgirt {
                    Size = "W86610", Depth = 7.09, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 6.3, UnitWeight = 21.6, RadiusOfGyration = 1.61,
                    MomentOfInertiaX = 72.3, SectionModulusX = 18.4,
                    RadiusOfGyrationX = 3.38, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.46
                },
                new DsWgirt {
                    Size = "W8488", Depth = 7.25, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 6.1, UnitWeight = 20.8, RadiusOfGyration = 2.19,
                    MomentOfInertiaX = 76.1, SectionModulusX = 19.3,
                    RadiusOfGyrationX = 3.53, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 2.05
                },
                new DsWgirt {
                    Size = "W8688", Depth = 7.25, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 6.7, UnitWeight = 22.7, RadiusOfGyration = 2.15,
                    MomentOfInertiaX = 78.6, SectionModulusX = 20.0,
                    RadiusOfGyrationX = 3.43, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.96
                },
                new DsWgirt {
                    Size = "W84612", Depth = 6.93, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 6.7, UnitWeight = 22.7, RadiusOfGyration = 1.65,
                    MomentOfInertiaX = 81.1, SectionModulusX = 20.6,
                    RadiusOfGyrationX = 3.48, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.56
                },
                new DsWgirt {
                    Size = "W86612", Depth = 6.93, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.2, UnitWeight = 24.6, RadiusOfGyration = 1.63,
                    MomentOfInertiaX = 83.3, SectionModulusX = 21.1,
                    RadiusOfGyrationX = 3.40, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.50
                },
                new DsWgirt {
                    Size = "W84810", Depth = 7.09, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 7.3, UnitWeight = 24.9, RadiusOfGyration = 2.21,
                    MomentOfInertiaX = 91.8, SectionModulusX = 23.3,
                    RadiusOfGyrationX = 3.54, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 2.09
                },
                new DsWgirt {
                    Size = "W86810", Depth = 7.09, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 7.9, UnitWeight = 26.8, RadiusOfGyration = 2.18,
                    MomentOfInertiaX = 94.1, SectionModulusX = 23.9,
                    RadiusOfGyrationX = 3.45, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 2.02
                },
                new DsWgirt {
                    Size = "W84108", Depth = 7.25, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 7.4, UnitWeight = 25.0, RadiusOfGyration = 2.76,
                    MomentOfInertiaX = 93.9, SectionModulusX = 23.8,
                    RadiusOfGyrationX = 3.57, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.61
                },
                new DsWgirt {
                    Size = "W86108", Depth = 7.25, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 7.9, UnitWeight = 27.0, RadiusOfGyration = 2.72,
                    MomentOfInertiaX = 96.4, SectionModulusX = 24.5,
                    RadiusOfGyrationX = 3.49, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.52
                },
                new DsWgirt {
                    Size = "W841010", Depth = 7.09, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 8.9, UnitWeight = 30.2, RadiusOfGyration = 2.78,
                    MomentOfInertiaX = 113.5, SectionModulusX = 28.8,
                    RadiusOfGyrationX = 3.58, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.66
                },
                new DsWgirt {
                    Size = "W861010", Depth = 7.09, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 9.4, UnitWeight = 32.1, RadiusOfGyration = 2.75,
                    MomentOfInertiaX = 115.9, SectionModulusX = 29.4,
                    RadiusOfGyrationX = 3.50, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.58
                },
                new DsWgirt {
                    Size = "W84812", Depth = 6.93, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 8.5, UnitWeight = 29.1, RadiusOfGyration = 2.22,
                    MomentOfInertiaX = 106.7, SectionModulusX = 27.1,
                    RadiusOfGyrationX = 3.53, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.12
                },
                new DsWgirt {
                    Size = "W86812", Depth = 6.93, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 9.1, UnitWeight = 30.9, RadiusOfGyration = 2.20,
                    MomentOfInertiaX = 108.9, SectionModulusX = 27.6,
                    RadiusOfGyrationX = 3.46, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.06
                },
                new DsWgirt {
                    Size = "W84816", Depth = 6.62, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.63,
                    Area = 11.0, UnitWeight = 37.4, RadiusOfGyration = 2.24,
                    MomentOfInertiaX = 134.7, SectionModulusX = 34.2,
                    RadiusOfGyrationX = 3.50, MomentOfInertiaY = 51.4,
                    SectionModulusY = 13.0, RadiusOfGyrationY = 2.16
                },
                new DsWgirt {
                    Size = "W86816", Depth = 6.62, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.63,
                    Area = 11.5, UnitWeight = 39.1, RadiusOfGyration = 2.22,
                    MomentOfInertiaX = 136.6, SectionModulusX = 34.7,
                    RadiusOfGyrationX = 3.45, MomentOfInertiaY = 51.4,
                    SectionModulusY = 13.0, RadiusOfGyrationY = 2.11
                },
                new DsWgirt {
                    Size = "W10456", Depth = 9.38, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 3.8, UnitWeight = 13.0, RadiusOfGyration = 1.29,
                    MomentOfInertiaX = 64.6, SectionModulusX = 13.1,
                    RadiusOfGyrationX = 4.12, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 1.11
                },
                new DsWgirt {
                    Size = "W10656", Depth = 9.38, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 4.5, UnitWeight = 15.5, RadiusOfGyration = 1.24,
                    MomentOfInertiaX = 70.1, SectionModulusX = 14.2,
                    RadiusOfGyrationX = 3.93, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 1.02
                },
                new DsWgirt {
                    Size = "W10466", Depth = 9.38, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 4.3, UnitWeight = 14.5, RadiusOfGyration = 1.57,
                    MomentOfInertiaX = 75.4, SectionModulusX = 15.3,
                    RadiusOfGyrationX = 4.20, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.38
                },
                new DsWgirt {
                    Size = "W10666", Depth = 9.38, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.0, UnitWeight = 17.1, RadiusOfGyration = 1.52,
                    MomentOfInertiaX = 80.8, SectionModulusX = 16.4,
                    RadiusOfGyrationX = 4.02, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.27
                },
                new DsWgirt {
                    Size = "W10458", Depth = 9.22, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 4.6, UnitWeight = 15.5, RadiusOfGyration = 1.32,
                    MomentOfInertiaX = 80.9, SectionModulusX = 16.4,
                    RadiusOfGyrationX = 4.21, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.5, RadiusOfGyrationY = 1.17
                },
                new DsWgirt {
                    Size = "W10658", Depth = 9.22, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 5.3, UnitWeight = 18.0, RadiusOfGyration = 1.28,
                    MomentOfInertiaX = 86.0, SectionModulusX = 17.5,
                    RadiusOfGyrationX = 4.04, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.6, RadiusOfGyrationY = 1.09
                },
                new DsWgirt {
                    Size = "W104510", Depth = 9.06, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 5.3, UnitWeight = 18.1, RadiusOfGyration = 1.34,
                    MomentOfInertiaX = 96.6, SectionModulusX = 19.6,
                    RadiusOfGyrationX = 4.27, MomentOfInertiaY = 7.8,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W106510", Depth = 9.06, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 6.0, UnitWeight = 20.5, RadiusOfGyration = 1.31,
                    MomentOfInertiaX = 101.5, SectionModulusX = 20.6,
                    RadiusOfGyrationX = 4.10, MomentOfInertiaY = 7.9,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.14
                },
                new DsWgirt {
                    Size = "W10468", Depth = 9.22, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 5.2, UnitWeight = 17.6, RadiusOfGyration = 1.61,
                    MomentOfInertiaX = 95.0, SectionModulusX = 19.3,
                    RadiusOfGyrationX = 4.28, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.45
                },
                new DsWgirt {
                    Size = "W10668", Depth = 9.22, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 5.9, UnitWeight = 20.1, RadiusOfGyration = 1.56,
                    MomentOfInertiaX = 100.2, SectionModulusX = 20.3,
                    RadiusOfGyrationX = 4.12, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.36
                },
                new DsWgirt {
                    Size = "W10486", Depth = 9.38, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 5.2, UnitWeight = 17.7, RadiusOfGyration = 2.14,
                    MomentOfInertiaX = 96.9, SectionModulusX = 19.7,
                    RadiusOfGyrationX = 4.32, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.92
                },
                new DsWgirt {
                    Size = "W10686", Depth = 9.38, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 5.9, UnitWeight = 20.2, RadiusOfGyration = 2.08,
                    MomentOfInertiaX = 102.3, SectionModulusX = 20.8,
                    RadiusOfGyrationX = 4.15, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.80
                },
                new DsWgirt {
                    Size = "W104610", Depth = 9.06, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 6.1, UnitWeight = 20.7, RadiusOfGyration = 1.63,
                    MomentOfInertiaX = 113.9, SectionModulusX = 23.1,
                    RadiusOfGyrationX = 4.33, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.49
                },
                new DsWgirt {
                    Size = "W106610", Depth = 9.06, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 6.8, UnitWeight = 23.1, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 118.8, SectionModulusX = 24.1,
                    RadiusOfGyrationX = 4.18, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.41
                },
                new DsWgirt {
                    Size = "W10488", Depth = 9.22, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 6.4, UnitWeight = 21.8, RadiusOfGyration = 2.17,
                    MomentOfInertiaX = 123.2, SectionModulusX = 25.0,
                    RadiusOfGyrationX = 4.38, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 2.00
                },
                new DsWgirt {
                    Size = "W10688", Depth = 9.22, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 7.1, UnitWeight = 24.3, RadiusOfGyration = 2.12,
                    MomentOfInertiaX = 128.4, SectionModulusX = 26.1,
                    RadiusOfGyrationX = 4.24, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.90
                },
                new DsWgirt {
                    Size = "W104612", Depth = 8.90, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.0, UnitWeight = 23.8, RadiusOfGyration = 1.64,
                    MomentOfInertiaX = 132.2, SectionModulusX = 26.8,
                    RadiusOfGyrationX = 4.35, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.53
                },
                new DsWgirt {
                    Size = "W106612", Depth = 8.90, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.7, UnitWeight = 26.2, RadiusOfGyration = 1.61,
                    MomentOfInertiaX = 136.9, SectionModulusX = 27.8,
                    RadiusOfGyrationX = 4.22, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.45
                },
                new DsWgirt {
                    Size = "W104810", Depth = 9.06, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 7.6, UnitWeight = 26.0, RadiusOfGyration = 2.19,
                    MomentOfInertiaX = 148.7, SectionModulusX = 30.2,
                    RadiusOfGyrationX = 4.41, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 2.05
                },
                new DsWgirt {
                    Size = "W106810", Depth = 9.06, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 8.4, UnitWeight = 28.4, RadiusOfGyration = 2.15,
                    MomentOfInertiaX = 153.5, SectionModulusX = 31.2,
                    RadiusOfGyrationX = 4.29, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.96
                },
                new DsWgirt {
                    Size = "W104108", Depth = 9.22, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 7.7, UnitWeight = 26.1, RadiusOfGyration = 2.74,
                    MomentOfInertiaX = 151.5, SectionModulusX = 30.8,
                    RadiusOfGyrationX = 4.45, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.56
                },
                new DsWgirt {
                    Size = "W106108", Depth = 9.22, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 8.4, UnitWeight = 28.5, RadiusOfGyration = 2.69,
                    MomentOfInertiaX = 156.6, SectionModulusX = 31.8,
                    RadiusOfGyrationX = 4.32, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.45
                },
                new DsWgirt {
                    Size = "W1041010", Depth = 9.06, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 9.2, UnitWeight = 31.3, RadiusOfGyration = 2.76,
                    MomentOfInertiaX = 183.4, SectionModulusX = 37.2,
                    RadiusOfGyrationX = 4.47, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.61
                },
                new DsWgirt {
                    Size = "W1061010", Depth = 9.06, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 9.9, UnitWeight = 33.7, RadiusOfGyration = 2.72,
                    MomentOfInertiaX = 188.3, SectionModulusX = 38.2,
                    RadiusOfGyrationX = 4.36, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.52
                },
                new DsWgirt {
                    Size = "W104812", Depth = 8.90, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 8.9, UnitWeight = 30.1, RadiusOfGyration = 2.21,
                    MomentOfInertiaX = 173.2, SectionModulusX = 35.2,
                    RadiusOfGyrationX = 4.42, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.09
                },
                new DsWgirt {
                    Size = "W106812", Depth = 8.90, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 9.6, UnitWeight = 32.5, RadiusOfGyration = 2.17,
                    MomentOfInertiaX = 177.8, SectionModulusX = 36.1,
                    RadiusOfGyrationX = 4.31, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.01
                },
                new DsWgirt {
                    Size = "W1041210", Depth = 9.06, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 10.7, UnitWeight = 36.6, RadiusOfGyration = 3.33,
                    MomentOfInertiaX = 218.1, SectionModulusX = 44.3,
                    RadiusOfGyrationX = 4.51, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 3.18
                },
                new DsWgirt {
                    Size = "W1061210", Depth = 9.06, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 11.5, UnitWeight = 39.0, RadiusOfGyration = 3.29,
                    MomentOfInertiaX = 223.0, SectionModulusX = 45.3,
                    RadiusOfGyrationX = 4.41, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 3.08
                },
                new DsWgirt {
                    Size = "W1041012", Depth = 8.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 10.7, UnitWeight = 36.5, RadiusOfGyration = 2.77,
                    MomentOfInertiaX = 214.2, SectionModulusX = 43.5,
                    RadiusOfGyrationX = 4.47, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.65
                },
                new DsWgirt {
                    Size = "W1061012", Depth = 8.90, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 11.4, UnitWeight = 38.9, RadiusOfGyration = 2.74,
                    MomentOfInertiaX = 218.8, SectionModulusX = 44.4,
                    RadiusOfGyrationX = 4.38, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.57
                },
                new DsWgirt {
                    Size = "W1041212", Depth = 8.90, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 12.6, UnitWeight = 42.8, RadiusOfGyration = 3.34,
                    MomentOfInertiaX = 255.2, SectionModulusX = 51.8,
                    RadiusOfGyrationX = 4.50, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.22
                },
                new DsWgirt {
                    Size = "W1061212", Depth = 8.90, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 13.3, UnitWeight = 45.2, RadiusOfGyration = 3.31,
                    MomentOfInertiaX = 259.8, SectionModulusX = 52.8,
                    RadiusOfGyrationX = 4.42, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.13
                },
                new DsWgirt {
                    Size = "W12456", Depth = 11.30, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 4.1, UnitWeight = 14.0, RadiusOfGyration = 1.27,
                    MomentOfInertiaX = 97.3, SectionModulusX = 16.5,
                    RadiusOfGyrationX = 4.86, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 1.07
                },
                new DsWgirt {
                    Size = "W12656", Depth = 11.30, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 5.0, UnitWeight = 17.1, RadiusOfGyration = 1.21,
                    MomentOfInertiaX = 106.9, SectionModulusX = 18.1,
                    RadiusOfGyrationX = 4.62, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 0.97
                },
                new DsWgirt {
                    Size = "W12466", Depth = 11.30, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 4.6, UnitWeight = 15.6, RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 112.9, SectionModulusX = 19.1,
                    RadiusOfGyrationX = 4.96, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.33
                },
                new DsWgirt {
                    Size = "W12666", Depth = 11.30, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.5, UnitWeight = 18.6, RadiusOfGyration = 1.49,
                    MomentOfInertiaX = 122.5, SectionModulusX = 20.7,
                    RadiusOfGyrationX = 4.73, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W12458", Depth = 11.20, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 4.9, UnitWeight = 16.6, RadiusOfGyration = 1.30,
                    MomentOfInertiaX = 121.2, SectionModulusX = 20.5,
                    RadiusOfGyrationX = 4.99, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.5, RadiusOfGyrationY = 1.14
                },
                new DsWgirt {
                    Size = "W12658", Depth = 11.20, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 5.8, UnitWeight = 19.6, RadiusOfGyration = 1.26,
                    MomentOfInertiaX = 130.4, SectionModulusX = 22.1,
                    RadiusOfGyrationX = 4.76, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.6, RadiusOfGyrationY = 1.05
                },
                new DsWgirt {
                    Size = "W124510", Depth = 11.00, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 5.6, UnitWeight = 19.1, RadiusOfGyration = 1.33,
                    MomentOfInertiaX = 144.3, SectionModulusX = 24.4,
                    RadiusOfGyrationX = 5.07, MomentOfInertiaY = 7.8,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.18
                },
                new DsWgirt {
                    Size = "W126510", Depth = 11.00, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 6.5, UnitWeight = 22.1, RadiusOfGyration = 1.29,
                    MomentOfInertiaX = 153.2, SectionModulusX = 25.9,
                    RadiusOfGyrationX = 4.86, MomentOfInertiaY = 7.9,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.1
                },
                new DsWgirt {
                    Size = "W12468", Depth = 11.20, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 5.5, UnitWeight = 18.7, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 141.7, SectionModulusX = 24.0,
                    RadiusOfGyrationX = 5.08, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.41
                },
                new DsWgirt {
                    Size = "W12668", Depth = 11.20, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 6.4, UnitWeight = 21.7, RadiusOfGyration = 1.53,
                    MomentOfInertiaX = 150.9, SectionModulusX = 25.5,
                    RadiusOfGyrationX = 4.87, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.31
                },
                new DsWgirt {
                    Size = "W12486", Depth = 11.30, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 5.5, UnitWeight = 18.8, RadiusOfGyration = 2.11,
                    MomentOfInertiaX = 144.2, SectionModulusX = 24.4,
                    RadiusOfGyrationX = 5.11, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.87
                },
                new DsWgirt {
                    Size = "W12686", Depth = 11.30, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 6.4, UnitWeight = 21.8, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 153.8, SectionModulusX = 26.0,
                    RadiusOfGyrationX = 4.90, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.74
                },
                new DsWgirt {
                    Size = "W124610", Depth = 11.00, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 6.4, UnitWeight = 21.8, RadiusOfGyration = 1.61,
                    MomentOfInertiaX = 169.7, SectionModulusX = 28.7,
                    RadiusOfGyrationX = 5.15, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.46
                },
                new DsWgirt {
                    Size = "W126610", Depth = 11.00, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 7.3, UnitWeight = 24.7, RadiusOfGyration = 1.57,
                    MomentOfInertiaX = 178.5, SectionModulusX = 30.2,
                    RadiusOfGyrationX = 4.96, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.37
                },
                new DsWgirt {
                    Size = "W12488", Depth = 11.20, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 6.7, UnitWeight = 22.9, RadiusOfGyration = 2.15,
                    MomentOfInertiaX = 182.8, SectionModulusX = 30.9,
                    RadiusOfGyrationX = 5.21, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.95
                },
                new DsWgirt {
                    Size = "W12688", Depth = 11.20, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 7.6, UnitWeight = 25.9, RadiusOfGyration = 2.10,
                    MomentOfInertiaX = 192.0, SectionModulusX = 32.5,
                    RadiusOfGyrationX = 5.02, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.84
                },
                new DsWgirt {
                    Size = "W124612", Depth = 10.90, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.3, UnitWeight = 24.8, RadiusOfGyration = 1.63,
                    MomentOfInertiaX = 196.9, SectionModulusX = 33.3,
                    RadiusOfGyrationX = 5.19, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.49
                },
                new DsWgirt {
                    Size = "W126612", Depth = 10.90, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 8.2, UnitWeight = 27.8, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 205.3, SectionModulusX = 34.7,
                    RadiusOfGyrationX = 5.02, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.41
                },
                new DsWgirt {
                    Size = "W124810", Depth = 11.00, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 7.9, UnitWeight = 27.0, RadiusOfGyration = 2.18,
                    MomentOfInertiaX = 220.4, SectionModulusX = 37.3,
                    RadiusOfGyrationX = 5.27, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 2.01
                },
                new DsWgirt {
                    Size = "W126810", Depth = 11.00, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 8.8, UnitWeight = 30.0, RadiusOfGyration = 2.13,
                    MomentOfInertiaX = 229.2, SectionModulusX = 38.8,
                    RadiusOfGyrationX = 5.10, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.91
                },
                new DsWgirt {
                    Size = "W124108", Depth = 11.20, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 8.0, UnitWeight = 27.1, RadiusOfGyration = 2.72,
                    MomentOfInertiaX = 223.9, SectionModulusX = 37.9,
                    RadiusOfGyrationX = 5.30, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.51
                },
                new DsWgirt {
                    Size = "W126108", Depth = 11.20, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.315,
                    Area = 8.9, UnitWeight = 30.1, RadiusOfGyration = 2.66,
                    MomentOfInertiaX = 233.1, SectionModulusX = 39.4,
                    RadiusOfGyrationX = 5.13, MomentOfInertiaY = 50.2,
                    SectionModulusY = 10.2, RadiusOfGyrationY = 2.38
                },
                new DsWgirt {
                    Size = "W1241010", Depth = 11.00, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 9.5, UnitWeight = 32.3, RadiusOfGyration = 2.74,
                    MomentOfInertiaX = 271.1, SectionModulusX = 45.9,
                    RadiusOfGyrationX = 5.34, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.57
                },
                new DsWgirt {
                    Size = "W1261010", Depth = 11.00, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 10.4, UnitWeight = 35.3, RadiusOfGyration = 2.70,
                    MomentOfInertiaX = 279.9, SectionModulusX = 47.4,
                    RadiusOfGyrationX = 5.20, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.46
                },
                new DsWgirt {
                    Size = "W124812", Depth = 10.90, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 9.2, UnitWeight = 31.2, RadiusOfGyration = 2.19,
                    MomentOfInertiaX = 256.9, SectionModulusX = 43.5,
                    RadiusOfGyrationX = 5.29, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.05
                },
                new DsWgirt {
                    Size = "W126812", Depth = 10.90, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 10.0, UnitWeight = 34.1, RadiusOfGyration = 2.15,
                    MomentOfInertiaX = 265.3, SectionModulusX = 44.9,
                    RadiusOfGyrationX = 5.15, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.96
                },
                new DsWgirt {
                    Size = "W1241210", Depth = 11.00, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 11.1, UnitWeight = 37.6, RadiusOfGyration = 3.31,
                    MomentOfInertiaX = 321.8, SectionModulusX = 54.4,
                    RadiusOfGyrationX = 5.40, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 3.13
                },
                new DsWgirt {
                    Size = "W1261210", Depth = 11.00, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 11.9, UnitWeight = 40.6, RadiusOfGyration = 3.26,
                    MomentOfInertiaX = 330.6, SectionModulusX = 55.9,
                    RadiusOfGyrationX = 5.27, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 3.02
                },
                new DsWgirt {
                    Size = "W124816", Depth = 10.60, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.630,
                    Area = 11.6, UnitWeight = 39.5, RadiusOfGyration = 2.21,
                    MomentOfInertiaX = 326.8, SectionModulusX = 55.3,
                    RadiusOfGyrationX = 5.31, MomentOfInertiaY = 51.4,
                    SectionModulusY = 13.0, RadiusOfGyrationY = 2.11
                },
                new DsWgirt {
                    Size = "W126816", Depth = 10.60, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.630,
                    Area = 12.4, UnitWeight = 42.3, RadiusOfGyration = 2.19,
                    MomentOfInertiaX = 334.5, SectionModulusX = 56.6,
                    RadiusOfGyrationX = 5.19, MomentOfInertiaY = 51.4,
                    SectionModulusY = 13.1, RadiusOfGyrationY = 2.03
                },
                new DsWgirt {
                    Size = "W1241012", Depth = 10.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 11.0, UnitWeight = 37.5, RadiusOfGyration = 2.76,
                    MomentOfInertiaX = 316.9, SectionModulusX = 53.6,
                    RadiusOfGyrationX = 5.36, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.61
                },
                new DsWgirt {
                    Size = "W1261012", Depth = 10.90, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 11.9, UnitWeight = 40.4, RadiusOfGyration = 2.72,
                    MomentOfInertiaX = 325.3, SectionModulusX = 55.0,
                    RadiusOfGyrationX = 5.23, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.52
                },
                new DsWgirt {
                    Size = "W1241212", Depth = 10.90, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 12.9, UnitWeight = 43.9, RadiusOfGyration = 3.33,
                    MomentOfInertiaX = 376.9, SectionModulusX = 63.8,
                    RadiusOfGyrationX = 5.41, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.18
                },
                new DsWgirt {
                    Size = "W1261212", Depth = 10.90, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 13.7, UnitWeight = 46.8, RadiusOfGyration = 3.29,
                    MomentOfInertiaX = 385.3, SectionModulusX = 65.2,
                    RadiusOfGyrationX = 5.29, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.08
                },
                new DsWgirt {
                    Size = "W14456", Depth = 13.30, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 4.4, UnitWeight = 15.1, RadiusOfGyration = 1.25,
                    MomentOfInertiaX = 138.0, SectionModulusX = 20.0,
                    RadiusOfGyrationX = 5.58, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 1.03
                },
                new DsWgirt {
                    Size = "W14656", Depth = 13.30, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.236,
                    Area = 5.5, UnitWeight = 18.6, RadiusOfGyration = 1.18,
                    MomentOfInertiaX = 153.5, SectionModulusX = 22.3,
                    RadiusOfGyrationX = 5.29, MomentOfInertiaY = 4.7,
                    SectionModulusY = 1.9, RadiusOfGyrationY = 0.93
                },
                new DsWgirt {
                    Size = "W14466", Depth = 13.30, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 4.9, UnitWeight = 16.6, RadiusOfGyration = 1.53,
                    MomentOfInertiaX = 159.4, SectionModulusX = 23.1,
                    RadiusOfGyrationX = 5.71, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.29
                },
                new DsWgirt {
                    Size = "W14666", Depth = 13.30, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.9, UnitWeight = 20.2, RadiusOfGyration = 1.46,
                    MomentOfInertiaX = 174.9, SectionModulusX = 25.4,
                    RadiusOfGyrationX = 5.42, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.17
                },
                new DsWgirt {
                    Size = "W14458", Depth = 13.20, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 5.2, UnitWeight = 17.6, RadiusOfGyration = 1.29,
                    MomentOfInertiaX = 170.9, SectionModulusX = 24.8,
                    RadiusOfGyrationX = 5.74, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.6, RadiusOfGyrationY = 1.10
                },
                new DsWgirt {
                    Size = "W14658", Depth = 13.20, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.315,
                    Area = 6.2, UnitWeight = 21.2, RadiusOfGyration = 1.23,
                    MomentOfInertiaX = 185.9, SectionModulusX = 27.0,
                    RadiusOfGyrationX = 5.47, MomentOfInertiaY = 6.3,
                    SectionModulusY = 2.6, RadiusOfGyrationY = 1.01
                },
                new DsWgirt {
                    Size = "W144510", Depth = 13.00, WebThickness = 0.158, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 5.9, UnitWeight = 20.2, RadiusOfGyration = 1.31,
                    MomentOfInertiaX = 203.0, SectionModulusX = 29.4,
                    RadiusOfGyrationX = 5.85, MomentOfInertiaY = 7.8,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.15
                },
                new DsWgirt {
                    Size = "W146510", Depth = 13.00, WebThickness = 0.236, FlangeWidth = 4.93, FlangeThickness = 0.394,
                    Area = 7.0, UnitWeight = 23.7, RadiusOfGyration = 1.26,
                    MomentOfInertiaX = 217.5, SectionModulusX = 31.5,
                    RadiusOfGyrationX = 5.59, MomentOfInertiaY = 7.9,
                    SectionModulusY = 3.2, RadiusOfGyrationY = 1.06
                },
                new DsWgirt {
                    Size = "W14468", Depth = 13.20, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 5.8, UnitWeight = 19.7, RadiusOfGyration = 1.57,
                    MomentOfInertiaX = 199.1, SectionModulusX = 28.9,
                    RadiusOfGyrationX = 5.86, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.37
                },
                new DsWgirt {
                    Size = "W14668", Depth = 13.20, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 6.8, UnitWeight = 23.3, RadiusOfGyration = 1.51,
                    MomentOfInertiaX = 214.1, SectionModulusX = 31,
                    RadiusOfGyrationX = 5.60, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.26
                },
                new DsWgirt {
                    Size = "W14486", Depth = 13.30, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 5.8, UnitWeight = 19.8, RadiusOfGyration = 2.09,
                    MomentOfInertiaX = 202.1, SectionModulusX = 29.3,
                    RadiusOfGyrationX = 5.89, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.82
                },
                new DsWgirt {
                    Size = "W14686", Depth = 13.30, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 6.9, UnitWeight = 23.4, RadiusOfGyration = 2.01,
                    MomentOfInertiaX = 217.6, SectionModulusX = 31.6,
                    RadiusOfGyrationX = 5.63, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.68
                },
                new DsWgirt {
                    Size = "W144610", Depth = 13.00, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 6.7, UnitWeight = 22.8, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 237.9, SectionModulusX = 34.5,
                    RadiusOfGyrationX = 5.96, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.42
                },
                new DsWgirt {
                    Size = "W146610", Depth = 13.00, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 7.7, UnitWeight = 26.3, RadiusOfGyration = 1.54,
                    MomentOfInertiaX = 252.3, SectionModulusX = 36.6,
                    RadiusOfGyrationX = 5.71, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.32
                },
                new DsWgirt {
                    Size = "W14488", Depth = 13.20, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 7.0, UnitWeight = 24.0, RadiusOfGyration = 2.13,
                    MomentOfInertiaX = 255.5, SectionModulusX = 37.1,
                    RadiusOfGyrationX = 6.02, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.91
                },
                new DsWgirt {
                    Size = "W14688", Depth = 13.20, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 8.1, UnitWeight = 27.5, RadiusOfGyration = 2.07,
                    MomentOfInertiaX = 270.4, SectionModulusX = 39.2,
                    RadiusOfGyrationX = 5.79, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.78
                },
                new DsWgirt {
                    Size = "W144612", Depth = 12.80, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.6, UnitWeight = 25.9, RadiusOfGyration = 1.61,
                    MomentOfInertiaX = 275.7, SectionModulusX = 40.0,
                    RadiusOfGyrationX = 6.02, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.46
                },
                new DsWgirt {
                    Size = "W146612", Depth = 12.80, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 8.6, UnitWeight = 29.3, RadiusOfGyration = 1.57,
                    MomentOfInertiaX = 289.6, SectionModulusX = 42.0,
                    RadiusOfGyrationX = 5.79, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.37
                },
                new DsWgirt {
                    Size = "W144812", Depth = 12.80, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 9.5, UnitWeight = 32.2, RadiusOfGyration = 2.18,
                    MomentOfInertiaX = 358.3, SectionModulusX = 52.0,
                    RadiusOfGyrationX = 6.15, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 2.02
                },
                new DsWgirt {
                    Size = "W146812", Depth = 12.80, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 10.5, UnitWeight = 35.7, RadiusOfGyration = 2.13,
                    MomentOfInertiaX = 372.2, SectionModulusX = 54.0,
                    RadiusOfGyrationX = 5.96, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.92
                },
                new DsWgirt {
                    Size = "W1441010", Depth = 13.00, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 9.8, UnitWeight = 33.4, RadiusOfGyration = 2.73,
                    MomentOfInertiaX = 377.2, SectionModulusX = 54.7,
                    RadiusOfGyrationX = 6.20, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.53
                },
                new DsWgirt {
                    Size = "W1461010", Depth = 13.00, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 10.8, UnitWeight = 36.9, RadiusOfGyration = 2.67,
                    MomentOfInertiaX = 391.6, SectionModulusX = 56.8,
                    RadiusOfGyrationX = 6.01, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.41
                },
                new DsWgirt {
                    Size = "W1441210", Depth = 13.00, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 11.4, UnitWeight = 38.7, RadiusOfGyration = 3.29,
                    MomentOfInertiaX = 446.9, SectionModulusX = 64.8,
                    RadiusOfGyrationX = 6.27, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 3.09
                },
                new DsWgirt {
                    Size = "W1461210", Depth = 13.00, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 12.4, UnitWeight = 42.2, RadiusOfGyration = 3.24,
                    MomentOfInertiaX = 461.3, SectionModulusX = 66.9,
                    RadiusOfGyrationX = 6.10, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.96
                },
                new DsWgirt {
                    Size = "W1441012", Depth = 12.80, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 11.3, UnitWeight = 38.6, RadiusOfGyration = 2.75,
                    MomentOfInertiaX = 440.9, SectionModulusX = 64,
                    RadiusOfGyrationX = 6.24, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.58
                },
                new DsWgirt {
                    Size = "W1461012", Depth = 12.80, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 12.4, UnitWeight = 42.0, RadiusOfGyration = 2.70,
                    MomentOfInertiaX = 454.9, SectionModulusX = 66,
                    RadiusOfGyrationX = 6.07, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.47
                },
                new DsWgirt {
                    Size = "W1441212", Depth = 12.80, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 13.2, UnitWeight = 44.9, RadiusOfGyration = 3.31,
                    MomentOfInertiaX = 523.6, SectionModulusX = 75.9,
                    RadiusOfGyrationX = 6.30, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.14
                },
                new DsWgirt {
                    Size = "W1461212", Depth = 12.80, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 14.2, UnitWeight = 48.4, RadiusOfGyration = 3.27,
                    MomentOfInertiaX = 537.5, SectionModulusX = 78.0,
                    RadiusOfGyrationX = 6.15, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.03
                },
                new DsWgirt {
                    Size = "W16466", Depth = 15.30, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.2, UnitWeight = 17.7, RadiusOfGyration = 1.5,
                    MomentOfInertiaX = 215.3, SectionModulusX = 27.3,
                    RadiusOfGyrationX = 6.43, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.25
                },
                new DsWgirt {
                    Size = "W16666", Depth = 15.30, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 6.4, UnitWeight = 21.8, RadiusOfGyration = 1.43,
                    MomentOfInertiaX = 238.7, SectionModulusX = 30.3,
                    RadiusOfGyrationX = 6.10, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.13
                },
                new DsWgirt {
                    Size = "W16468", Depth = 15.10, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 6.1, UnitWeight = 20.8, RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 267.7, SectionModulusX = 34.0,
                    RadiusOfGyrationX = 6.62, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.33
                },
                new DsWgirt {
                    Size = "W16668", Depth = 15.10, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 7.3, UnitWeight = 24.8, RadiusOfGyration = 1.49,
                    MomentOfInertiaX = 290.5, SectionModulusX = 36.9,
                    RadiusOfGyrationX = 6.31, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W16486", Depth = 15.30, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 6.1, UnitWeight = 20.9, RadiusOfGyration = 2.06,
                    MomentOfInertiaX = 271.4, SectionModulusX = 34.4,
                    RadiusOfGyrationX = 6.65, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.77
                },
                new DsWgirt {
                    Size = "W16686", Depth = 15.30, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 7.3, UnitWeight = 25.0, RadiusOfGyration = 1.98,
                    MomentOfInertiaX = 294.8, SectionModulusX = 37.4,
                    RadiusOfGyrationX = 6.34, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.62
                },
                new DsWgirt {
                    Size = "W164610", Depth = 15.00, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 7.0, UnitWeight = 23.9, RadiusOfGyration = 1.58,
                    MomentOfInertiaX = 319.0, SectionModulusX = 40.5,
                    RadiusOfGyrationX = 6.74, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.39
                },
                new DsWgirt {
                    Size = "W166610", Depth = 15.00, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 8.2, UnitWeight = 27.9, RadiusOfGyration = 1.52,
                    MomentOfInertiaX = 341.1, SectionModulusX = 43.3,
                    RadiusOfGyrationX = 6.45, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.29
                },
                new DsWgirt {
                    Size = "W16488", Depth = 15.10, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 7.4, UnitWeight = 25.0, RadiusOfGyration = 2.11,
                    MomentOfInertiaX = 341.8, SectionModulusX = 43.4,
                    RadiusOfGyrationX = 6.82, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.87
                },
                new DsWgirt {
                    Size = "W16688", Depth = 15.10, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 8.5, UnitWeight = 29.1, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 364.5, SectionModulusX = 46.3,
                    RadiusOfGyrationX = 6.53, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.74
                },
                new DsWgirt {
                    Size = "W164612", Depth = 14.80, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 7.9, UnitWeight = 27.0, RadiusOfGyration = 1.60,
                    MomentOfInertiaX = 369.3, SectionModulusX = 46.9,
                    RadiusOfGyrationX = 6.83, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.43
                },
                new DsWgirt {
                    Size = "W166612", Depth = 14.80, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 9.1, UnitWeight = 30.9, RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 390.6, SectionModulusX = 49.6,
                    RadiusOfGyrationX = 6.56, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.34
                },
                new DsWgirt {
                    Size = "W164810", Depth = 15.00, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 8.6, UnitWeight = 29.2, RadiusOfGyration = 2.14,
                    MomentOfInertiaX = 410.7, SectionModulusX = 52.1,
                    RadiusOfGyrationX = 6.92, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.94
                },
                new DsWgirt {
                    Size = "W166810", Depth = 15.00, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 9.7, UnitWeight = 33.2, RadiusOfGyration = 2.09,
                    MomentOfInertiaX = 432.7, SectionModulusX = 54.9,
                    RadiusOfGyrationX = 6.66, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.82
                },
                new DsWgirt {
                    Size = "W1641010", Depth = 15.00, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 10.1, UnitWeight = 34.4, RadiusOfGyration = 2.71,
                    MomentOfInertiaX = 502.3, SectionModulusX = 63.7,
                    RadiusOfGyrationX = 7.05, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.49
                },
                new DsWgirt {
                    Size = "W1661010", Depth = 15.00, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 11.3, UnitWeight = 38.5, RadiusOfGyration = 2.65,
                    MomentOfInertiaX = 524.4, SectionModulusX = 66.5,
                    RadiusOfGyrationX = 6.81, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.36
                },
                new DsWgirt {
                    Size = "W164812", Depth = 14.80, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 9.8, UnitWeight = 33.3, RadiusOfGyration = 2.16,
                    MomentOfInertiaX = 478.2, SectionModulusX = 60.7,
                    RadiusOfGyrationX = 6.99, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.99
                },
                new DsWgirt {
                    Size = "W166812", Depth = 14.80, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 11.0, UnitWeight = 37.3, RadiusOfGyration = 2.12,
                    MomentOfInertiaX = 499.5, SectionModulusX = 63.4,
                    RadiusOfGyrationX = 6.75, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.88
                },
                new DsWgirt {
                    Size = "W1641210", Depth = 15.00, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 11.7, UnitWeight = 39.7, RadiusOfGyration = 3.28,
                    MomentOfInertiaX = 594.0, SectionModulusX = 75.4,
                    RadiusOfGyrationX = 7.13, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 3.05
                },
                new DsWgirt {
                    Size = "W1661210", Depth = 15.00, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 12.9, UnitWeight = 43.7, RadiusOfGyration = 3.21,
                    MomentOfInertiaX = 616.0, SectionModulusX = 78.2,
                    RadiusOfGyrationX = 6.92, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.9
                },
                new DsWgirt {
                    Size = "W1641012", Depth = 14.80, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 11.6, UnitWeight = 39.6, RadiusOfGyration = 2.73,
                    MomentOfInertiaX = 587.0, SectionModulusX = 74.5,
                    RadiusOfGyrationX = 7.10, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.54
                },
                new DsWgirt {
                    Size = "W1661012", Depth = 14.80, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 12.8, UnitWeight = 43.6, RadiusOfGyration = 2.68,
                    MomentOfInertiaX = 608.4, SectionModulusX = 77.2,
                    RadiusOfGyrationX = 6.89, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.42
                },
                new DsWgirt {
                    Size = "W1641212", Depth = 14.80, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 13.5, UnitWeight = 46.0, RadiusOfGyration = 3.30,
                    MomentOfInertiaX = 695.9, SectionModulusX = 88.3,
                    RadiusOfGyrationX = 7.18, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.10
                },
                new DsWgirt {
                    Size = "W1661212", Depth = 14.80, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 14.7, UnitWeight = 49.9, RadiusOfGyration = 3.25,
                    MomentOfInertiaX = 717.2, SectionModulusX = 91.0,
                    RadiusOfGyrationX = 6.99, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 2.98
                },
                new DsWgirt {
                    Size = "W18466", Depth = 17.30, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.5, UnitWeight = 18.8, RadiusOfGyration = 1.48,
                    MomentOfInertiaX = 281.3, SectionModulusX = 31.7,
                    RadiusOfGyrationX = 7.14, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.21
                },
                new DsWgirt {
                    Size = "W18666", Depth = 17.30, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 6.9, UnitWeight = 23.4, RadiusOfGyration = 1.40,
                    MomentOfInertiaX = 315.0, SectionModulusX = 35.5,
                    RadiusOfGyrationX = 6.77, MomentOfInertiaY = 8.2,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.09
                },
                new DsWgirt {
                    Size = "W18468", Depth = 17.10, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 6.4, UnitWeight = 21.8, RadiusOfGyration = 1.53,
                    MomentOfInertiaX = 348.2, SectionModulusX = 39.3,
                    RadiusOfGyrationX = 7.36, MomentOfInertiaY = 10.8,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.3
                },
                new DsWgirt {
                    Size = "W18668", Depth = 17.10, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 7.8, UnitWeight = 26.4, RadiusOfGyration = 1.46,
                    MomentOfInertiaX = 381.0, SectionModulusX = 43.0,
                    RadiusOfGyrationX = 7.00, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.18
                },
                new DsWgirt {
                    Size = "W18486", Depth = 17.30, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 6.4, UnitWeight = 21.9, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 352.5, SectionModulusX = 39.8,
                    RadiusOfGyrationX = 7.40, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.73
                },
                new DsWgirt {
                    Size = "W18686", Depth = 17.30, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 7.8, UnitWeight = 26.6, RadiusOfGyration = 1.95,
                    MomentOfInertiaX = 386.3, SectionModulusX = 43.6,
                    RadiusOfGyrationX = 7.04, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.57
                },
                new DsWgirt {
                    Size = "W184610", Depth = 16.90, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 7.3, UnitWeight = 24.9, RadiusOfGyration = 1.56,
                    MomentOfInertiaX = 413.8, SectionModulusX = 46.7,
                    RadiusOfGyrationX = 7.52, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.36
                },
                new DsWgirt {
                    Size = "W186610", Depth = 16.90, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 8.7, UnitWeight = 29.5, RadiusOfGyration = 1.50,
                    MomentOfInertiaX = 445.8, SectionModulusX = 50.3,
                    RadiusOfGyrationX = 7.17, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.25
                },
                new DsWgirt {
                    Size = "W18488", Depth = 17.10, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 7.7, UnitWeight = 26.1, RadiusOfGyration = 2.09,
                    MomentOfInertiaX = 442.4, SectionModulusX = 49.9,
                    RadiusOfGyrationX = 7.60, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.83
                },
                new DsWgirt {
                    Size = "W18688", Depth = 17.10, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 9.0, UnitWeight = 30.7, RadiusOfGyration = 2.02,
                    MomentOfInertiaX = 475.2, SectionModulusX = 53.6,
                    RadiusOfGyrationX = 7.26, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.69
                },
                new DsWgirt {
                    Size = "W184612", Depth = 16.80, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 8.2, UnitWeight = 28.0, RadiusOfGyration = 1.59,
                    MomentOfInertiaX = 478.3, SectionModulusX = 54.0,
                    RadiusOfGyrationX = 7.62, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.41
                },
                new DsWgirt {
                    Size = "W186612", Depth = 16.80, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 9.6, UnitWeight = 32.5, RadiusOfGyration = 1.53,
                    MomentOfInertiaX = 509.3, SectionModulusX = 57.5,
                    RadiusOfGyrationX = 7.30, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.31
                },
                new DsWgirt {
                    Size = "W184810", Depth = 16.90, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 8.9, UnitWeight = 30.2, RadiusOfGyration = 2.13,
                    MomentOfInertiaX = 530.5, SectionModulusX = 59.8,
                    RadiusOfGyrationX = 7.73, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.90
                },
                new DsWgirt {
                    Size = "W186810", Depth = 16.90, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 10.2, UnitWeight = 34.8, RadiusOfGyration = 2.06,
                    MomentOfInertiaX = 562.4, SectionModulusX = 63.4,
                    RadiusOfGyrationX = 7.42, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.77
                },
                new DsWgirt {
                    Size = "W1841010", Depth = 16.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 10.4, UnitWeight = 35.5, RadiusOfGyration = 2.69,
                    MomentOfInertiaX = 647.1, SectionModulusX = 73.0,
                    RadiusOfGyrationX = 7.88, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.45
                },
                new DsWgirt {
                    Size = "W1861010", Depth = 16.90, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 11.8, UnitWeight = 40.0, RadiusOfGyration = 2.63,
                    MomentOfInertiaX = 679.1, SectionModulusX = 76.6,
                    RadiusOfGyrationX = 7.60, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.31
                },
                new DsWgirt {
                    Size = "W184812", Depth = 16.80, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 10.1, UnitWeight = 34.4, RadiusOfGyration = 2.15,
                    MomentOfInertiaX = 617.0, SectionModulusX = 69.6,
                    RadiusOfGyrationX = 7.82, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.95
                },
                new DsWgirt {
                    Size = "W186812", Depth = 16.80, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 11.4, UnitWeight = 38.9, RadiusOfGyration = 2.10,
                    MomentOfInertiaX = 648.0, SectionModulusX = 73.1,
                    RadiusOfGyrationX = 7.53, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.84
                },
                new DsWgirt {
                    Size = "W1841210", Depth = 16.90, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 12.0, UnitWeight = 40.8, RadiusOfGyration = 3.26,
                    MomentOfInertiaX = 763.8, SectionModulusX = 86.2,
                    RadiusOfGyrationX = 7.98, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 3.01
                },
                new DsWgirt {
                    Size = "W1861210", Depth = 16.90, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 13.3, UnitWeight = 45.3, RadiusOfGyration = 3.19,
                    MomentOfInertiaX = 795.7, SectionModulusX = 89.8,
                    RadiusOfGyrationX = 7.73, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.85
                },
                new DsWgirt {
                    Size = "W1841012", Depth = 16.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 12.0, UnitWeight = 40.8, RadiusOfGyration = 2.72,
                    MomentOfInertiaX = 770.2, SectionModulusX = 86.1,
                    RadiusOfGyrationX = 8.02, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.51
                },
                new DsWgirt {
                    Size = "W1861012", Depth = 16.80, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 13.3, UnitWeight = 45.2, RadiusOfGyration = 2.66,
                    MomentOfInertiaX = 786.7, SectionModulusX = 88.7,
                    RadiusOfGyrationX = 7.70, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.38
                },
                new DsWgirt {
                    Size = "W1841212", Depth = 16.80, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 13.8, UnitWeight = 47.0, RadiusOfGyration = 3.29,
                    MomentOfInertiaX = 894.4, SectionModulusX = 100.9,
                    RadiusOfGyrationX = 8.04, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.07
                },
                new DsWgirt {
                    Size = "W1861212", Depth = 16.80, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 15.1, UnitWeight = 51.5, RadiusOfGyration = 3.23,
                    MomentOfInertiaX = 925.5, SectionModulusX = 104.4,
                    RadiusOfGyrationX = 7.82, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 2.93
                },
                new DsWgirt {
                    Size = "W20466", Depth = 19.20, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 5.8, UnitWeight = 19.8, RadiusOfGyration = 1.46,
                    MomentOfInertiaX = 358.0, SectionModulusX = 36.3,
                    RadiusOfGyrationX = 7.84, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.18
                },
                new DsWgirt {
                    Size = "W20666", Depth = 19.20, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 7.3, UnitWeight = 25.0, RadiusOfGyration = 1.37,
                    MomentOfInertiaX = 404.7, SectionModulusX = 41.1,
                    RadiusOfGyrationX = 7.43, MomentOfInertiaY = 8.2,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.05
                },
                new DsWgirt {
                    Size = "W20468", Depth = 19.10, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 6.7, UnitWeight = 22.9, RadiusOfGyration = 1.51,
                    MomentOfInertiaX = 441.1, SectionModulusX = 44.8,
                    RadiusOfGyrationX = 8.10, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.27
                },
                new DsWgirt {
                    Size = "W20668", Depth = 19.10, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 8.2, UnitWeight = 28.0, RadiusOfGyration = 1.44,
                    MomentOfInertiaX = 486.7, SectionModulusX = 49.4,
                    RadiusOfGyrationX = 7.69, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.15
                },
                new DsWgirt {
                    Size = "W20486", Depth = 19.20, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 6.8, UnitWeight = 23.0, RadiusOfGyration = 2.02,
                    MomentOfInertiaX = 446.2, SectionModulusX = 45.3,
                    RadiusOfGyrationX = 8.13, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.69
                },
                new DsWgirt {
                    Size = "W20686", Depth = 19.20, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 8.3, UnitWeight = 28.1, RadiusOfGyration = 1.92,
                    MomentOfInertiaX = 492.9, SectionModulusX = 50.0,
                    RadiusOfGyrationX = 7.72, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.53
                },
                new DsWgirt {
                    Size = "W204610", Depth = 18.90, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 7.6, UnitWeight = 26.0, RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 522.8, SectionModulusX = 53.1,
                    RadiusOfGyrationX = 8.27, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.33
                },
                new DsWgirt {
                    Size = "W206610", Depth = 18.90, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 9.1, UnitWeight = 31.1, RadiusOfGyration = 1.49,
                    MomentOfInertiaX = 567.3, SectionModulusX = 57.6,
                    RadiusOfGyrationX = 7.88, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W20488", Depth = 19.10, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 8.0, UnitWeight = 27.1, RadiusOfGyration = 2.08,
                    MomentOfInertiaX = 557.8, SectionModulusX = 56.6,
                    RadiusOfGyrationX = 8.36, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.80
                },
                new DsWgirt {
                    Size = "W20688", Depth = 19.10, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 9.5, UnitWeight = 32.2, RadiusOfGyration = 1.99,
                    MomentOfInertiaX = 603.3, SectionModulusX = 61.3,
                    RadiusOfGyrationX = 7.98, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.65
                },
                new DsWgirt {
                    Size = "W204612", Depth = 18.80, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 8.5, UnitWeight = 29.1, RadiusOfGyration = 1.57,
                    MomentOfInertiaX = 603.2, SectionModulusX = 61.2,
                    RadiusOfGyrationX = 8.40, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.38
                },
                new DsWgirt {
                    Size = "W206612", Depth = 18.80, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 10.0, UnitWeight = 34.1, RadiusOfGyration = 1.52,
                    MomentOfInertiaX = 646.5, SectionModulusX = 65.6,
                    RadiusOfGyrationX = 8.03, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.27
                },
                new DsWgirt {
                    Size = "W204810", Depth = 18.90, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 9.2, UnitWeight = 31.3, RadiusOfGyration = 2.11,
                    MomentOfInertiaX = 667.5, SectionModulusX = 67.8,
                    RadiusOfGyrationX = 8.52, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.87
                },
                new DsWgirt {
                    Size = "W206810", Depth = 18.90, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 10.7, UnitWeight = 36.3, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 711.9, SectionModulusX = 72.3,
                    RadiusOfGyrationX = 8.16, MomentOfInertiaY = 32.2,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.74
                },
                new DsWgirt {
                    Size = "W2041010", Depth = 18.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 10.7, UnitWeight = 36.6, RadiusOfGyration = 2.68,
                    MomentOfInertiaX = 812.2, SectionModulusX = 82.5,
                    RadiusOfGyrationX = 8.70, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.42
                },
                new DsWgirt {
                    Size = "W2061010", Depth = 18.90, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 12.2, UnitWeight = 41.6, RadiusOfGyration = 2.60,
                    MomentOfInertiaX = 856.6, SectionModulusX = 87,
                    RadiusOfGyrationX = 8.37, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.27
                },
                new DsWgirt {
                    Size = "W204812", Depth = 18.80, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 10.4, UnitWeight = 35.4, RadiusOfGyration = 2.14,
                    MomentOfInertiaX = 775.4, SectionModulusX = 78.7,
                    RadiusOfGyrationX = 8.63, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.92
                },
                new DsWgirt {
                    Size = "W206812", Depth = 18.80, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 11.9, UnitWeight = 40.4, RadiusOfGyration = 2.08,
                    MomentOfInertiaX = 818.7, SectionModulusX = 83.1,
                    RadiusOfGyrationX = 8.30, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.80
                },
                new DsWgirt {
                    Size = "W2041210", Depth = 18.90, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 12.3, UnitWeight = 41.8, RadiusOfGyration = 3.24,
                    MomentOfInertiaX = 956.9, SectionModulusX = 97.1,
                    RadiusOfGyrationX = 8.82, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.3, RadiusOfGyrationY = 2.97
                },
                new DsWgirt {
                    Size = "W2061210", Depth = 18.90, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 13.8, UnitWeight = 46.9, RadiusOfGyration = 3.17,
                    MomentOfInertiaX = 1001.3, SectionModulusX = 101.7,
                    RadiusOfGyrationX = 8.52, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.81
                },
                new DsWgirt {
                    Size = "W2041012", Depth = 18.80, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 12.3, UnitWeight = 41.8, RadiusOfGyration = 2.70,
                    MomentOfInertiaX = 947.6, SectionModulusX = 96.2,
                    RadiusOfGyrationX = 8.79, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.48
                },
                new DsWgirt {
                    Size = "W2061012", Depth = 18.80, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 13.7, UnitWeight = 46.8, RadiusOfGyration = 2.64,
                    MomentOfInertiaX = 990.9, SectionModulusX = 100.6,
                    RadiusOfGyrationX = 8.49, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.34
                },
                new DsWgirt {
                    Size = "W2041212", Depth = 18.80, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 14.1, UnitWeight = 48.1, RadiusOfGyration = 3.27,
                    MomentOfInertiaX = 1119.8, SectionModulusX = 113.7,
                    RadiusOfGyrationX = 8.90, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 3.03
                },
                new DsWgirt {
                    Size = "W2061212", Depth = 18.80, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 15.6, UnitWeight = 53.1, RadiusOfGyration = 3.21,
                    MomentOfInertiaX = 1163.1, SectionModulusX = 118.1,
                    RadiusOfGyrationX = 8.63, MomentOfInertiaY = 130.2,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 2.89
                },
                new DsWgirt {
                    Size = "W24466", Depth = 23.20, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 6.4, UnitWeight = 21.9, RadiusOfGyration = 1.42,
                    MomentOfInertiaX = 545.9, SectionModulusX = 46.2,
                    RadiusOfGyrationX = 9.20, MomentOfInertiaY = 8.1,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 1.12
                },
                new DsWgirt {
                    Size = "W24666", Depth = 23.20, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.236,
                    Area = 8.3, UnitWeight = 28.1, RadiusOfGyration = 1.33,
                    MomentOfInertiaX = 627.6, SectionModulusX = 53.1,
                    RadiusOfGyrationX = 8.71, MomentOfInertiaY = 8.2,
                    SectionModulusY = 2.8, RadiusOfGyrationY = 0.99
                },
                new DsWgirt {
                    Size = "W24468", Depth = 23.00, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 7.4, UnitWeight = 25.0, RadiusOfGyration = 1.48,
                    MomentOfInertiaX = 666.8, SectionModulusX = 56.4,
                    RadiusOfGyrationX = 9.52, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.21
                },
                new DsWgirt {
                    Size = "W24668", Depth = 23.00, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.315,
                    Area = 9.2, UnitWeight = 31.2, RadiusOfGyration = 1.40,
                    MomentOfInertiaX = 746.8, SectionModulusX = 63.2,
                    RadiusOfGyrationX = 9.03, MomentOfInertiaY = 10.9,
                    SectionModulusY = 3.7, RadiusOfGyrationY = 1.09
                },
                new DsWgirt {
                    Size = "W24486", Depth = 23.20, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 7.4, UnitWeight = 25.1, RadiusOfGyration = 1.98,
                    MomentOfInertiaX = 673.5, SectionModulusX = 57.0,
                    RadiusOfGyrationX = 9.55, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.62
                },
                new DsWgirt {
                    Size = "W24686", Depth = 23.20, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.236,
                    Area = 9.2, UnitWeight = 31.3, RadiusOfGyration = 1.86,
                    MomentOfInertiaX = 755.1, SectionModulusX = 63.9,
                    RadiusOfGyrationX = 9.06, MomentOfInertiaY = 19.3,
                    SectionModulusY = 4.9, RadiusOfGyrationY = 1.45
                },
                new DsWgirt {
                    Size = "W244610", Depth = 22.90, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 8.3, UnitWeight = 28.1, RadiusOfGyration = 1.52,
                    MomentOfInertiaX = 785.9, SectionModulusX = 66.5,
                    RadiusOfGyrationX = 9.76, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.28
                },
                new DsWgirt {
                    Size = "W246610", Depth = 22.90, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.394,
                    Area = 10.1, UnitWeight = 34.2, RadiusOfGyration = 1.45,
                    MomentOfInertiaX = 864.3, SectionModulusX = 73.1,
                    RadiusOfGyrationX = 9.27, MomentOfInertiaY = 13.6,
                    SectionModulusY = 4.6, RadiusOfGyrationY = 1.16
                },
                new DsWgirt {
                    Size = "W24488", Depth = 23.00, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 8.6, UnitWeight = 29.2, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 835.7, SectionModulusX = 70.7,
                    RadiusOfGyrationX = 9.86, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.73
                },
                new DsWgirt {
                    Size = "W24688", Depth = 23.00, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.315,
                    Area = 10.4, UnitWeight = 35.4, RadiusOfGyration = 1.95,
                    MomentOfInertiaX = 915.7, SectionModulusX = 77.5,
                    RadiusOfGyrationX = 9.38, MomentOfInertiaY = 25.7,
                    SectionModulusY = 6.5, RadiusOfGyrationY = 1.57
                },
                new DsWgirt {
                    Size = "W244612", Depth = 22.70, WebThickness = 0.158, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 9.2, UnitWeight = 31.2, RadiusOfGyration = 1.55,
                    MomentOfInertiaX = 903.4, SectionModulusX = 76.4,
                    RadiusOfGyrationX = 9.93, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.33
                },
                new DsWgirt {
                    Size = "W246612", Depth = 22.70, WebThickness = 0.236, FlangeWidth = 5.91, FlangeThickness = 0.473,
                    Area = 11.0, UnitWeight = 37.3, RadiusOfGyration = 1.49,
                    MomentOfInertiaX = 980.2, SectionModulusX = 82.9,
                    RadiusOfGyrationX = 9.46, MomentOfInertiaY = 16.3,
                    SectionModulusY = 5.5, RadiusOfGyrationY = 1.22
                },
                new DsWgirt {
                    Size = "W244810", Depth = 22.90, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 9.8, UnitWeight = 33.4, RadiusOfGyration = 2.08,
                    MomentOfInertiaX = 995.7, SectionModulusX = 84.2,
                    RadiusOfGyrationX = 10.07, MomentOfInertiaY = 32.1,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.81
                },
                new DsWgirt {
                    Size = "W246810", Depth = 22.90, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.394,
                    Area = 11.6, UnitWeight = 39.5, RadiusOfGyration = 2.00,
                    MomentOfInertiaX = 1074.0, SectionModulusX = 90.9,
                    RadiusOfGyrationX = 9.62, MomentOfInertiaY = 32.2,
                    SectionModulusY = 8.2, RadiusOfGyrationY = 1.66
                },
                new DsWgirt {
                    Size = "W2441010", Depth = 22.90, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 11.4, UnitWeight = 38.7, RadiusOfGyration = 2.65,
                    MomentOfInertiaX = 1205.4, SectionModulusX = 102.0,
                    RadiusOfGyrationX = 10.30, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.35
                },
                new DsWgirt {
                    Size = "W2461010", Depth = 22.90, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.394,
                    Area = 13.2, UnitWeight = 44.8, RadiusOfGyration = 2.56,
                    MomentOfInertiaX = 1283.8, SectionModulusX = 108.6,
                    RadiusOfGyrationX = 9.88, MomentOfInertiaY = 62.8,
                    SectionModulusY = 12.7, RadiusOfGyrationY = 2.18
                },
                new DsWgirt {
                    Size = "W244812", Depth = 22.70, WebThickness = 0.158, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 11.0, UnitWeight = 37.5, RadiusOfGyration = 2.11,
                    MomentOfInertiaX = 1153.4, SectionModulusX = 97.6,
                    RadiusOfGyrationX = 10.23, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.87
                },
                new DsWgirt {
                    Size = "W246812", Depth = 22.70, WebThickness = 0.236, FlangeWidth = 7.88, FlangeThickness = 0.473,
                    Area = 12.8, UnitWeight = 43.6, RadiusOfGyration = 2.04,
                    MomentOfInertiaX = 1230.2, SectionModulusX = 104.1,
                    RadiusOfGyrationX = 9.80, MomentOfInertiaY = 38.6,
                    SectionModulusY = 9.8, RadiusOfGyrationY = 1.74
                },
                new DsWgirt {
                    Size = "W2441210", Depth = 22.90, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 12.9, UnitWeight = 43.9, RadiusOfGyration = 3.21,
                    MomentOfInertiaX = 1415.1, SectionModulusX = 119.7,
                    RadiusOfGyrationX = 10.47, MomentOfInertiaY = 108.4,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.90
                },
                new DsWgirt {
                    Size = "W2461210", Depth = 22.90, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.394,
                    Area = 14.7, UnitWeight = 50.1, RadiusOfGyration = 3.12,
                    MomentOfInertiaX = 1493.5, SectionModulusX = 126.4,
                    RadiusOfGyrationX = 10.07, MomentOfInertiaY = 108.5,
                    SectionModulusY = 18.4, RadiusOfGyrationY = 2.71
                },
                new DsWgirt {
                    Size = "W2441012", Depth = 22.70, WebThickness = 0.158, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 12.9, UnitWeight = 43.9, RadiusOfGyration = 2.68,
                    MomentOfInertiaX = 1403.4, SectionModulusX = 118.7,
                    RadiusOfGyrationX = 10.43, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.42
                },
                new DsWgirt {
                    Size = "W2461012", Depth = 22.70, WebThickness = 0.236, FlangeWidth = 9.85, FlangeThickness = 0.473,
                    Area = 14.7, UnitWeight = 49.9, RadiusOfGyration = 2.60,
                    MomentOfInertiaX = 1480.2, SectionModulusX = 125.2,
                    RadiusOfGyrationX = 10.04, MomentOfInertiaY = 75.3,
                    SectionModulusY = 15.3, RadiusOfGyrationY = 2.27
                },
                new DsWgirt {
                    Size = "W2441212", Depth = 22.70, WebThickness = 0.158, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 14.8, UnitWeight = 50.2, RadiusOfGyration = 3.24,
                    MomentOfInertiaX = 1653.4, SectionModulusX = 139.9,
                    RadiusOfGyrationX = 10.59, MomentOfInertiaY = 130.1,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 2.97
                },
                new DsWgirt {
                    Size = "W2461212", Depth = 22.70, WebThickness = 0.236, FlangeWidth = 11.82, FlangeThickness = 0.473,
                    Area = 16.5, UnitWeight = 56.3, RadiusOfGyration = 3.17,
                    MomentOfInertiaX = 1730.1, SectionModulusX = 146.4,
                    RadiusOfGyrationX = 10.23, MomentOfInertiaY = 130.2,
                    SectionModulusY = 22.0, RadiusOfGyrationY = 2.81
                }
            };
        }
    }
}
