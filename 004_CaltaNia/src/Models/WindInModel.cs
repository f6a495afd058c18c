/*
 * Holds the parsed content of a wind IN file. It has design info, numeric main values, label and
 * formula text maps, and six string-keyed maps of pressure records for different component groups.
 * The constructor creates every nested object and dictionary, so a parser can fill them directly.
 * Only the end wall and roof records own nested dictionaries, which their own constructors create.
 * The other record classes hold only scalar fields.
 */
using System.Collections.Generic;

namespace CaltaNia.Models
{
    /// <summary>
    /// Models for parsing wind IN files
    /// </summary>
    
    // Model for the wind in file structure
    public class WindInModel
    {
        public WindDesignInfo Design { get; set; }
        public WindMainValues MainValues { get; set; }
        public Dictionary<string, string> Labels { get; set; }
        /// <summary>
        /// Labels and Formulas keep raw text. Keys use the default case-sensitive string comparer,
        /// and a repeated key set by indexer replaces the earlier value.
        /// </summary>
        public Dictionary<string, string> Formulas { get; set; }
        public Dictionary<string, ComponentDesignData> ComponentDesign { get; set; }
        public Dictionary<string, EndWallDesignData> EndWallDesign { get; set; }
        public Dictionary<string, RoofDesignData> RoofDesign { get; set; }
        public Dictionary<string, RoofComponentDesignData> RoofComponentDesign { get; set; }
        public Dictionary<string, SideWallDesignData> SideWallDesign { get; set; }
        public Dictionary<string, PartDesignData> PartDesign { get; set; }

        public WindInModel()
        {
            Design = new WindDesignInfo();
            MainValues = new WindMainValues();
            Labels = new Dictionary<string, string>();
            Formulas = new Dictionary<string, string>();
            ComponentDesign = new Dictionary<string, ComponentDesignData>();
            EndWallDesign = new Dictionary<string, EndWallDesignData>();
            RoofDesign = new Dictionary<string, RoofDesignData>();
            RoofComponentDesign = new Dictionary<string, RoofComponentDesignData>();
            SideWallDesign = new Dictionary<string, SideWallDesignData>();
            PartDesign = new Dictionary<string, PartDesignData>();
        }
    }

    /// <summary>
    /// Year is an int and DeflectionLoadRatio a double. Name stays null until set, since no
    /// constructor gives it a value.
    /// </summary>
    public class WindDesignInfo
    {
        public string Name { get; set; }
        public int Year { get; set; }
        public double DeflectionLoadRatio { get; set; }
    }

    /// <summary>
    /// ExposureCategory and EnclosureClassification stay as text, while every other main value is a
    /// double.
    /// </summary>
    public class WindMainValues
    {
        public double CpiPositive { get; set; }
        public double CpiNegative { get; set; }
        public double ImportanceFactor { get; set; }
        public double Slope { get; set; }
        public string ExposureCategory { get; set; }
        public string EnclosureClassification { get; set; }
        public double Height { get; set; }
        public double VelocityPressureCoefficient { get; set; }
        public double DirectionalityFactor { get; set; }
        public double GustEffectFactor { get; set; }
        public double BasicWindSpeed { get; set; }
        public double ServiceabilityWindSpeed { get; set; }
        public double BasicWindPressure { get; set; }
    }

    /// <summary>
    /// ComponentDesignData has no ComponentType field, unlike the other five record classes, so its
    /// component is known only from its dictionary key.
    /// </summary>
    public class ComponentDesignData
    {
        public double BasicPressure { get; set; }
        public double DesignPressure { get; set; }
        public double DesignSuction { get; set; }
    }

    public class EndWallDesignData
    {
        public string ComponentType { get; set; }
        public double BasicPressure { get; set; }
        public double DesignPressure { get; set; }
        public double DesignSuction { get; set; }
        public double EdgeSuction { get; set; }
        public double EdgeSuctionRatio { get; set; }
        /// <summary>
        /// The coefficient and pressure maps are both keyed by string and created in the
        /// constructor, so a record can be filled by key straight away.
        /// </summary>
        public Dictionary<string, double> PressureCoefficients { get; set; }
        public Dictionary<string, double> SurfacePressures { get; set; }

        public EndWallDesignData()
        {
            PressureCoefficients = new Dictionary<string, double>();
            SurfacePressures = new Dictionary<string, double>();
        }
    }

    /// <summary>
    /// Roof records have coefficient and pressure maps and a MinimumLateralWind flag, but no design
    /// pressure or suction fields.
    /// </summary>
    public class RoofDesignData
    {
        public string ComponentType { get; set; }
        public double BasicPressure { get; set; }
        public Dictionary<string, double> PressureCoefficients { get; set; }
        public Dictionary<string, double> SurfacePressures { get; set; }
        public bool MinimumLateralWind { get; set; }
        
        public RoofDesignData()
        {
            PressureCoefficients = new Dictionary<string, double>();
            SurfacePressures = new Dictionary<string, double>();
        }
    }

    public class RoofComponentDesignData
    {
        public string ComponentType { get; set; }
        public double BasicPressure { get; set; }
        public double DesignPressure { get; set; }
        public double DesignSuction { get; set; }
        public double RoofPressure { get; set; }
    }

    /// <summary>
    /// SideWallDesignData has the same scalar fields as EndWallDesignData but none of its
    /// coefficient or pressure maps.
    /// </summary>
    public class SideWallDesignData
    {
        public string ComponentType { get; set; }
        public double BasicPressure { get; set; }
        public double DesignPressure { get; set; }
        public double DesignSuction { get; set; }
        public double EdgeSuction { get; set; }
        public double EdgeSuctionRatio { get; set; }
    }

    /// <summary>
    /// PartDesignData has the same fields as ComponentDesignData plus a ComponentType string.
    /// </summary>
    public class PartDesignData
    {
        public string ComponentType { get; set; }
        public double BasicPressure { get; set; }
        public double DesignPressure { get; set; }
        public double DesignSuction { get; set; }
    }
}
