/*
 * Covers the TProfile quote endpoints for listing, feedback search, detail lookup and two ways of
 * creating a quote. Every call goes through the base class's SendAsync. Reads use ReadJsonAsync,
 * and the create methods read back a bare identifier with ReadIdAsync. The create methods use
 * POST, so the base class does not resend them after a server error or a transport failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;
using Torvovex.SharedKernel.TProfile.Client.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client;

public sealed class QuotesClient : TProfileClientBase, IQuotesClient
{
    public QuotesClient(HttpClient httpClient, ILogger<QuotesClient> logger, int retryCount = 2)
        : base(httpClient, logger, retryCount)
    {
    }

    public async Task<IReadOnlyList<QuoteSummary>> GetQuotesByEnquiryAsync(Guid enquiryId, CancellationToken cancellationToken = default)
    {
        var path = $"api/enquiries/{enquiryId}/quotes";
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        // The endpoint returns a JSON array, and the deserialised List is handed back as the
        // read-only interface.
        return await ReadJsonAsync<List<QuoteSummary>>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<QuoteResults> GetQuotesAsync(TProfileListQuery request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        var path = "api/quotes" + TProfileListQueryBuilder.Build(request);
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<QuoteResults>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<QuoteFeedbackResults> GetFeedbackAsync(QuoteFeedbackSearchRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Parameters are appended in this order and only when they have a value. UserGroupNames
        // repeats its key once for each value added, for example
        // "UserGroupNames=a&UserGroupNames=b".
        var query = new QueryStringBuilder()
            .Add("Page", request.Page)
            .Add("ItemsPerPage", request.ItemsPerPage)
            .Add("Response", request.Response)
            .Add("AgentId", request.AgentId)
            .AddMany("UserGroupNames", request.UserGroupNames)
            .Add("SearchText", request.SearchText)
            .Add("CreatedDateStart", request.CreatedDateStart)
            .Add("CreatedDateEnd", request.CreatedDateEnd)
            .Add("SortBy", request.SortBy)
            .Add("RestrictToCurrentBrand", request.RestrictToCurrentBrand)
            .ToString();

        var path = "api/quotes/feedback" + query;
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<QuoteFeedbackResults>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<QuoteDetail> GetQuoteAsync(Guid quoteId, bool includePriceDetails = true, CancellationToken cancellationToken = default)
    {
        // The flag is written as lowercase "true" or "false" rather than the "True"/"False" that
        // bool.ToString gives.
        var path = $"api/quotes/{quoteId}?includePriceDetails={(includePriceDetails ? "true" : "false")}";
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<QuoteDetail>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Guid> CreateQuoteFromScratchAsync(
        Guid enquiryId,
        int priceDisplayType = 0,
        int enableMap = 1,
        int? layoutId = null,
        CancellationToken cancellationToken = default)
    {
        // Both integers become path segments, so with the defaults the path ends in
        // "/create-from-scratch/0/1".
        var path = new StringBuilder($"api/quotes/{enquiryId}/create-from-scratch/{priceDisplayType}/{enableMap}");
        // layoutId goes into the query string only when set; for example, 7 gives "?layoutId=7".
        // The builder is turned into a string inside the factory on each attempt and yields the
        // same value each time.
        if (layoutId.HasValue)
        {
            path.Append("?layoutId=").Append(layoutId.Value.ToString(CultureInfo.InvariantCulture));
        }

        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Post, path.ToString()), cancellationToken).ConfigureAwait(false);
        return await ReadIdAsync(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Guid> CreateQuoteFromReferenceAsync(
        Guid enquiryId,
        string reference,
        DateOnly startDate,
        CancellationToken cancellationToken = default)
    {
        // This check runs before any request, so a blank reference fails with ArgumentException
        // instead of producing an empty path segment.
        if (string.IsNullOrWhiteSpace(reference))
        {
            throw new ArgumentException("A source reference is required.", nameof(reference));
        }

        // Invariant formatting always gives a four-digit year and two-digit month and day,
        // whatever the current culture.
        var startDateValue = startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        // Escaping keeps a reference such as "AB/12" in a single path segment as "AB%2F12".
        var path = $"api/quotes/{enquiryId}/create-from-reference/{Uri.EscapeDataString(reference)}?startDate={startDateValue}";

        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Post, path), cancellationToken).ConfigureAwait(false);
        return await ReadIdAsync(response, cancellationToken).ConfigureAwait(false);
    }
}
