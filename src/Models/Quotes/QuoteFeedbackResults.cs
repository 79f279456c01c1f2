/*
 * One page of quote feedback; the paging counters are non-nullable ints, zero when absent.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

public sealed class QuoteFeedbackResults
{
    public List<QuoteFeedback>? Feedback { get; set; }
    public int Page { get; set; }
    public int TotalPages { get; set; }
    public int ItemsPerPage { get; set; }
    public int TotalCount { get; set; }
}
