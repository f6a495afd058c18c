/*
 * Moves a folder asynchronously and reports success as a boolean.
 */
namespace BraleRa.Wpf.Services
{
    public interface IFolderMoveService
    {
        Task<bool> MoveFolderAsync(string source, string destination);
    }
}
