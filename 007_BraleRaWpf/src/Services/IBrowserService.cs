/*
 * Opens a URL, passed as any object, or a local file path.
 */
namespace BraleRa.Wpf.Services
{
    public interface IBrowserService
    {
        void VisitUrl(object url);
        void OpenFile(string filePath);
    }
}
