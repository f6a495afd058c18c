/*
 * Exposes an assembly's name and informational version through an interface.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IAssembly
    {
        string GetInformationalVersion();

        string GetName();
    }
}
