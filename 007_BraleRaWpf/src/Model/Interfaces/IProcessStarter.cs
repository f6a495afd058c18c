/*
 * Starts a process from a file name and a single argument string.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IProcessStarter
    {
        void Start(string fileName, string arguments);
    }
}
