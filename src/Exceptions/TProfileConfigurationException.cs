namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Raised when required TProfile configuration (for example a brand base URL or credential) is missing.
/// </summary>
public sealed class TProfileConfigurationException : TProfileException
{
    /// <summary>
    /// There is never an inner exception. The message alone names the missing setting.
    /// </summary>
    public TProfileConfigurationException(string message)
        : base(message, null)
    {
    }
}
