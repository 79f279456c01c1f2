namespace Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;

/// <summary>
/// A person travelling on an enquiry.
/// </summary>
public sealed class EnquiryGuest
{
    public Guid? Id { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? MiddleName { get; set; }
    public string? LastName { get; set; }
    public DateTimeOffset? Dob { get; set; }
}
