namespace BraleRa.Wpf.Services.FileParser
{
    /// <summary>
    /// Interface for managing file change parsing service lifecycle
    /// </summary>
    public interface IFileChangeParsingManager : IDisposable
    {
        /// <summary>
        /// Gets whether the parsing service is currently active
        /// </summary>
        bool IsActive { get; }
    }
}
