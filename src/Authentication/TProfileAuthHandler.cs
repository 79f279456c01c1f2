using System.Net;
using System.Net.Http.Headers;

namespace Torvovex.SharedKernel.TProfile.Client.Authentication;

/// <summary>
/// Attaches a bearer token obtained from <see cref="ITProfileTokenProvider"/> to every outgoing request.
/// When the API answers with an authorisation rejection, a single retry is made with a freshly
/// authenticated token, as a token may lapse or be revoked on the API.
///
/// <para>
/// The TProfile API signals a bad or expired token with HTTP 401 (Unauthorized) as well as
/// HTTP 403 (Forbidden), so both are treated as a re-authentication trigger.
/// </para>
/// </summary>
public sealed class TProfileAuthHandler : DelegatingHandler
{
    private readonly ITProfileTokenProvider _tokenProvider;

    /// <summary>
    /// Initialises a new instance of the handler.
    /// </summary>
    /// <param name="tokenProvider">Source of the bearer token.</param>
    public TProfileAuthHandler(ITProfileTokenProvider tokenProvider)
    {
        _tokenProvider = tokenProvider;
    }

    /// <inheritdoc />
    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // The body is buffered before the first send, because sending can consume a streamed body
        // and the retry below has to resend the same bytes.
        var originalContent = request.Content is null
            ? null
            : await request.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);

        var token = await _tokenProvider.GetTokenAsync(false, cancellationToken).ConfigureAwait(false);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

        // Both 401 and 403 trigger re-authentication. Any other status, including other failures,
        // is passed back untouched.
        if (response.StatusCode is not (HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden))
        {
            return response;
        }

        // Only one retry is made. If the retry is also rejected, that response goes to the caller
        // as it is.
        response.Dispose();

        // forceRefresh skips the cached token, which the API has just rejected.
        token = await _tokenProvider.GetTokenAsync(true, cancellationToken).ConfigureAwait(false);

        // A request message cannot be sent twice, so the retry goes out on a copy.
        using var retry = CloneRequest(request, originalContent);
        retry.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        return await base.SendAsync(retry, cancellationToken).ConfigureAwait(false);
    }

    private static HttpRequestMessage CloneRequest(HttpRequestMessage request, byte[]? bytes)
    {
        var clone = new HttpRequestMessage(request.Method, request.RequestUri) { Version = request.Version };

        // The copy also picks up the rejected Authorization header, which is overwritten before
        // the retry is sent.
        foreach (var header in request.Headers)
        {
            clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }

        if (bytes is null)
        {
            return clone;
        }

        clone.Content = new ByteArrayContent(bytes);

        // Content headers such as Content-Type are copied so that the resent body is described the
        // same way.
        if (request.Content is not null)
        {
            foreach (var header in request.Content.Headers)
            {
                clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        return clone;
    }
}
