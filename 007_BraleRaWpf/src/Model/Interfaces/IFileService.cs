/*
 * Opens a file by path and returns its contents as a MemoryStream.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IFileService
    {
        System.IO.MemoryStream OpenRead(string fileToUpload);
    }
}
