using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Client for the TProfile team member (user) API endpoints.
/// </summary>
public interface ITeamMembersClient : ITProfileClient
{
    /// <summary>
    /// Searches team members with the <c>MemberSearchRequest</c> criteria on the query string, paginated.
    /// </summary>
    Task<MemberResults> SearchTeamMembersAsync(MemberSearchRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates a team member and returns its id.
    /// </summary>
    Task<Guid> CreateTeamMemberAsync(Member member, CancellationToken cancellationToken = default);
}
