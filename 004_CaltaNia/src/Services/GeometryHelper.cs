/*
 * Derives a wall id and an edge category from an edge name by plain string checks.
 */
using System;
using System.Linq;

namespace CaltaNia.Services
{
    public static class GeometryHelper
    {
        #region Geometry Helper Methods

        public static string ExtractWallIdFromEdgeName(string edgeName)
        {
            if (string.IsNullOrEmpty(edgeName)) return "N/A";

            // For example, "E1-W12.3" splits into E1, W12 and 3 and returns "W12". A part like
            // "Wall" fails the length limit, and no match gives "N/A".
            var parts = edgeName.Split(new[] { '-', '.' });
            return parts.FirstOrDefault(p => p.StartsWith("W") && p.Length <= 3) ?? "N/A";
        }

        public static string DetermineGableExtensionType(string edgeName)
        {
            if (string.IsNullOrEmpty(edgeName)) return "Extension";

            // The checks run in order, so "eave-ridge" returns "Ridge".
            string lowerName = edgeName.ToLower();
            if (lowerName.Contains("ridge")) return "Ridge";
            if (lowerName.Contains("eave")) return "Eave";
            if (lowerName.Contains("rake")) return "Rake";
            if (lowerName.Contains("soffit")) return "Soffit";

            return "Extension";
        }
        #endregion
    }
}
