namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Raised when obtaining or refreshing a TProfile bearer token fails.
/// </summary>
public sealed class TProfileAuthenticationException : TProfileException
{
    /// <summary>
    /// The underlying failure, when there is one, is kept as the inner exception.
    /// </summary>
    public TProfileAuthenticationException(string message, Exception? innerException = null)
        : base(message, innerException)
    {
    }
}
