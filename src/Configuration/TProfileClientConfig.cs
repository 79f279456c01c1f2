using Torvovex.SharedKernel.TProfile.Client.Exceptions;

namespace Torvovex.SharedKernel.TProfile.Client.Configuration;

/// <summary>
/// Configuration for the TProfile CRM API clients.
///
/// <para>
/// Every request must name the brand whose database it targets. Each brand runs against its
/// own database and its own URL with its own username and password, so the endpoint and
/// credentials held under each brand are entirely independent of one another.
/// </para>
///
/// <para>
/// The section bound to this class carries both the shared tuning knobs and a per brand
/// roster:
/// <code>
/// "TProfile": {
///   "TimeoutSeconds": 100,
///   "RetryCount": 2,
///   "TokenExpirySkewSeconds": 60,
///   "Brands": {
///     "BrandA": { "Base": "https://brand-a.example/", "Email": "api@....", "Password": "..." },
///     "BrandB": { "Base": "https://brand-b.example/", "Email": "api@....", "Password": "..." },
///     "BrandC": { "Base": "https://brand-c.example/", "Email": "api@....", "Password": "..." }
///   }
/// }
/// </code>
/// </para>
/// </summary>
public sealed class TProfileClientConfig
{
    /// <summary>
    /// All configured brands, keyed by brand name. Brand names are matched case insensitively.
    /// </summary>
    public IDictionary<string, TProfileBrandConfig> Brands { get; set; } =
        new Dictionary<string, TProfileBrandConfig>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Per-request timeout, in seconds, applied to every brand's <see cref="HttpClient"/>.
    /// </summary>
    public int TimeoutSeconds { get; set; } = 100;

    /// <summary>
    /// Number of retries for a request that fails to reach the API. A POST is not resent after a failed send or a
    /// server error, since the API may already have carried it out.
    /// </summary>
    public int RetryCount { get; set; } = 2;

    /// <summary>
    /// Number of retries for a request that the API rejects as unauthorised (HTTP 401 Unauthorized or
    /// HTTP 403 Forbidden).
    /// </summary>
    public int UnauthorizedRetryCount { get; set; } = 3;

    /// <summary>
    /// Seconds before reported token expiry at which the cached token is treated as expired
    /// and refreshed, so a token is never reused once it is about to lapse mid-request.
    /// </summary>
    public int TokenExpirySkewSeconds { get; set; } = 60;

    /// <summary>
    /// Headers applied to every brand's <see cref="HttpClient"/> by default.
    /// </summary>
    public IDictionary<string, string> DefaultHeaders { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Resolves the endpoint and credentials for the supplied brand.
    ///
    /// <para>Brand names are matched case insensitively. A clear exception is thrown when
    /// the brand, or its base URL, has not been configured.</para>
    /// </summary>
    public TProfileBrandConfig ResolveBrand(string? brand)
    {
        // Null, empty and whitespace brand names are rejected here, before any lookup.
        if (string.IsNullOrWhiteSpace(brand))
        {
            throw new TProfileConfigurationException(
                "A brand must be supplied for every TProfile request.");
        }

        // The default dictionary ignores case, but binding or a caller may replace Brands with a
        // case-sensitive one. In that case a linear case-insensitive scan is used instead. If keys
        // differ only in case, the first one enumerated wins.
        if (!Brands.TryGetValue(brand!, out var resolved))
        {
            resolved = Brands.FirstOrDefault(kvp =>
                    string.Equals(kvp.Key, brand, StringComparison.OrdinalIgnoreCase)).Value;
        }

        // This also catches a brand key that is present but mapped to a null entry.
        if (resolved is null)
        {
            // The configured brand names are listed so a mistyped brand can be spotted from the
            // message alone.
            var configured = Brands.Keys.Count == 0 ? "(none configured)" : string.Join(", ", Brands.Keys);
            throw new TProfileConfigurationException(
                $"No TProfile configuration found for brand '{brand}'. Configured brands: {configured}.");
        }

        // Only Base is required. A brand without credentials still resolves, and its requests go
        // out without a bearer token.
        if (string.IsNullOrWhiteSpace(resolved.Base))
        {
            throw new TProfileConfigurationException($"TProfile brand '{brand}' has no Base URL configured.");
        }

        return resolved;
    }
}
