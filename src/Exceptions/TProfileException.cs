namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Base exception for errors raised by the Torvovex.SharedKernel.TProfile.Client.
/// </summary>
public class TProfileException : Exception
{
    /// <summary>
    /// A common base type, so callers can catch every client error in a single clause.
    /// </summary>
    public TProfileException(string message, Exception? innerException = null)
        : base(message, innerException)
    {
    }
}
