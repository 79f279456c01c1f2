using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Torvovex.SharedKernel.TProfile.Client.Authentication;
using Torvovex.SharedKernel.TProfile.Client.Configuration;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;

namespace Torvovex.SharedKernel.TProfile.Client.DependencyInjection;

/// <summary>
/// Registers one authenticated API client and one plain sign-in client per configured brand.
/// </summary>
public static class ServiceCollectionExtensions
{
    private const string DefaultConfigurationSection = "APIURLs:TProfile";

    /// <summary>
    /// Registers the TProfile clients against configuration, creating one named <see cref="System.Net.Http.HttpClient"/> per
    /// brand listed under <c>{sectionName}:Brands</c>. Shared tuning comes from the remaining keys of the section, and each
    /// brand supplies its own URL and credentials:
    /// <code>
    /// "APIURLs": {
    ///   "TProfile": {
    ///     "TimeoutSeconds": 100,
    ///     "RetryCount": 2,
    ///     "TokenExpirySkewSeconds": 60,
    ///     "Brands": {
    ///       "BrandA":  { "Base": "https://brand-a.example/",  "Email": "api@....", "Password": "..." },
    ///       "BrandB":  { "Base": "https://brand-b.example/",  "Email": "api@....", "Password": "..." }
    ///     }
    ///   }
    /// }
    /// </code>
    /// Inject <see cref="Torvovex.SharedKernel.TProfile.Client.ITProfileHttpClientProvider"/> and ask it for the
    /// brand you need at request time, for example <c>provider.ForBrand("BrandA")</c>.
    /// </summary>
    public static IServiceCollection AddTProfileBrandClients(
        this IServiceCollection services,
        IConfiguration configuration,
        string sectionName = DefaultConfigurationSection)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        var section = configuration.GetSection(sectionName);
        // The options are bound for lookups at runtime, but the brand list below is read once
        // here. A brand added to configuration later gets no client.
        services.Configure<TProfileClientConfig>(section);
        // TryAdd keeps any provider registered earlier and avoids a duplicate when this method is
        // called twice.
        services.TryAddSingleton<ITProfileHttpClientProvider, ProfileHttpClientProvider>();

        // A missing section yields an empty roster, so no clients are registered and no error is
        // raised.
        var knobs = section.Get<TProfileClientConfig>() ?? new TProfileClientConfig();
        foreach (var (brand, brandConfig) in knobs.Brands)
        {
            AddTProfileBrandHttpClient(services, brand, brandConfig, knobs);
        }

        return services;
    }

    /// <summary>
    /// Registers a named <see cref="System.Net.Http.HttpClient"/> for a single TProfile brand, and attaches the bearer
    /// authentication handler when the brand supplies credentials. Tests can call this directly with a
    /// <see cref="TProfileBrandConfig"/> built in code.
    /// </summary>
    public static IServiceCollection AddTProfileBrandHttpClient(
        this IServiceCollection services,
        string brand,
        TProfileBrandConfig brandConfig,
        TProfileClientConfig knobs)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(brandConfig);
        ArgumentNullException.ThrowIfNull(knobs);

        if (string.IsNullOrWhiteSpace(brand))
        {
            throw new TProfileConfigurationException("A brand name is required to register a TProfile client.");
        }

        if (string.IsNullOrWhiteSpace(brandConfig.Base))
        {
            throw new TProfileConfigurationException($"TProfile brand '{brand}' has no Base URL configured.");
        }

        var baseAddress = Normalize(brandConfig.Base);
        // A timeout of zero or below falls back to 100 seconds.
        var timeout = TimeSpan.FromSeconds(knobs.TimeoutSeconds > 0 ? knobs.TimeoutSeconds : 100);
        var authClientName = TProfileHttpClientNames.AuthForBrand(brand);
        var clientName = TProfileHttpClientNames.ForBrand(brand);

        // The sign-in client has no auth handler. It is the client the token provider itself uses,
        // so an auth handler here would recurse.
        services.AddHttpClient(authClientName, client => Configure(client, baseAddress, timeout, knobs));

        var builder = services.AddHttpClient(clientName, client => Configure(client, baseAddress, timeout, knobs));

        if (!brandConfig.HasCredentials)
        {
            return services;
        }

        // The provider is keyed by client name, so each brand has one singleton token cache.
        // Rebuilt handler instances all share that cache.
        services.AddKeyedSingleton<ITProfileTokenProvider>(clientName, (sp, _) => new TProfileTokenProvider(
            sp.GetRequiredService<IHttpClientFactory>(),
            authClientName,
            brandConfig.Email!,
            brandConfig.Password!,
            knobs.TokenExpirySkewSeconds));

        builder.AddHttpMessageHandler(sp =>
            new TProfileAuthHandler(sp.GetRequiredKeyedService<ITProfileTokenProvider>(clientName)));

        return services;
    }

    private static void Configure(HttpClient client, Uri baseAddress, TimeSpan timeout, TProfileClientConfig knobs)
    {
        client.BaseAddress = baseAddress;
        client.Timeout = timeout;
        // Accept is set first, so an Accept entry in DefaultHeaders adds to it rather than
        // replacing it.
        client.DefaultRequestHeaders.Accept.ParseAdd("application/json");

        foreach (var header in knobs.DefaultHeaders)
        {
            // Headers that cannot be added are skipped silently.
            client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
        }
    }

    private static Uri Normalize(string baseUrl)
    {
        var trimmed = baseUrl.TrimEnd('/') + "/";
        return new Uri(trimmed, UriKind.Absolute);
    }
}
