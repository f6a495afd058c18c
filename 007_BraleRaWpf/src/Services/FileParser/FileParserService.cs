/*
 * Parses one job file in three steps. It asks the resolver for a parser that matches the file's
 * name, runs the matching CaltaNia reader on a thread-pool thread, and checks the output against
 * the requested type. Every outcome of ParseFileAsync, exceptions included, comes back as a
 * FileParseResult rather than a throw. InvokeParser dispatches on the parser type's simple name.
 * Some readers get the file path, some only the job directory, and any reader whose name starts
 * with Ds and ends with Reader is called through reflection.
 */
using System.Reflection;
using BraleRa.Wpf.Model.FileParser;
using CaltaNia.Models;
using CaltaNia.Models.Bom;
using CaltaNia.Resolver;
using CaltaNia.Services;
using CaltaNia.Services.Bom;
using CaltaNia.Services.Ship;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services.FileParser
{
    /// <summary>
    /// Service for parsing files using the CaltaNia library with automatic parser resolution
    /// </summary>
    public class FileParserService : IFileParserService
    {
        /// <summary>
        /// Parsers are resolved by file name only, and the directory part of a path is never passed
        /// to the resolver.
        /// </summary>
        private readonly IFileParserResolver _parserResolver;
        private readonly ILogger<FileParserService> _logger;

        public FileParserService(
            IFileParserResolver parserResolver,
            ILogger<FileParserService> logger)
        {
            _parserResolver = parserResolver ?? throw new ArgumentNullException(nameof(parserResolver));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <inheritdoc />
        public async Task<FileParseResult<T>> ParseFileAsync<T>(string filePath) where T : class
        {
            try
            {
                // A blank path fails before any file access, and a null path is recorded in the
                // result as an empty string.
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    return FileParseResult<T>.CreateFailure("File path cannot be null or empty", filePath ?? string.Empty);
                }

                if (!File.Exists(filePath))
                {
                    return FileParseResult<T>.CreateFailure($"File not found: {filePath}", filePath);
                }

                // Get the file name for parser resolution
                var fileName = Path.GetFileName(filePath);
                
                // Find the appropriate parser
                var parser = _parserResolver.FindParserForFile(fileName);
                if (parser == null)
                {
                    return FileParseResult<T>.CreateFailure(
                        $"No parser found for file: {fileName}", 
                        filePath);
                }

                // The reader runs through Task.Run so file reading does not block the caller's
                // thread. Whatever the reader throws is caught below and becomes a failure result.
                _logger.LogInformation("Parsing file {FileName} using {ParserType}", fileName, parser.ParserType.Name);

                // Execute the parsing on a background thread
                var result = await Task.Run(() => InvokeParser(parser, filePath));

                // Cast the result to the expected type
                if (result is T typedResult)
                {
                    // This is reached when the output is a T. With T as object, any non-null
                    // output passes, while a null output fails with a message naming type null and
                    // expected type Object.
                    _logger.LogInformation("Successfully parsed file {FileName}", fileName);
                    return FileParseResult<T>.CreateSuccess(typedResult, parser, filePath);
                }
                else
                {
                    return FileParseResult<T>.CreateFailure(
                        $"Parser returned data of type {result?.GetType().Name ?? "null"}, expected {typeof(T).Name}",
                        filePath);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the Task.Run work arrive here directly. The result keeps both
                // ex.Message and the exception itself.
                _logger.LogError(ex, "Error parsing file {FilePath}", filePath);
                return FileParseResult<T>.CreateFailure(
                    ex.Message, 
                    filePath, 
                    ex);
            }
        }

        /// <inheritdoc />
        public bool CanParseFile(string filePath)
        {
            // Unlike ParseFileAsync, this does not check that the file exists. It answers from the
            // name alone.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return false;
            }

            var fileName = Path.GetFileName(filePath);
            return _parserResolver.CanParseFile(fileName);
        }

        /// <summary>
        /// Invokes the appropriate parser based on the parser information
        /// </summary>
        /// <param name="parser">The parser information</param>
        /// <param name="filePath">Path to the file to parse</param>
        /// <returns>The parsed data object</returns>
        private object InvokeParser(ParserInfo parser, string filePath)
        {
            // GetDirectoryName returns null for a root path, which becomes an empty directory
            // here. For example, for jobs/A/x the job directory is jobs/A, and the ship and Ds
            // readers read from there whichever file triggered them. Matching uses Type.Name only,
            // so the namespace is ignored. The named cases are tested before the Ds/Reader
            // pattern, and any other name throws NotSupportedException, which ParseFileAsync turns
            // into a failure result.
            var jobDirectory = Path.GetDirectoryName(filePath) ?? string.Empty;

            // Use switch expression to handle different parser types
            return parser.ParserType.Name switch
            {
                "DesCtrlReader" => ParseDesCtrlFile(filePath, jobDirectory),
                "ShipIniReader" => ParseShipIniFile(jobDirectory),
                "BomReader" => ParseBomFile(filePath, jobDirectory),
                "SnowReader" => ParseSnowFile(filePath),
                "SeismicReader" => ParseSeismicFile(filePath),
                "WindReader" => ParseWindFile(filePath),
                "DesLoadReader" => ParseDesLoadFile(filePath),
                _ when parser.ParserType.Name.StartsWith("Ds") && parser.ParserType.Name.EndsWith("Reader") => ParseSizFile(parser.ParserType, jobDirectory),
                _ => throw new NotSupportedException($"Parser type {parser.ParserType.Name} is not supported")
            };
        }

        /// <summary>
        /// Parses a design control file using DesCtrlReader
        /// </summary>
        private object ParseDesCtrlFile(string filePath, string jobDirectory)
        {
            // The summary is built with the job directory and filled in place by
            // DesCtrlReader.Read. The summary object itself is what gets returned.
            var summary = new DesCtrlSummary(jobDirectory);
            DesCtrlReader.Read(filePath, summary);
            return summary;
        }

        /// <summary>
        /// Parses a SHIP.ini file using ShipIniReader
        /// </summary>
        private object ParseShipIniFile(string jobDirectory)
        {
            // Only the directory is passed, so the changed file's own path plays no part.
            return ShipIniReader.Read(jobDirectory);
        }

        /// <summary>
        /// Parses a BOM file using the universal BOM reader
        /// </summary>
        private object ParseBomFile(string filePath, string jobDirectory)
        {
            // The summary is filled in place, the same way as the design control summary.
            var summary = new BomSummary(jobDirectory);
            BomReader.Read(filePath, summary);
            return summary;
        }

        /// <summary>
        /// Parses a snow file using SnowReader
        /// </summary>
        private object ParseSnowFile(string filePath)
        {
            return CaltaNia.Services.SnowReader.Read(filePath);
        }

        /// <summary>
        /// Parses a seismic file using SeismicReader
        /// </summary>
        private object ParseSeismicFile(string filePath)
        {
            return CaltaNia.Services.SeismicReader.Read(filePath);
        }

        /// <summary>
        /// Parses a wind file using WindReader
        /// </summary>
        private object ParseWindFile(string filePath)
        {
            return CaltaNia.Services.WindReader.Read(filePath);
        }

        /// <summary>
        /// Parses a design load file using DesLoadReader
        /// </summary>
        private object ParseDesLoadFile(string filePath)
        {
            return CaltaNia.Services.DesLoadReader.Read(filePath);
        }

        /// <summary>
        /// Parses a SIZ file using the appropriate siz reader
        /// </summary>
        private object ParseSizFile(Type parserType, string jobDirectory)
        {
            // This requires a public static Read that takes exactly one string, and it receives
            // the job directory, not the file path. Invoke wraps any exception thrown by Read in
            // TargetInvocationException. ParseFileAsync therefore reports the wrapper's message,
            // with the reader's error as the inner exception.
            var method = parserType.GetMethod("Read", BindingFlags.Static | BindingFlags.Public, [typeof(string)]) ?? throw new InvalidOperationException($"Read method not found on parser type {parserType.Name}");
            // A null return throws here rather than reaching the type check in ParseFileAsync.
            return method.Invoke(null, [jobDirectory]) ?? throw new InvalidOperationException($"Parser {parserType.Name} returned null");
        }
    }
}
