using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Models.Authentication;
using Torvovex.SharedKernel.TProfile.Client.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Authentication;

/// <summary>
/// Obtains and caches a bearer token from the TProfile API. Each brand has its own instance,
/// so a token issued for one brand is never reused against another.
/// </summary>
public sealed class TProfileTokenProvider : ITProfileTokenProvider
{
    private const string AuthenticatePath = "api/users/authenticate";

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly string _authHttpClientName;
    private readonly string _email;
    private readonly string _password;
    private readonly int _expirySkewSeconds;

    /// <summary>
    /// Allows only one sign-in at a time for this brand, so concurrent callers do not each post
    /// credentials.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    private string? _token;
    private DateTimeOffset _expiresAt = DateTimeOffset.MinValue;

    /// <summary>
    /// Initialises a new instance of the token provider for a single brand's credentials.
    /// </summary>
    /// <param name="httpClientFactory">Accessor for the unauthenticated brand token client.</param>
    /// <param name="authHttpClientName">Name of the unauthenticated brand <see cref="HttpClient"/> used to post credentials.</param>
    /// <param name="email">Brand login username.</param>
    /// <param name="password">Brand login password.</param>
    /// <param name="expirySkewSeconds">Seconds before reported expiry at which a cached token is refreshed.</param>
    public TProfileTokenProvider(
        IHttpClientFactory httpClientFactory,
        string authHttpClientName,
        string email,
        string password,
        int expirySkewSeconds = 60)
    {
        _httpClientFactory = httpClientFactory;
        _authHttpClientName = authHttpClientName;
        _email = email;
        _password = password;
        _expirySkewSeconds = expirySkewSeconds;
    }

    /// <inheritdoc />
    public async Task<string> GetTokenAsync(bool forceRefresh = false, CancellationToken cancellationToken = default)
    {
        // This fast path takes no lock. The check is repeated inside the gate because another
        // caller may have refreshed the token while this one waited.
        if (!forceRefresh && IsValid)
        {
            return _token!;
        }

        await _gate.WaitAsync(cancellationToken).ConfigureAwait(false);

        try
        {
            // A forced refresh always signs in again, even if another caller has only just done
            // so.
            if (!forceRefresh && IsValid)
            {
                return _token!;
            }

            // Credentials are checked on use rather than at construction, so a brand with missing
            // credentials fails on its first request.
            if (string.IsNullOrWhiteSpace(_email) || string.IsNullOrWhiteSpace(_password))
            {
                throw new TProfileAuthenticationException(
                    "TProfile credentials are not configured for this brand. Set Email and Password for the brand.");
            }

            var response = await AuthenticateAsync(
                new LoginRequest(_email, _password),
                cancellationToken).ConfigureAwait(false);

            // This is checked before the token, since a response that asks for 2FA may carry no
            // usable token.
            if (response.RequiresTwoFactorAuthentication)
            {
                throw new TProfileAuthenticationException(
                    "TProfile authentication requires two-factor authentication, which is not supported by "
                    + "this client. Use an API account with 2FA disabled.");
            }

            if (string.IsNullOrWhiteSpace(response.Token))
            {
                throw new TProfileAuthenticationException(
                    "TProfile authentication succeeded but returned no token.");
            }

            _token = response.Token;
            _expiresAt = ResolveExpiry(response.Token!);

            return _token;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// _expiresAt starts at MinValue, so the first call always signs in.
    /// </summary>
    private bool IsValid => !string.IsNullOrWhiteSpace(_token) && DateTimeOffset.UtcNow < _expiresAt;

    private async Task<LoginResponse> AuthenticateAsync(LoginRequest request, CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient(_authHttpClientName);

        HttpResponseMessage response;
        try
        {
            response = await client.PostAsJsonAsync(
                    AuthenticatePath,
                    request,
                    TProfileJson.Options,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        catch (TProfileException)
        {
            // Exceptions that are already TProfile exceptions pass through unwrapped. Any other
            // failure to send becomes an authentication exception.
            throw;
        }
        catch (Exception ex)
        {
            throw new TProfileAuthenticationException(
                "Failed to reach the TProfile authentication endpoint.",
                ex);
        }

        // The body is read before the status check so that a failure message can include what the
        // API returned.
        var body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);

        if (!response.IsSuccessStatusCode)
        {
            throw new TProfileAuthenticationException(
                $"TProfile authentication failed with status {(int)response.StatusCode} ({response.ReasonPhrase}). {body}");
        }

        try
        {
            // A JSON literal null deserializes to null and is reported as an authentication
            // failure, not a serialization failure.
            return JsonSerializer.Deserialize<LoginResponse>(body, TProfileJson.Options)
                   ?? throw new TProfileAuthenticationException(
                       "TProfile returned an empty authentication response.");
        }
        catch (JsonException ex)
        {
            throw new TProfileSerializationException(
                "Failed to deserialize the TProfile authentication response.",
                ex);
        }
    }

    private DateTimeOffset ResolveExpiry(string token)
    {
        // A negative skew is clamped to zero.
        var skew = TimeSpan.FromSeconds(Math.Max(0, _expirySkewSeconds));

        // Prefer the expiry embedded in the JWT itself and "refresh early" by the configured skew, so a
        // token is never reused while it is about to lapse mid-request (which would surface as a 401).
        // Falling back to a conservative 30 minute timer only when the token has no readable expiry.
        var tokenExpiry = TryReadJwtExpiry(token);
        var expiry = tokenExpiry ?? DateTimeOffset.UtcNow.AddMinutes(30);

        // For example, a token with exp at 12:00:00 and a 60 second skew is reused only until
        // 11:59:00. With no exp it is kept for 29 minutes.
        return expiry - skew;
    }

    private static DateTimeOffset? TryReadJwtExpiry(string token)
    {
        try
        {
            var parts = token.Split('.');

            // A token needs at least a header segment and a payload segment.
            if (parts.Length < 2)
            {
                return null;
            }

            var payloadJson = Encoding.UTF8.GetString(Base64UrlDecode(parts[1]));

            using var document = JsonDocument.Parse(payloadJson);

            // exp must be a whole number of seconds. A string or fractional value leaves the
            // expiry unread.
            if (document.RootElement.TryGetProperty("exp", out var exp) && exp.TryGetInt64(out var seconds))
            {
                return DateTimeOffset.FromUnixTimeSeconds(seconds);
            }
        }
        catch
        {
            // Token has no readable JWT expiry; the caller falls back to its own cache timer.
        }

        return null;
    }

    private static byte[] Base64UrlDecode(string value)
    {
        var padded = value.Replace('-', '+').Replace('_', '/');

        // Base64Url drops padding, so it is restored here: a 22-character segment gets "==". A
        // length that leaves remainder 1 is not valid and throws, which the caller catches.
        switch (padded.Length % 4)
        {
            case 2:
                padded += "==";
                break;
            case 3:
                padded += "=";
                break;
        }

        return Convert.FromBase64String(padded);
    }
}
