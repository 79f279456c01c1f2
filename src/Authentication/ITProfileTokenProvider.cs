namespace Torvovex.SharedKernel.TProfile.Client.Authentication;

/// <summary>
/// Provides a bearer token used to authenticate against the TProfile API.
///
/// <para>
/// The token is obtained by signing in with the username and password held for the brand the
/// provider was created for. Each brand is therefore independent, and a token issued for one
/// brand must never be used against a different brand.
/// </para>
/// </summary>
public interface ITProfileTokenProvider
{
    /// <summary>
    /// Returns a valid token, signing in again when the cached token has expired or
    /// <paramref name="forceRefresh"/> is true.
    /// </summary>
    Task<string> GetTokenAsync(bool forceRefresh = false, CancellationToken cancellationToken = default);
}
