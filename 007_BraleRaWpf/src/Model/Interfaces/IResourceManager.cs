/*
 * Looks up a string resource by its name.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IResourceManager
    {
        string GetString(string name);
    }
}
