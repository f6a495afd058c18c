/*
 * Supplies a credential as a single string.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IResourceProvider
    {
        string GetCredential();
    }
}
