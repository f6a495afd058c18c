/*
 * Wraps the outcome of a service call in one immutable shape. On success it carries the data; on
 * failure it carries an error message and an optional exception. Both also carry status code,
 * request address, duration and headers. Callers can build it only through the Success and Failure
 * factories, because the constructor is private. The metadata dictionary is the only part that can
 * change after creation, through AddMetadata.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace BraleRa.Wpf.Model.API
{
    public class ApiResponse<T> : IResponse<T>
    {
        /// <summary>
        /// Created empty for each instance and exposed read-only through Metadata.
        /// </summary>
        private readonly Dictionary<string, object> _metadata;
        private readonly Dictionary<string, IEnumerable<string>>? _headers;

        private ApiResponse(
            T? data,
            bool isSuccess,
            HttpStatusCode statusCode,
            string? errorMessage = null,
            Exception? exception = null,
            string? requestUri = null,
            TimeSpan? duration = null,
            Dictionary<string, IEnumerable<string>>? headers = null)
        {
            Data = data;
            IsSuccess = isSuccess;
            StatusCode = statusCode;
            ErrorMessage = errorMessage;
            Exception = exception;
            RequestUri = requestUri;
            Duration = duration;
            _headers = headers;
            _metadata = new Dictionary<string, object>();
        }

        public T? Data { get; }
        public bool IsSuccess { get; }
        public HttpStatusCode StatusCode { get; }
        public string? ErrorMessage { get; }
        public Exception? Exception { get; }
        public IReadOnlyDictionary<string, object> Metadata => _metadata;
        public string? RequestUri { get; }
        public IReadOnlyDictionary<string, IEnumerable<string>>? Headers => _headers;
        public TimeSpan? Duration { get; }

        /// <summary>
        /// Creates a successful response.
        /// </summary>
        public static ApiResponse<T> Success(
            T data,
            HttpStatusCode statusCode = HttpStatusCode.OK,
            string? requestUri = null,
            TimeSpan? duration = null,
            Dictionary<string, IEnumerable<string>>? headers = null)
        {
            // Success leaves ErrorMessage and Exception null; the status defaults to 200, but any
            // code can be passed.
            return new ApiResponse<T>(data, true, statusCode, requestUri: requestUri, duration: duration, headers: headers);
        }

        /// <summary>
        /// Creates a failed response with an error message.
        /// </summary>
        public static ApiResponse<T> Failure(
            string errorMessage,
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError,
            string? requestUri = null,
            TimeSpan? duration = null,
            Dictionary<string, IEnumerable<string>>? headers = null)
        {
            // Data is default(T), so a reference type yields null and an int yields 0.
            return new ApiResponse<T>(default, false, statusCode, errorMessage, requestUri: requestUri, duration: duration, headers: headers);
        }

        /// <summary>
        /// Creates a failed response with an exception.
        /// </summary>
        public static ApiResponse<T> Failure(
            Exception exception,
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError,
            string? requestUri = null,
            TimeSpan? duration = null)
        {
            // Copies the exception's Message into ErrorMessage and keeps the exception itself.
            // This overload takes no headers, so Headers is always null.
            return new ApiResponse<T>(default, false, statusCode, exception.Message, exception, requestUri, duration);
        }

        /// <summary>
        /// Adds metadata to the response (e.g., pagination info, rate limits).
        /// </summary>
        public void AddMetadata(string key, object value)
        {
            // Overwrites any earlier value stored under the same key instead of throwing.
            _metadata[key] = value;
        }

        /// <summary>
        /// Gets metadata value if it exists.
        /// </summary>
        public TMetadata? GetMetadata<TMetadata>(string key)
        {
            // Needs both the key and an exact type match. A boxed int 5 requested as long returns
            // default, 0, just as a missing key does, so a result of 0 cannot tell an absent key
            // from a stored zero.
            if (_metadata.TryGetValue(key, out var value) && value is TMetadata metadata)
                return metadata;
            return default;
        }
    }
}
