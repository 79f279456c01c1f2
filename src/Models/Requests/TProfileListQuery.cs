/*
 * Request model whose fields TProfileListQueryBuilder turns into query-string parameters, each
 * under a key matching the property name; collection properties go through AddMany and the rest
 * through Add.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Requests;

public sealed class TProfileListQuery
{
    public string? Id { get; set; }
    public int? Page { get; set; }
    public int? ItemsPerPage { get; set; }
    /// <summary>
    /// StatusId and StatusIds are separate fields and the builder passes both, so a single id and a
    /// list can be sent together; StatusId is an int while the two id lists hold longs.
    /// </summary>
    public int? StatusId { get; set; }
    public IReadOnlyCollection<long>? StatusIds { get; set; }
    public IReadOnlyCollection<long>? ExcludedStatusIds { get; set; }
    public string? AgentId { get; set; }
    public IReadOnlyCollection<string>? UserGroupNames { get; set; }
    public string? SearchText { get; set; }
    public string? MemberId { get; set; }
    public string? CreatedDateStart { get; set; }
    public string? CreatedDateEnd { get; set; }
    public string? ModifiedDateStart { get; set; }
    public string? ModifiedDateEnd { get; set; }
    public string? SortBy { get; set; }
    public bool? RestrictToCurrentBrand { get; set; }
    public string? BrandId { get; set; }
    public IReadOnlyCollection<string>? BranchIds { get; set; }
    public IReadOnlyCollection<string>? SupplierNames { get; set; }
    public int? Version { get; set; }
    public string? UserId { get; set; }
    public bool? HasQuotes { get; set; }
    public bool? HasBookings { get; set; }
    public string? Format { get; set; }
    public string? DynamicQuery { get; set; }
}
