using Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Client for the TProfile enquiry API endpoints.
/// </summary>
public interface IEnquiriesClient : ITProfileClient
{
    /// <summary>
    /// Retrieves a single enquiry by id.
    /// </summary>
    Task<Enquiry> GetEnquiryAsync(Guid enquiryId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Searches enquiries with the <c>TProfileListQuery</c> criteria on the query string, paginated.
    /// </summary>
    Task<EnquiryResults> GetEnquiriesAsync(TProfileListQuery request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates an enquiry and returns its id. The enquiry must name at least one member, group or trade reference.
    /// </summary>
    Task<Guid> CreateEnquiryAsync(Enquiry enquiry, CancellationToken cancellationToken = default);
}
