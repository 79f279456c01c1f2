/*
 * Calls the TProfile member endpoints for search, lookup, save and detail update, each through the
 * base class's send-and-retry path. Search turns its request into a query string with
 * MemberSearchQueryBuilder. Saves serialise the member with the shared TProfile JSON options.
 * SaveMemberAsync reads back only an identifier, while UpdateMemberDetailAsync reads back the
 * whole member.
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

public sealed class MembersClient : TProfileClientBase, IMembersClient
{
    public MembersClient(HttpClient httpClient, ILogger<MembersClient> logger, int retryCount = 2)
        : base(httpClient, logger, retryCount)
    {
    }

    public async Task<MemberResults> GetMembersAsync(MemberSearchRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Unset and blank fields are left out, so an empty request asks for "api/members" with no
        // query string.
        var path = "api/members" + MemberSearchQueryBuilder.Build(request);
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<MemberResults>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Member> GetMemberAsync(Guid memberId, CancellationToken cancellationToken = default)
    {
        var path = $"api/members/member/{memberId}";
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<Member>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Guid> SaveMemberAsync(Member member, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(member);
        // This is sent as PUT, so unlike the POST calls it is retried after a 5xx status or a
        // transport failure, up to the configured retry count. The factory serialises the member
        // again for each attempt.
        using var response = await SendAsync(
            () => new HttpRequestMessage(HttpMethod.Put, "api/members")
            {
                Content = JsonContent.Create(member, options: TProfileJson.Options)
            },
            cancellationToken).ConfigureAwait(false);

        return await ReadIdAsync(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Member> UpdateMemberDetailAsync(Member member, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(member);
        // This is a POST, so a 5xx response is returned on the first attempt rather than resent.
        // ReadJsonAsync then raises it as TProfileApiException.
        using var response = await SendAsync(
            () => new HttpRequestMessage(HttpMethod.Post, "api/members/update-member-detail")
            {
                Content = JsonContent.Create(member, options: TProfileJson.Options)
            },
            cancellationToken).ConfigureAwait(false);

        return await ReadJsonAsync<Member>(response, cancellationToken).ConfigureAwait(false);
    }
}
