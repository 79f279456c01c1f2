/*
 * Request model for filtering quote feedback by page, response, agent, user groups, text,
 * created-date range and sort order; every field is nullable.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Requests;

/// <summary>
/// Query shape for searching quote feedback.
/// </summary>
public sealed class QuoteFeedbackSearchRequest
{
    public int? Page { get; set; }
    public int? ItemsPerPage { get; set; }
    /// <summary>
    /// Response is an int here, while QuoteFeedback.Response is a string.
    /// </summary>
    public int? Response { get; set; }
    public string? AgentId { get; set; }
    public IReadOnlyCollection<string>? UserGroupNames { get; set; }
    public string? SearchText { get; set; }
    public string? CreatedDateStart { get; set; }
    public string? CreatedDateEnd { get; set; }
    public string? SortBy { get; set; }
    public bool? RestrictToCurrentBrand { get; set; }
}
