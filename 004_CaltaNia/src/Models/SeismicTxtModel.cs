/*
 * Groups the text of a seismic.txt file into an input section and a result section. Each section
 * is a nested class of string properties, so every value keeps the text form it was read in. The
 * model creates neither section, so both stay null until assigned.
 */
namespace CaltaNia.Models
{
    /// <summary>
    /// Represents mapping TXT file structure for seismic data.
    /// </summary>

    // Model for the seismic.txt file structure
    public class SeismicTxtModel
    {
        /// <summary>
        /// Callers must check for null, or assign both sections, before reading any nested field.
        /// </summary>
        public InputData InputDataModel { get; set; }
        public ResultData ResultDataModel { get; set; }

        // Seismic input data.
        public class InputData
        {
            public string OccupancyCategory { get; set; }
            public string MappedResponseShort { get; set; }
            public string MappedResponseOneSec { get; set; }
            public string SiteClass { get; set; }
        }
        // Seismic results data.
        public class ResultData
        {
            public string SeismicDesignCategory { get; set; }
            public string SiteCoeffShort { get; set; }
            public string SiteCoeffOneSec { get; set; }
            public string MaxDesignResponseShort { get; set; }
            public string MaxDesignResponseOneSec { get; set; }
            public string DesignResponseShort { get; set; }
            public string DesignResponseOneSec { get; set; }
            public string ApproxPeriodMoment { get; set; }
            public string ApproxPeriodBrace { get; set; }
            public string RigidFrameDeflectionLimitSeis { get; set; }
            public string WindBentDeflectionLimitSeis { get; set; }
        }
    }
}
