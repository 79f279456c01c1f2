namespace Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;

/// <summary>
/// Represents paginated enquiry search results with task completion statistics.
/// </summary>
public sealed class EnquiryResults
{
    /// <summary>
    /// Unique identifier for the search request/response pair, used for correlating results.
    /// </summary>
    public string? EnquiryId { get; set; }

    /// <summary>
    /// Collection of enquiries matching the search criteria for the current page.
    /// </summary>
    public List<Enquiry>? Enquiries { get; set; }

    /// <summary>
    /// Collection of tasks associated with the enquiries in the current page.
    /// </summary>
    public List<EnquiryTask>? EnquiryTasks { get; set; }

    /// <summary>
    /// Current page number (1-based).
    /// </summary>
    public int Page { get; set; }

    /// <summary>
    /// Total number of pages available based on the search criteria and page size.
    /// </summary>
    public int TotalPages { get; set; }

    /// <summary>
    /// Maximum number of items per page as specified in the search request.
    /// </summary>
    public int ItemsPerPage { get; set; }

    /// <summary>
    /// Total number of enquiries that match the search criteria across all pages.
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// Total number of completed enquiries across all pages for this search.
    /// </summary>
    public int TotalCompleted { get; set; }

    /// <summary>
    /// Percentage of enquiries that are completed (0-100).
    /// </summary>
    public int PercentageCompleted { get; set; }
}
