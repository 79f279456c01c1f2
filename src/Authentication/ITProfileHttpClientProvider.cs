namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Resolves the correctly authenticated <see cref="System.Net.Http.HttpClient"/> for a TProfile brand. This is the single
/// entry point application code should use to obtain a TProfile client; it hides the named client registrations and the
/// token providers entirely.
/// </summary>
public interface ITProfileHttpClientProvider
{
    /// <summary>
    /// Returns the client for the supplied brand, for example <c>provider.ForBrand("BrandA")</c>. An
    /// unrecognised brand throws <c>TProfileConfigurationException</c> and lists the configured brands.
    /// </summary>
    HttpClient ForBrand(string brand);
}
