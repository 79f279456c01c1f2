using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Torvovex.SharedKernel.TProfile.Client.Authentication;
using Torvovex.SharedKernel.TProfile.Client.Configuration;
using Torvovex.SharedKernel.TProfile.Client.Models.Authentication;

namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Client for authenticating with TProfile.
/// </summary>
public sealed class AuthenticationClient : TProfileClientBase, IAuthenticationClient
{
    private readonly ITProfileAuthenticator _authenticator;

    /// <summary>
    /// Initializes a new instance of the <see cref="AuthenticationClient"/> class.
    /// </summary>
    public AuthenticationClient(HttpClient httpClient, IOptions<TProfileClientConfig> config, ITProfileAuthenticator authenticator, ILogger<AuthenticationClient> logger) : base(httpClient, config, authenticator, logger)
    {
        // The same authenticator also goes to the base constructor; this field lets both overloads
        // delegate to it directly.
        _authenticator = authenticator;
    }

    /// <summary>
    /// Authenticates with the provided brand and login request, returning a login response.
    /// </summary>
    public Task<LoginResponse> AuthenticateAsync(string brand, LoginRequest request, CancellationToken cancellationToken = default)
        => _authenticator.AuthenticateAsync(brand, request, cancellationToken);

    /// <summary>
    /// Authenticates with the provided brand using the configured email and password, returning a login response.
    /// </summary>
    public Task<LoginResponse> AuthenticateAsync(string brand, CancellationToken cancellationToken = default)
    {
        // Credentials come from this brand's configuration entry, so callers on this overload
        // never supply an email or password.
        var brandConfig = Config.ResolveBrand(brand);
        // The brand is passed on unchanged; only the credentials are taken from the resolved
        // configuration.
        return _authenticator.AuthenticateAsync(brand, new LoginRequest(brandConfig.Email, brandConfig.Password), cancellationToken);
    }
}
