/*
 * Bundles the job, shipper, punch data and overwrite flag used to generate a bill of materials.
 */
using CaltaNia.Models.Ship;
using CaltaNia.Services.Assemblies;

namespace BraleRa.Wpf.Model;

public class GenerateBomRequest
{
    public JobDataModel JobData { get; set; } = null!;
    public Shipper Shipper { get; set; } = null!;
    public IBomGeneratePunches Punches { get; set; }
    public bool Overwrite { get; set; }
}
