namespace Torvovex.SharedKernel.TProfile.Client.Models.Authentication;

/// <summary>
/// Represents the response from a login request containing user information and authentication token.
/// </summary>
public sealed class LoginResponse
{
    /// <summary>
    /// Gets or sets a value indicating whether two-factor authentication is required.
    /// </summary>
    public bool RequiresTwoFactorAuthentication { get; set; }

    /// <summary>
    /// Gets or sets the user's unique identifier.
    /// </summary>
    public string? Id { get; set; }

    /// <summary>
    /// Gets or sets the user's username.
    /// </summary>
    public string? Username { get; set; }

    /// <summary>
    /// Gets or sets the user's first name.
    /// </summary>
    public string? FirstName { get; set; }

    /// <summary>
    /// Gets or sets the user's last name.
    /// </summary>
    public string? LastName { get; set; }

    /// <summary>
    /// Gets or sets the short-term authentication token (JWT token or similar).
    /// </summary>
    public string? Token { get; set; }

    /// <summary>
    /// Gets or sets the default URL for the user's account.
    /// </summary>
    public string? DefaultUrl { get; set; }

    /// <summary>
    /// Gets or sets the list of other domains the user can sign into.
    /// </summary>
    public List<string>? OtherDomainsToSignInTo { get; set; }

    /// <summary>
    /// Gets or sets the long-term refresh token for obtaining new tokens.
    /// </summary>
    public string? RefreshToken { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether SMS two-factor authentication is enabled.
    /// </summary>
    public bool TwoFactorEnableSMS { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether push notifications are enabled.
    /// </summary>
    public bool PushNotificationEnabled { get; set; }
}
