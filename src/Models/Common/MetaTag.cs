namespace Torvovex.SharedKernel.TProfile.Client.Models.Common;

/// <summary>
/// Represents a meta tag wrapper used by certain APIs in the CRM system.
/// </summary>
public sealed class MetaTag
{
    /// <summary>
    /// The meta tag identifier, typically a GUID in API responses.
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// The meta tag value or text.
    /// </summary>
    public string? Value { get; set; }
}
