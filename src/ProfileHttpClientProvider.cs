/*
 * Hands out named HttpClient instances from IHttpClientFactory, one name for each brand configured
 * under TProfileClientConfig.Brands.
 */
using System;
using System.Linq;
using System.Net.Http;
using Microsoft.Extensions.Options;
using Torvovex.SharedKernel.TProfile.Client.Configuration;
using Torvovex.SharedKernel.TProfile.Client.DependencyInjection;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;

namespace Torvovex.SharedKernel.TProfile.Client;

public sealed class ProfileHttpClientProvider : ITProfileHttpClientProvider
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly TProfileClientConfig _config;

    public ProfileHttpClientProvider(IHttpClientFactory httpClientFactory, IOptions<TProfileClientConfig> config)
    {
        _httpClientFactory = httpClientFactory;
        _config = config.Value;
    }

    public HttpClient ForBrand(string brand)
    {
        if (string.IsNullOrWhiteSpace(brand))
        {
            throw new TProfileConfigurationException("A brand must be supplied to resolve a TProfile HttpClient.");
        }

        // Matching ignores case, but the client name uses the configured key's spelling. A request
        // for "NORTH" with a configured key "north" creates the client named for "north".
        var configuredBrand = _config.Brands.Keys.FirstOrDefault(k => string.Equals(k, brand, StringComparison.OrdinalIgnoreCase));
        if (configuredBrand is not null)
            return _httpClientFactory.CreateClient(TProfileHttpClientNames.ForBrand(configuredBrand));

        // The error lists the configured brands, or says none are configured when Brands is empty,
        // so the caller can see what would have matched.
        var available = _config.Brands.Keys.Count == 0 ? "(none configured)" : string.Join(", ", _config.Brands.Keys);
        throw new TProfileConfigurationException($"No TProfile configuration found for brand '{brand}'. Configured brands: {available}.");

    }
}
