/*
 * Holds the parsed content of a seismic IN file as one object graph. It has design info, numeric
 * main values, free-form parameter and label maps, and six string-keyed maps of structural system
 * records grouped by category. The constructor creates every nested object and dictionary, so a
 * parser can assign into them at once without null checks. The design and system records have no
 * constructors, so their string fields stay null until set.
 */
using System.Collections.Generic;

namespace CaltaNia.Models
{
    /// <summary>
    /// Models for parsing seismic IN files
    /// </summary>
    
    // Model for the seismic IN file structure
    public class SeismicInModel
    {
        public SeismicDesignInfo Design { get; set; }
        /// <summary>
        /// Keys and values stay as raw text. Lookups use the default string comparer, so keys are
        /// case-sensitive. A repeated key assigned by indexer overwrites the earlier value.
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; }
        public Dictionary<string, string> Labels { get; set; }
        public SeismicMainValues MainValues { get; set; }
        /// <summary>
        /// All six system maps hold the same StructuralSystemData record type, so only the map a
        /// record is placed in tells its category.
        /// </summary>
        public Dictionary<string, StructuralSystemData> BracedFrameSystems { get; set; }
        public Dictionary<string, StructuralSystemData> MomentFrameSystems { get; set; }
        public Dictionary<string, StructuralSystemData> BaseConnectionSystems { get; set; }
        public Dictionary<string, StructuralSystemData> PanelSystems { get; set; }
        public Dictionary<string, StructuralSystemData> WindComparisonSections { get; set; }
        public Dictionary<string, StructuralSystemData> SpecialSystems { get; set; }

        public SeismicInModel()
        {
            Design = new SeismicDesignInfo();
            Parameters = new Dictionary<string, string>();
            Labels = new Dictionary<string, string>();
            MainValues = new SeismicMainValues();
            BracedFrameSystems = new Dictionary<string, StructuralSystemData>();
            MomentFrameSystems = new Dictionary<string, StructuralSystemData>();
            BaseConnectionSystems = new Dictionary<string, StructuralSystemData>();
            PanelSystems = new Dictionary<string, StructuralSystemData>();
            WindComparisonSections = new Dictionary<string, StructuralSystemData>();
            SpecialSystems = new Dictionary<string, StructuralSystemData>();
        }
    }

    public class SeismicDesignInfo
    {
        public string Description { get; set; }
        public string Reference { get; set; }
        public string ShearV { get; set; }
        public string ShearVMin { get; set; }
        public string ShearVMax { get; set; }
        public string ShearF { get; set; }
        public string ShearB { get; set; }
        /// <summary>
        /// CombB, Complex and the two percentages are numeric, while the shear fields are strings
        /// and keep whatever text form they were read in.
        /// </summary>
        public double CombB { get; set; }
        public string Zone { get; set; }
        public int Complex { get; set; }
        public double SnowPercent { get; set; }
        public double CollateralPercent { get; set; }
    }

    public class SeismicMainValues
    {
        public double Factor1 { get; set; }
        public double Quake1 { get; set; }
        public double Quake2 { get; set; }
        public double Quake3 { get; set; }
        public double PeriodF { get; set; }
        public double PeriodB { get; set; }
    }

    public class StructuralSystemData
    {
        public string SystemName { get; set; }
        public string Class { get; set; }
        public string System { get; set; }
        public double Period { get; set; }
        public double Omega { get; set; }
        public double CoeffV { get; set; }
        public double CoeffVMin { get; set; }
        public double CoeffVMax { get; set; }
        public double Coeff1 { get; set; }
        public double Coeff { get; set; }
        public double Cd { get; set; }
    }
}
