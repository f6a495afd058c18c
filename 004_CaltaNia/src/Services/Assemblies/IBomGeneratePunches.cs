/*
 * Contract returning a list of doubles from Web for a part mark.
 */
namespace CaltaNia.Services.Assemblies;

public interface IBomGeneratePunches
{
    IList<double> Web(string partMark);
}
