namespace Torvovex.SharedKernel.TProfile.Client.Configuration;

/// <summary>
/// Endpoint and credentials for a single TProfile brand. Each brand runs against its own
/// database on its own URL with its own username and password.
/// </summary>
public sealed class TProfileBrandConfig
{
    /// <summary>
    /// Base URL of the brand, for example <c>https://brand-a.example/</c>.
    /// </summary>
    public string? Base { get; set; }

    /// <summary>
    /// Login username (email) used to authenticate against this brand.
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// Login password used to authenticate against this brand.
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// True when both email and password are configured, meaning authentication can be used for this brand.
    /// </summary>
    public bool HasCredentials =>
        !string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Password);
}
