namespace Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;

/// <summary>
/// The linked Previous Enquiry record, present when an enquiry originates from another CRM entity.
/// All fields are optional and may be null when this record exists.
/// </summary>
public sealed class PreviousEnquiry
{
    /// <summary>
    /// Every field is nullable, so a value absent from the JSON stays null rather than becoming a
    /// default such as Guid.Empty.
    /// </summary>
    public Guid? Id { get; set; }
    public DateTimeOffset? DepartureDate { get; set; }
    public string? EnquiryType { get; set; }
    public DateTimeOffset? CreatedDate { get; set; }
}
