namespace Torvovex.SharedKernel.TProfile.Client.Exceptions;

/// <summary>
/// Raised when a TProfile response cannot be deserialized into the expected model.
/// </summary>
public sealed class TProfileSerializationException : TProfileException
{
    /// <summary>
    /// The inner exception keeps the original JsonException, including its path and position
    /// details.
    /// </summary>
    public TProfileSerializationException(string message, Exception? innerException = null)
        : base(message, innerException)
    {
    }
}
