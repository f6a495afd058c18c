using System.IO;
using CaltaNia.Models.Ship;

namespace CaltaNia.Services.Ship;

/// <summary>
/// Adapts SHIP.INI into its corresponding Domain Model.
/// SHIP.INI contains all the serialized model pieces data for a job.
/// </summary>
public class ShipIniReader
{
    public const string ShipIniFileName = "ship.ini";
    
    /// <summary>
    /// Throws FileNotFoundException when ship.ini is absent from the job directory, before any
    /// parsing starts.
    /// </summary>
    public static Shipper Read(string jobDirectory)
    {

        var filename = Path.Combine(jobDirectory, ShipIniFileName);
        if (!File.Exists(filename))
        {
            throw new FileNotFoundException($"Find not found: {filename}");
        }
        
        using var reader = new StreamReader(filename);
        var parser = new ShipIniParser();
        return parser.Parse(reader);
    }
}
