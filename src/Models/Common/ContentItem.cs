namespace Torvovex.SharedKernel.TProfile.Client.Models.Common;

/// <summary>
/// Represents a content value wrapper used by certain APIs in the CRM system.
/// </summary>
public sealed class ContentItem
{
    /// <summary>
    /// The content value, typically a GUID as a string in API responses.
    /// </summary>
    public string? Value { get; set; }
}
