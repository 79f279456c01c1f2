/*
 * Turns a TProfileListQuery into a query string by feeding each of its properties to a
 * QueryStringBuilder under a literal key and returning the builder's ToString result.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization;

internal static class TProfileListQueryBuilder
{
    /// <summary>
    /// Keys are hard-coded strings, so renaming a property of TProfileListQuery leaves the key sent
    /// unchanged, and a newly added property is not sent until a call for it is added here.
    /// Collection properties use AddMany and the rest use Add, with the calls running in the order
    /// listed.
    /// </summary>
    public static string Build(TProfileListQuery request) => new QueryStringBuilder()
        .Add("Id", request.Id)
        .Add("Page", request.Page)
        .Add("ItemsPerPage", request.ItemsPerPage)
        .Add("StatusId", request.StatusId)
        .AddMany("StatusIds", request.StatusIds)
        .AddMany("ExcludedStatusIds", request.ExcludedStatusIds)
        .Add("AgentId", request.AgentId)
        .AddMany("UserGroupNames", request.UserGroupNames)
        .Add("SearchText", request.SearchText)
        .Add("MemberId", request.MemberId)
        .Add("CreatedDateStart", request.CreatedDateStart)
        .Add("CreatedDateEnd", request.CreatedDateEnd)
        .Add("ModifiedDateStart", request.ModifiedDateStart)
        .Add("ModifiedDateEnd", request.ModifiedDateEnd)
        .Add("SortBy", request.SortBy)
        .Add("RestrictToCurrentBrand", request.RestrictToCurrentBrand)
        .Add("BrandId", request.BrandId)
        .AddMany("BranchIds", request.BranchIds)
        .AddMany("SupplierNames", request.SupplierNames)
        .Add("Version", request.Version)
        .Add("UserId", request.UserId)
        .Add("HasQuotes", request.HasQuotes)
        .Add("HasBookings", request.HasBookings)
        .Add("Format", request.Format)
        .Add("DynamicQuery", request.DynamicQuery)
        .ToString();
}
