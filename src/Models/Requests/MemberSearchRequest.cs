/*
 * Request model for searching members by name, email, external id, role or trade hierarchy; every
 * filter is nullable, so unset ones stay null.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Requests;

/// <summary>
/// Filters for a member search, including the cursor fields used for paging.
/// </summary>
public sealed class MemberSearchRequest
{
    public int? Page { get; set; }
    public bool? IsCount { get; set; }
    public int? ItemsPerPage { get; set; }
    public string? FirstNameSearch { get; set; }
    public string? LastNameSearch { get; set; }
    public string? EmailSearch { get; set; }
    public string? ExternalId { get; set; }
    public string? SearchText { get; set; }
    public string? UserGroup { get; set; }
    public string? Role { get; set; }
    public IReadOnlyCollection<string>? Roles { get; set; }
    public bool? RestrictToAgent { get; set; }
    public string? TradeGroupId { get; set; }
    public string? TradeAgencyId { get; set; }
    public string? BranchId { get; set; }
    public string? SearchVersion { get; set; }
    /// <summary>
    /// LastCreatedDate and LastId are strings rather than dates or Guids, so whatever format the
    /// caller passes is kept as given.
    /// </summary>
    public string? LastCreatedDate { get; set; }
    public string? LastId { get; set; }
}
