/*
 * Classifies a Siz library file as New, Identical or Overwrite.
 */
namespace BraleRa.Wpf.Enums
{
    public enum SizLibraryFilesStatus
    {
        New,
        Identical,
        Overwrite
    }
}
