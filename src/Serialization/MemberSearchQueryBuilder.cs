/*
 * Turns a MemberSearchRequest into the query string used by both member search and team-member
 * search, feeding each field to QueryStringBuilder in a fixed order.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization;

internal static class MemberSearchQueryBuilder
{
    /// <summary>
    /// Keys are sent exactly as written here, including the lowercase tradeGroupId, tradeAgencyId
    /// and branchId. Unset or blank fields are omitted, and Roles repeats its key for each value.
    /// </summary>
    public static string Build(MemberSearchRequest r) => new QueryStringBuilder()
        .Add("Page", r.Page)
        .Add("IsCount", r.IsCount)
        .Add("ItemsPerPage", r.ItemsPerPage)
        .Add("FirstNameSearch", r.FirstNameSearch)
        .Add("LastNameSearch", r.LastNameSearch)
        .Add("EmailSearch", r.EmailSearch)
        .Add("ExternalId", r.ExternalId)
        .Add("SearchText", r.SearchText)
        .Add("UserGroup", r.UserGroup)
        .Add("Role", r.Role)
        .AddMany("Roles", r.Roles)
        .Add("RestrictToAgent", r.RestrictToAgent)
        .Add("tradeGroupId", r.TradeGroupId)
        .Add("tradeAgencyId", r.TradeAgencyId)
        .Add("branchId", r.BranchId)
        .Add("SearchVersion", r.SearchVersion)
        .Add("LastCreatedDate", r.LastCreatedDate)
        .Add("LastId", r.LastId)
        .ToString();
}
