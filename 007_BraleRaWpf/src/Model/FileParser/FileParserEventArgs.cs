/*
 * Reports the outcome of parsing a file, either as event arguments or as a returned result.
 * FileParseCompletedEventArgs carries the typed data, the ParserInfo used and the path.
 * FileParseFailedEventArgs carries the exception, the path and a readable message. FileParseResult
 * holds either outcome behind a Success flag, and CreateSuccess and CreateFailure fill a
 * consistent set of fields for each case. ParsedAt and FailedAt default to the UTC time the object
 * was built, so unless a caller sets them they mark construction, not the end of parsing.
 */
using System;

using CaltaNia.Resolver;

namespace BraleRa.Wpf.Model.FileParser
{
    /// <summary>
    /// Event arguments for when file parsing completes successfully.
    /// </summary>
    public class FileParseCompletedEventArgs<T> : EventArgs where T : class
    {
        /// <summary>
        /// The parsed data object.
        /// </summary>
        public T ParsedData { get; set; }

        /// <summary>
        /// Information about the parser that was used.
        /// </summary>
        public ParserInfo Parser { get; set; }

        /// <summary>
        /// The file path that was parsed.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        /// <summary>
        /// Timestamp when parsing completed.
        /// </summary>
        public DateTime ParsedAt { get; set; } = DateTime.UtcNow;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileParseCompletedEventArgs()
        {
        }
    }

    /// <summary>
    /// Event arguments for when file parsing fails.
    /// </summary>
    public class FileParseFailedEventArgs : EventArgs
    {
        /// <summary>
        /// The exception that occurred during parsing.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// The file path that failed to parse.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        /// <summary>
        /// User-friendly error message.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Timestamp when failure occurred.
        /// </summary>
        public DateTime FailedAt { get; set; } = DateTime.UtcNow;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileParseFailedEventArgs()
        {
        }
    }

    /// <summary>
    /// Represents the result of a file parsing operation.
    /// </summary>
    public class FileParseResult<T> where T : class
    {
        /// <summary>
        /// Indicates whether parsing was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// The parsed data (null if parsing failed).
        /// </summary>
        public T? Data { get; set; }

        /// <summary>
        /// Error message if parsing failed.
        /// </summary>
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// Exception that caused the failure (if any).
        /// </summary>
        public Exception? Exception { get; set; }

        /// <summary>
        /// Information about the parser that was used.
        /// </summary>
        public ParserInfo? UsedParser { get; set; }

        /// <summary>
        /// The file path that was parsed.
        /// </summary>
        public string? FilePath { get; set; }

        /// <summary>
        /// Creates a successful result.
        /// </summary>
        public static FileParseResult<T> CreateSuccess(T data, ParserInfo parser, string filePath)
        {
            // Fills Data, UsedParser and FilePath and leaves ErrorMessage and Exception null, so
            // callers read Data only after checking Success.
            return new FileParseResult<T>
            {
                Success = true,
                Data = data,
                UsedParser = parser,
                FilePath = filePath
            };
        }

        /// <summary>
        /// Creates a failed result.
        /// </summary>
        public static FileParseResult<T> CreateFailure(string errorMessage, string filePath, Exception? exception = null)
        {
            // Leaves Data and UsedParser null. The exception is optional, so a failure without a
            // thrown exception still carries a message and the path.
            return new FileParseResult<T>
            {
                Success = false,
                ErrorMessage = errorMessage,
                FilePath = filePath,
                Exception = exception
            };
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileParseResult()
        {
        }
    }
}
