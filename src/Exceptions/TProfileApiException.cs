/*
 * Carries the HTTP status code and raw response body of a failed TProfile API reply, plus the
 * request method and URI when the thrower supplies them, on top of the base exception's message
 * and inner exception.
 */
using System.Net;

namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Raised when the TProfile API returns a non-success HTTP status code.
/// </summary>
public sealed class TProfileApiException : TProfileException
{
    /// <summary>
    /// Method, URI and inner exception are optional and stay null when omitted, so handlers must
    /// not assume they are present.
    /// </summary>
    public TProfileApiException(
        string message,
        HttpStatusCode statusCode,
        string? responseBody,
        string? requestMethod = null,
        string? requestUri = null,
        Exception? innerException = null)
        : base(message, innerException)
    {
        StatusCode = statusCode;
        ResponseBody = responseBody;
        RequestMethod = requestMethod;
        RequestUri = requestUri;
    }

    public HttpStatusCode StatusCode { get; }

    public string? ResponseBody { get; }

    public string? RequestMethod { get; }

    public string? RequestUri { get; }
}
