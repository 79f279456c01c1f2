namespace Torvovex.SharedKernel.TProfile.Client.DependencyInjection;

/// <summary>
/// Provides the names of the <see cref="System.Net.Http.HttpClient"/> registered for each TProfile brand. Register them with
/// <see cref="ServiceCollectionExtensions.AddTProfileBrandClients"/> and resolve the right one at request time through
/// <see cref="Torvovex.SharedKernel.TProfile.Client.ITProfileHttpClientProvider.ForBrand"/>.
/// </summary>
public static class TProfileHttpClientNames
{
    /// <summary>
    /// The named <see cref="System.Net.Http.HttpClient"/> used for the TProfile API calls themselves. Attaches the
    /// bearer authentication handler when the brand provides credentials.
    /// </summary>
    public static string ForBrand(string brand) => $"tprofile-{brand}";

    /// <summary>
    /// The named, unauthenticated <see cref="System.Net.Http.HttpClient"/> used solely to sign in and obtain a token.
    /// It carries no authentication handler, which keeps the token handshake free of recursion.
    /// </summary>
    public static string AuthForBrand(string brand) => $"tprofile-auth-{brand}";
}
