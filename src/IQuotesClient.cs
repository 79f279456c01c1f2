using Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Client for the TProfile quote API endpoints.
/// </summary>
public interface IQuotesClient : ITProfileClient
{
    /// <summary>
    /// Lists the quotes of an enquiry.
    /// </summary>
    Task<IReadOnlyList<QuoteSummary>> GetQuotesByEnquiryAsync(Guid enquiryId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Searches quotes with the <c>TProfileListQuery</c> criteria on the query string, paginated.
    /// </summary>
    Task<QuoteResults> GetQuotesAsync(TProfileListQuery request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Searches the feedback left on quotes, paginated.
    /// </summary>
    Task<QuoteFeedbackResults> GetFeedbackAsync(QuoteFeedbackSearchRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a single quote by id, with or without the price details of its price options.
    /// </summary>
    Task<QuoteDetail> GetQuoteAsync(Guid quoteId, bool includePriceDetails = true, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates an empty quote on an enquiry and returns its id.
    /// </summary>
    Task<Guid> CreateQuoteFromScratchAsync(
        Guid enquiryId,
        int priceDisplayType = 0,
        int enableMap = 1,
        int? layoutId = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Copies the quote with the supplied reference onto an enquiry, departing on <paramref name="startDate"/>, and
    /// returns the new quote's id.
    /// </summary>
    Task<Guid> CreateQuoteFromReferenceAsync(
        Guid enquiryId,
        string reference,
        DateOnly startDate,
        CancellationToken cancellationToken = default);
}
