namespace BraleRa.Wpf.Model.API
{
    /// <summary>
    /// Represents a standardized response from an HTTP operation
    /// </summary>
    /// <typeparam name="T">The type of data returned from the response</typeparam>
    public interface IResponse<T>
    {
        /// <summary>
        /// The data returned from the response. Null if <see cref="IsSuccess"/> is <see langword="false"/>
        /// </summary>
        T? Data { get; }

        /// <summary>
        /// Whether the http call was a success or not
        /// </summary>
        bool IsSuccess { get; }

        /// <summary>
        /// The http status cod returned
        /// </summary>
        System.Net.HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Any error message. No error message if <see cref="IsSuccess"/> is <see langword="true"/>
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Any runtime exeption that occured during the http call. No exception if <see cref="IsSuccess"/> is <see langword="true"/>
        /// </summary>
        Exception? Exception { get; }

        /// <summary>
        /// Any meta-data returned from the server.
        /// </summary>
        IReadOnlyDictionary<string, object?>? Metadata { get; }

        /// <summary>
        /// The request Uri
        /// </summary>
        string RequestUri { get; }

        /// <summary>
        /// Headers returned from the server
        /// </summary>
        IReadOnlyDictionary<string, IEnumerable<string>>? Headers { get; }

        /// <summary>
        /// The time it took for the http call to complete
        /// </summary>
        TimeSpan? Duration { get; }
    }
}
