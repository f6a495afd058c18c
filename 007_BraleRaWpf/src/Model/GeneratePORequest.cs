/*
 * Carries everything that purchase order generation takes: the config, job info and job data,
 * shipper, punch data, output destination, replacement strings, and four shipping lookup tables.
 */
using CaltaNia.Models.Bom;
using CaltaNia.Models.Ship;
using CaltaNia.Services.Assemblies;

namespace BraleRa.Wpf.Model;

public class GeneratePORequest
{

    /// <summary>
    /// The null! defaults only silence nullable warnings, so these members stay null at runtime
    /// until a caller assigns them.
    /// </summary>
    public Config Config { get; set; } = null!;
    public JobInfo JobInfo { get; set; } = new JobInfo();
    public JobDataModel JobData { get; set; } = null!;
    public Shipper Shipper { get; set; } = null!;
    /// <summary>
    /// Here Punches uses the concrete BomGeneratePunches type, while GenerateBomRequest takes the
    /// interface.
    /// </summary>
    public BomGeneratePunches Punches { get; set; } = null!;
    public string Destination { get; set; } = null!;

    public Dictionary<string, ReplacementStringEntry> ReplacementStrings { get; set; } = new();

    #region ShippingSettings

    public Dictionary<string, string> ShippingInsulation { get; set; } = new();
    public Dictionary<string, string> ShippingBuilding { get; set; } = new();
    public Dictionary<string, string> ShippingPortPrime { get; set; } = new();
    public Dictionary<string, string> ShippingPortSecondary { get; set; } = new();

    #endregion ShippingSettings
}
