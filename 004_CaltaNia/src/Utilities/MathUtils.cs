/*
 * Treats two points as equal when X differs by less than 0.001 and Y by at most 0.001. Only X and
 * Y are compared.
 */
using CaltaNia.Core.Models;
using System;

namespace CaltaNia.Utilities
{
    public static class MathUtils
    {
        private static bool ArePointsEqual((double X, double Y) a, (double X, double Y) b) => Math.Abs(a.X - b.X) < 1e-3 && Math.Abs(a.Y - b.Y) <= 1e-3;
        public static bool ArePointsEqual(Coord a, Coord b) => ArePointsEqual((a.X, a.Y), (b.X, b.Y));
    }
}
