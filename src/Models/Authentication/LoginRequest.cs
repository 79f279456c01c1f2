namespace Torvovex.SharedKernel.TProfile.Client.Models.Authentication;

/// <summary>
/// Represents a login request for authentication.
/// </summary>
public sealed class LoginRequest
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LoginRequest"/> class.
    /// </summary>
    public LoginRequest()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoginRequest"/> class with the specified email and password.
    /// </summary>
    /// <param name="email">The user's email address.</param>
    /// <param name="password">The user's password.</param>
    public LoginRequest(string email, string password)
    {
        // Values are stored exactly as given. The token provider rejects blank credentials before
        // it builds this request, so no empty login is ever posted.
        Email = email;
        Password = password;
    }

    /// <summary>
    /// Gets or sets the user's email address.
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// Gets or sets the user's password.
    /// </summary>
    public string? Password { get; set; }
}
