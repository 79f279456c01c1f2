namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// A page of quotes matching a quote search.
/// </summary>
public sealed class QuoteResults
{
    public List<QuoteSummary>? Quotes { get; set; }
    public int Page { get; set; }
    public int TotalPages { get; set; }
    public int ItemsPerPage { get; set; }
    public int TotalCount { get; set; }
}
