/*
 * Supplies the Google Drive folder id used for quotes.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IGoogleUtilities
    {
        string GetGoogleDriveQuotesFolderId();
    }
}
