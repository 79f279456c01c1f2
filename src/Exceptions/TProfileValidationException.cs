namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Raised when caller input fails validation before a request is sent.
/// </summary>
public sealed class TProfileValidationException : TProfileException
{
    /// <summary>
    /// There is never an inner exception. The message alone describes the rejected input.
    /// </summary>
    public TProfileValidationException(string message)
        : base(message, null)
    {
    }
}
