/*
 * Wraps a directory existence check for a given path.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IDirectory
    {
        bool Exists(string path);
    }
}
