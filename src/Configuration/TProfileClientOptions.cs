/*
 * Holds two string constants and an optional delegate that builds an HttpClient from an
 * IServiceProvider.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Configuration;

public sealed class TProfileClientOptions
{
    public const string HttpClientName = "tprofile-client";
    public const string AuthHttpClientName = "tprofile-auth-client";
    /// <summary>
    /// Stays null unless a caller sets it.
    /// </summary>
    public Func<IServiceProvider, HttpClient>? HttpClientFactory { get; set; }
}
