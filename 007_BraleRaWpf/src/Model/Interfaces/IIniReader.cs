/*
 * Reads the INI data in a folder into an AssembliesJob.
 */
using CaltaNia.Models.Assemblies;

namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IIniReader
    {
        AssembliesJob Read(string folderPath);
    }
}
