/*
 * Holds the input and result sections of a snow.txt file as two nested classes, mostly of strings
 * kept as read. The model creates neither section, so both are null until assigned.
 */
namespace CaltaNia.Models
{
    /// <summary>
    /// Snow Txt Model
    /// </summary>

    // Model for the snow.txt file structure
    public class SnowTxtModel
    {
        public InputData InputDataModel { get; set; }
        public Result ShowResultModel { get; set; }

        // Snow input data.
        public class InputData
        {
            public string GroundSnow { get; set; }
            public string TerrainCategory { get; set; }
            public string RoofExposure { get; set; }
            public string ThermalCoefficient { get; set; }
            public string SlipperyRoof { get; set; }
            /// <summary>
            /// SnowImportance, RainOnSnowSurcharge and RainWithSnow are the only numeric fields;
            /// every other value keeps its text form.
            /// </summary>
            public double SnowImportance { get; set; }
        }

        // Snow results data.
        public class Result
        {
            public string SnowExposure { get; set; }
            public string FlatSnow { get; set; }
            public string SlopedSnow { get; set; }
            public string SlopedFactor { get; set; }
            public string MinimumSnow { get; set; }
            public string LocalRegionSnow { get; set; }
            public string RoofSlope { get; set; }
            public double RainOnSnowSurcharge { get; set; }
            public double RainWithSnow { get; set; }
        }
    }
}
