namespace CaltaNia.Constants
{
    /// <summary>
    /// Geometry constants
    /// </summary>
    public static class GeometryConstants
    {
        /// <summary>
        /// The geometry dimension tolerance in millimeters
        /// </summary>
        public const double DimensionToleranceMm = 2.0;

        /// <summary>
        /// The geoemetry equality tolerance
        /// </summary>
        public const double EqualityTolerance = 0.001;

        /// <summary>
        /// The non horizontal angle tolerance
        /// </summary>
        public const double AngleTolerance = 0.001;

        /// <summary>
        /// Rectangle angle comparison tolerance in degrees
        /// </summary>
        public const double RectangleAngleTolerance = 0.001;

        /// <summary>
        /// BuildingSize weigth tolerance in KG
        /// </summary>
        public const double WeightToleranceBaseKg = 0.5;

        /// <summary>
        /// BuildingSize weigth tolerance in Percentage
        /// </summary>
        public const double WeightTolerancePercent = 0.02;

        /// <summary>
        /// BuildingSize conversion of 1 Inch = 25.4mm
        /// </summary>
        public const double InchesToMillimeters = 25.4;
    }
}
