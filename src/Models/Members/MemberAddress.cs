namespace Torvovex.SharedKernel.TProfile.Client.Models.Members;

/// <summary>
/// A postal address of a member or an enquiry.
/// </summary>
public sealed class MemberAddress
{
    public Guid? Id { get; set; }
    public string? AddressLine1 { get; set; }
    public string? AddressLine2 { get; set; }
    public string? AddressLine3 { get; set; }
    public string? AddressLine4 { get; set; }
    public string? County { get; set; }
    public string? Postcode { get; set; }
    public string? Country { get; set; }
}
