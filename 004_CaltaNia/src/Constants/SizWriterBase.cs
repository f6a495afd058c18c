namespace CaltaNia.Constants;

/// <summary>
/// Base class for all SIZ file writers, following the correct architecture pattern
/// </summary>
public abstract class SizWriterBase<T>
{
    /// <summary>
    /// File name of the SIZ file that this writer produces.
    /// </summary>
    public abstract string SizName { get; }
    
    /// <summary>
    /// Write SIZ file from settings object - base implementation
    /// </summary>
    public abstract void Write(string filePath, T settings);
}
