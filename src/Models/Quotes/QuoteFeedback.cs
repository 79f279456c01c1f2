namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// Feedback left on a quote, with the response and any further information given.
/// </summary>
public sealed class QuoteFeedback
{
    public Guid? Id { get; set; }
    public Guid? QuoteId { get; set; }
    public Guid? EnquiryId { get; set; }
    public string? QuoteReference { get; set; }
    /// <summary>
    /// Response is free text here, while QuoteFeedbackSearchRequest filters on an integer Response.
    /// </summary>
    public string? Response { get; set; }
    public string? MoreInformation { get; set; }
    public DateTimeOffset? Created { get; set; }
    public DateTimeOffset? Modified { get; set; }
    public string? Agent { get; set; }
}
