/*
 * Searches and creates team members through the users endpoints, reusing the member search query
 * builder and the base class's send and read steps.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;
using Torvovex.SharedKernel.TProfile.Client.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client;

public sealed class TeamMembersClient : TProfileClientBase, ITeamMembersClient
{
    public TeamMembersClient(HttpClient httpClient, ILogger<TeamMembersClient> logger, int retryCount = 2)
        : base(httpClient, logger, retryCount)
    {
    }

    public async Task<MemberResults> SearchTeamMembersAsync(MemberSearchRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Uses the same query keys as the member search, under a different path.
        var path = "api/users/team-members" + MemberSearchQueryBuilder.Build(request);
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<MemberResults>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Guid> CreateTeamMemberAsync(Member member, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(member);
        // This is a POST, so it is not resent after a 5xx status or a transport error, and the
        // caller sees the first such failure.
        using var response = await SendAsync(
            () => new HttpRequestMessage(HttpMethod.Post, "api/users/create-team-member")
            {
                Content = JsonContent.Create(member, options: TProfileJson.Options)
            },
            cancellationToken).ConfigureAwait(false);

        // Only the created member's identifier is read back, whether it arrives bare or quoted.
        return await ReadIdAsync(response, cancellationToken).ConfigureAwait(false);
    }
}
