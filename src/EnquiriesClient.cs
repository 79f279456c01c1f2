/*
 * Wraps the TProfile enquiry endpoints. Each method builds a relative request path and passes a
 * request factory to the shared SendAsync, which sends and retries. It then turns the response
 * into a model with ReadJsonAsync or into an identifier with ReadIdAsync. Creation checks the
 * enquiry locally first, so an enquiry with nothing to attach to is rejected before any network
 * call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;
using Torvovex.SharedKernel.TProfile.Client.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client;

public sealed class EnquiriesClient : TProfileClientBase, IEnquiriesClient
{
    public EnquiriesClient(HttpClient httpClient, ILogger<EnquiriesClient> logger, int retryCount = 2)
        : base(httpClient, logger, retryCount)
    {
    }

    public async Task<Enquiry> GetEnquiryAsync(Guid enquiryId, CancellationToken cancellationToken = default)
    {
        // The Guid is formatted in its default hyphenated form, so the path segment needs no
        // escaping.
        var path = $"api/enquiries/enquiry/{enquiryId}";
        // The lambda builds a fresh message for each attempt. The response is disposed when the
        // method returns, after its body has been read.
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<Enquiry>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<EnquiryResults> GetEnquiriesAsync(TProfileListQuery request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Build returns an empty string when no filter is set, which leaves a bare "api/enquiries"
        // path.
        var path = "api/enquiries" + TProfileListQueryBuilder.Build(request);
        using var response = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, path), cancellationToken).ConfigureAwait(false);
        return await ReadJsonAsync<EnquiryResults>(response, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Guid> CreateEnquiryAsync(Enquiry enquiry, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(enquiry);

        // Validation runs before the request is built, so an invalid enquiry throws
        // TProfileValidationException and nothing is sent.
        ValidateEnquiryForCreate(enquiry);

        // As a POST, this request is not resent after a 5xx status or a transport failure. For a
        // 408 or 429 retry, the factory serialises the enquiry again into new content.
        using var response = await SendAsync(
            () => new HttpRequestMessage(HttpMethod.Post, "api/enquiries")
            {
                Content = JsonContent.Create(enquiry, options: TProfileJson.Options)
            },
            cancellationToken).ConfigureAwait(false);

        return await ReadIdAsync(response, cancellationToken).ConfigureAwait(false);
    }

    private static void ValidateEnquiryForCreate(Enquiry enquiry)
    {
        // A null collection counts the same as an empty one.
        var hasMembers = enquiry.Members is { Count: > 0 };
        var hasGroups = enquiry.Groups is { Count: > 0 };
        var hasTradeReference = enquiry.TradeAgencyId.HasValue || enquiry.TradeAgentId.HasValue ||
                                !string.IsNullOrWhiteSpace(enquiry.TradeAgency) ||
                                !string.IsNullOrWhiteSpace(enquiry.TradeAgent);

        // Any one of the three checks is enough. An enquiry with an empty Members list, null
        // Groups, no agency or agent ids and a TradeAgent of only spaces fails all three and
        // throws; setting TradeAgentId alone passes.
        if (!hasMembers && !hasGroups && !hasTradeReference)
        {
            throw new TProfileValidationException(
                "An enquiry must contain at least one member, group or trade reference.");
        }
    }
}
