using CaltaNia.Models.Ship;

namespace BraleRa.Wpf.Model.Interfaces
{
    /// <summary>
    /// Reads shipping data from the job directory.
    /// </summary>
    public interface IShipIniReader
    {
        Shipper Read(string jobDirectory);
    }
}
