using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Client for the TProfile member API endpoints.
/// </summary>
public interface IMembersClient : ITProfileClient
{
    /// <summary>
    /// Searches members with optional free text and left hand assisted filters, paginated and sorted.
    /// Includes all <c>MemberSearchRequest</c> criteria (for example roles and member status)
    /// on the query string.
    /// </summary>
    Task<MemberResults> GetMembersAsync(MemberSearchRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a single member by id.
    /// </summary>
    Task<Member> GetMemberAsync(Guid memberId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates or updates a member header.
    /// </summary>
    Task<Guid> SaveMemberAsync(Member member, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates the detailed contact records for an existing member header (<c>TPProUpdateTitleMember</c>). The supplied
    /// <see cref="Member"/> must be reconstructed from <see cref="GetMemberAsync"/>, with its <c>Addresses</c>,
    /// <c>Emails</c>, <c>Phones</c>, <c>AgeBands</c> and <c>CustomProperties</c> amended, and sent back to the Member PUT
    /// endpoint. Returns the member as stored afterwards.
    /// </summary>
    Task<Member> UpdateMemberDetailAsync(Member member, CancellationToken cancellationToken = default);
}
