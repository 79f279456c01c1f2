namespace Torvovex.SharedKernel.TProfile.Client.Models.Members;

/// <summary>
/// A page of members matching a member or team member search.
/// </summary>
public sealed class MemberResults
{
    public List<Member>? Members { get; set; }
    public int Page { get; set; }
    public int TotalPages { get; set; }
    public int ItemsPerPage { get; set; }
    public int TotalCount { get; set; }
}
