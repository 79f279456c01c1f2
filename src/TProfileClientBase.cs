/*
 * Provides the send, retry and response-reading steps shared by the TProfile clients. A client
 * passes SendAsync a factory that builds the request, then hands the returned response to
 * ReadJsonAsync or ReadIdAsync. Both readers start with EnsureSuccessAsync, so a non-success
 * status becomes a TProfileApiException before any parsing. The HttpClient, logger and retry count
 * are set at construction and shared by all calls on an instance.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client;

public abstract class TProfileClientBase
{
    private readonly HttpClient _httpClient;
    private readonly ILogger _logger;
    private readonly int _retryCount;

    protected TProfileClientBase(HttpClient httpClient, ILogger logger, int retryCount = 2)
    {
        _httpClient = httpClient;
        _logger = logger;
        // A negative count is clamped to zero, meaning one attempt and no retries.
        _retryCount = Math.Max(0, retryCount);
    }

    /// <summary>
    /// Makes at most retryCount + 1 attempts. With the default of 2 that is three attempts, waiting
    /// 200 ms after the first and 400 ms after the second.
    /// </summary>
    protected async Task<HttpResponseMessage> SendAsync(Func<HttpRequestMessage> requestFactory, CancellationToken cancellationToken)
    {
        var attempt = 0;
        while (true)
        {
            attempt++;
            // HttpClient cannot send the same message twice, so each attempt gets a new one from
            // the factory, which is disposed at the end of the iteration.
            using var request = requestFactory();
            try
            {
                // ResponseContentRead buffers the whole body before returning, so the readers can
                // read it as text afterwards.
                var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken).ConfigureAwait(false);
                // A POST that met a server error may already have been carried out, so it is not resent.
                if (!IsTransientStatus(response.StatusCode) || attempt > _retryCount || (request.Method == HttpMethod.Post && (int)response.StatusCode >= 500))
                {
                    // Failure statuses are returned too. A POST is still retried on 408 or 429,
                    // and once attempts run out the last error response goes back for
                    // EnsureSuccessAsync to raise.
                    return response;
                }

                // The discarded response is disposed before waiting so that its resources are
                // released.
                response.Dispose();
                await Task.Delay(Backoff(attempt), cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex) when (attempt <= _retryCount && request.Method != HttpMethod.Post && ex is HttpRequestException or TaskCanceledException)
            {
                // Only transport errors and timeouts on non-POST requests reach this point while
                // attempts remain. Any other exception, any POST and the final attempt let the
                // exception propagate.
                if (ex is TaskCanceledException)
                {
                    _logger.LogWarning(ex, "TProfile request {Method} {Uri} was cancelled or timed out on attempt {Attempt}.", request.Method, request.RequestUri, attempt);
                }
                else
                {
                    _logger.LogWarning(ex, "TProfile request {Method} {Uri} failed on attempt {Attempt}.", request.Method, request.RequestUri, attempt);
                }
                // If the caller's token is already cancelled, this delay throws at once, so
                // cancellation ends the loop instead of being retried.
                await Task.Delay(Backoff(attempt), cancellationToken).ConfigureAwait(false);
            }
        }
    }

    /// <summary>
    /// The body is read as text first so it can be logged and quoted on failure. An empty or
    /// whitespace body, or the JSON literal null, raises TProfileSerializationException.
    /// </summary>
    protected async Task<T> ReadJsonAsync<T>(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        await EnsureSuccessAsync(response, cancellationToken).ConfigureAwait(false);
        var body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        // Method and URI come from the response's request and are used only for logging, so they
        // may be null.
        var method = response.RequestMessage?.Method.Method;
        var uri = response.RequestMessage?.RequestUri?.ToString();

        if (_logger.IsEnabled(LogLevel.Debug))
        {
            _logger.LogDebug(
                "TProfile response {Method} {Uri} -> {Type}: {Body}",
                method,
                uri,
                typeof(T).Name,
                body);
        }

        if (string.IsNullOrWhiteSpace(body))
        {
            throw new TProfileSerializationException("TProfile returned an empty response body.");
        }

        try
        {
            var result = System.Text.Json.JsonSerializer.Deserialize<T>(body, TProfileJson.Options);
            return result ?? throw new TProfileSerializationException("TProfile response deserialized to null.");
        }
        catch (System.Text.Json.JsonException ex)
        {
            _logger.LogError(ex,
                "Failed to deserialize TProfile response {Method} {Uri} into {Type} (path: {Path}). Raw body: {Body}",
                method,
                uri,
                typeof(T).Name,
                ex.Path,
                body);
            // The original JsonException, with its path, is kept as the inner exception.
            throw new TProfileSerializationException($"Failed to deserialize the TProfile response into {typeof(T).Name}.", ex);
        }
    }

    protected async Task<Guid> ReadIdAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        await EnsureSuccessAsync(response, cancellationToken).ConfigureAwait(false);
        // Whitespace is trimmed first and then surrounding quotes, so both a bare Guid and the
        // same Guid as a quoted JSON string parse.
        var body = (await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false))?.Trim() ?? string.Empty;

        // The endpoint returns the bare identifier, optionally quoted.
        var value = body.Trim('"');
        if (Guid.TryParse(value, out var id))
        {
            return id;
        }

        // The message quotes the trimmed body so that the unexpected value is visible.
        throw new TProfileSerializationException($"Expected an identifier in the TProfile response but got '{body}'.");
    }

    protected static async Task EnsureSuccessAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        if (response.IsSuccessStatusCode)
        {
            return;
        }

        // The error body is captured on the exception together with the status, method and URI.
        var body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        throw new TProfileApiException(
            $"TProfile request failed with status {(int)response.StatusCode} ({response.ReasonPhrase}).",
            response.StatusCode,
            body,
            response.RequestMessage?.Method.Method,
            response.RequestMessage?.RequestUri?.ToString());
    }

    /// <summary>
    /// 5xx, 408 and 429 count as transient; any other status is returned at once.
    /// </summary>
    private static bool IsTransientStatus(HttpStatusCode status) =>
        (int)status >= 500 || status == HttpStatusCode.RequestTimeout || status == HttpStatusCode.TooManyRequests;

    /// <summary>
    /// Doubles from 200 ms: attempt 1 waits 200 ms, attempt 2 waits 400 ms and attempt 3 waits 800
    /// ms.
    /// </summary>
    private static TimeSpan Backoff(int attempt) => TimeSpan.FromMilliseconds(200 * Math.Pow(2, attempt - 1));
}
