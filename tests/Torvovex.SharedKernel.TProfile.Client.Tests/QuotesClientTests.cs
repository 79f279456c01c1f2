/*
 * Pins the quotes client's routes: reading quotes for an enquiry, listing and feedback searches
 * with their query strings, reading one quote with or without price details, and creating a quote
 * from scratch or from an existing reference. Each test scripts the reply, makes one call and
 * compares the single recorded request with the exact method, path and query.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class QuotesClientTests
{
    private static readonly Guid EnquiryId = Guid.Parse("57dfdfcc-8985-437f-949a-b537e7339c9c");
    private static readonly Guid QuoteId = Guid.Parse("dbe1a74f-d661-4042-84ab-bb7cd3209160");
    private readonly TestBrand _brand = new();

    [Fact]
    public async Task GetQuotesByEnquiry_reads_the_enquiry_quotes()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new[] { new { id = QuoteId, reference = "Q00001" } });

        var quotes = await _brand.Quotes().GetQuotesByEnquiryAsync(EnquiryId);

        // The enquiry id sits in the path between the enquiries and quotes segments.
        Assert.Equal($"GET /api/enquiries/{EnquiryId}/quotes", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("Q00001", Assert.Single(quotes).Reference);
    }

    [Fact]
    public async Task GetQuotes_sends_the_list_query_and_reads_the_page()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { quotes = new[] { new { id = QuoteId } }, totalPages = 3 });

        var results = await _brand.Quotes().GetQuotesAsync(new TProfileListQuery { MemberId = "m1", ItemsPerPage = 10 });

        // Of the list query only the two values set are sent, with ItemsPerPage ahead of MemberId.
        Assert.Equal("GET /api/quotes?ItemsPerPage=10&MemberId=m1", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal(QuoteId, Assert.Single(results.Quotes!).Id);
        Assert.Equal(3, results.TotalPages);
    }

    [Fact]
    public async Task GetFeedback_sends_the_feedback_query_and_reads_the_page()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { feedback = new[] { new { quoteReference = "Q00017", response = "Interested" } } });

        var results = await _brand.Quotes().GetFeedbackAsync(new QuoteFeedbackSearchRequest
        {
            Page = 2, Response = 1, UserGroupNames = ["Sales"], SearchText = "sea", CreatedDateEnd = "2026-11-10"
        });

        // Response is sent as its number, and the date text passes through unchanged.
        Assert.Equal(
            "GET /api/quotes/feedback?Page=2&Response=1&UserGroupNames=Sales&SearchText=sea&CreatedDateEnd=2026-11-10",
            Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("Q00017", Assert.Single(results.Feedback!).QuoteReference);
    }

    [Theory]
    [InlineData(true, "true")]
    [InlineData(false, "false")]
    public async Task GetQuote_asks_for_price_details_or_not(bool includePriceDetails, string expected)
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { id = QuoteId, reference = "Q00001", priceOptions = new[] { new { price = 1200.50m } } });

        var quote = await _brand.Quotes().GetQuoteAsync(QuoteId, includePriceDetails);

        // The flag is sent for both values, written in lower case.
        Assert.Equal($"GET /api/quotes/{QuoteId}?includePriceDetails={expected}", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal(1200.50m, Assert.Single(quote.PriceOptions!).Price);
    }

    [Theory]
    [InlineData(null, "")]
    [InlineData(4, "?layoutId=4")]
    public async Task CreateQuoteFromScratch_posts_to_the_enquiry_with_or_without_layout(int? layoutId, string query)
    {
        _brand.Api.Respond = _ => FakeApi.Json(QuoteId);

        var id = await _brand.Quotes().CreateQuoteFromScratchAsync(EnquiryId, priceDisplayType: 2, enableMap: 0, layoutId: layoutId);

        // The two numeric options become path segments; a null layout leaves off the query
        // entirely, while 4 adds ?layoutId=4.
        Assert.Equal($"POST /api/quotes/{EnquiryId}/create-from-scratch/2/0{query}", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal(QuoteId, id);
    }

    [Fact]
    public async Task CreateQuoteFromReference_posts_the_escaped_reference_and_start_date()
    {
        _brand.Api.Respond = _ => FakeApi.Json(QuoteId);

        var id = await _brand.Quotes().CreateQuoteFromReferenceAsync(EnquiryId, "Q 1/2", new DateOnly(2027, 7, 1));

        // The reference is escaped as one path segment, so its space becomes %20 and its slash %2F
        // instead of splitting the path, and the start date is written year-month-day.
        Assert.Equal(
            $"POST /api/quotes/{EnquiryId}/create-from-reference/Q%201%2F2?startDate=2027-07-01",
            Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal(QuoteId, id);
    }

    [Fact]
    public async Task CreateQuoteFromReference_without_reference_throws_and_sends_nothing()
    {
        // A whitespace-only reference is rejected before anything reaches the handler.
        await Assert.ThrowsAsync<ArgumentException>(() =>
            _brand.Quotes().CreateQuoteFromReferenceAsync(EnquiryId, " ", new DateOnly(2027, 7, 1)));

        // Sent rather than Calls is checked, so not even a sign-in request may have gone out.
        Assert.Empty(_brand.Api.Sent);
    }
}
