namespace Torvovex.SharedKernel.TProfile.Client.Models.Common;

/// <summary>
/// Represents a custom property item wrapper used by certain APIs in the CRM system.
/// </summary>
public sealed class CustomPropertyItem
{
    /// <summary>
    /// The custom property unique identifier.
    /// </summary>
    public string? Id { get; set; }

    /// <summary>
    /// The custom property value.
    /// </summary>
    public string? Value { get; set; }

    /// <summary>
    /// The object type this custom property should apply to (e.g. "member", "enquiry")
    /// </summary>
    public string? ObjectType { get; set; }
}
