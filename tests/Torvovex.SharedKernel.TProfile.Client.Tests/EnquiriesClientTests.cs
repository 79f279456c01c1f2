using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;
using Torvovex.SharedKernel.TProfile.Client.Models.Groups;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class EnquiriesClientTests
{
    private static readonly Guid EnquiryId = Guid.Parse("57dfdfcc-8985-437f-949a-b537e7339c9c");
    private readonly TestBrand _brand = new();

    [Fact]
    public async Task GetEnquiry_reads_the_enquiry_by_id()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { id = EnquiryId, name = "Lisbon city break" });

        var enquiry = await _brand.Enquiries().GetEnquiryAsync(EnquiryId);

        Assert.Equal($"GET /api/enquiries/enquiry/{EnquiryId}", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("Lisbon city break", enquiry.Name);
    }

    [Fact]
    public async Task GetEnquiries_sends_the_list_query_and_reads_the_page()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { enquiries = new[] { new { id = EnquiryId } }, totalCount = 1 });

        var results = await _brand.Enquiries().GetEnquiriesAsync(new TProfileListQuery
        {
            Page = 1, StatusIds = [2, 3], SearchText = "city break", CreatedDateStart = "01/12/2026", HasQuotes = true
        });

        // Query keys keep the request's property names and unset ones are left out; a list repeats
        // its key per item, a space becomes %20 and a slash %2F.
        Assert.Equal(
            "GET /api/enquiries?Page=1&StatusIds=2&StatusIds=3&SearchText=city%20break&CreatedDateStart=01%2F12%2F2026&HasQuotes=true",
            Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal(EnquiryId, Assert.Single(results.Enquiries!).Id);
    }

    [Fact]
    public async Task CreateEnquiry_posts_the_enquiry_and_answers_its_id()
    {
        _brand.Api.Respond = _ => FakeApi.Json(EnquiryId);

        var id = await _brand.Enquiries().CreateEnquiryAsync(new Enquiry
        {
            Name = "Lisbon city break", Members = [new EnquiryMember { FirstName = "Ada" }]
        });

        var call = Assert.Single(_brand.Api.Calls);
        Assert.Equal("POST /api/enquiries", call.ToString());
        // The body is camelCase and omits unset properties, so only the name and the one member
        // reach the wire.
        Assert.Equal("""{"name":"Lisbon city break","members":[{"firstName":"Ada"}]}""", call.Body);
        Assert.Equal(EnquiryId, id);
    }

    /// <summary>
    /// Each case names one party other than a member; any one of them is enough for the create to
    /// be sent.
    /// </summary>
    public static TheoryData<Enquiry> EnquiriesWithAParty() => new()
    {
        new Enquiry { Groups = [new Group { Name = "Lovelace family" }] },
        new Enquiry { TradeAgencyId = Guid.NewGuid() },
        new Enquiry { TradeAgentId = Guid.NewGuid() },
        new Enquiry { TradeAgency = "High Street Travel" },
        new Enquiry { TradeAgent = "Jo Hartley" }
    };

    [Theory]
    [MemberData(nameof(EnquiriesWithAParty))]
    public async Task CreateEnquiry_accepts_a_group_or_trade_reference_in_place_of_a_member(Enquiry enquiry)
    {
        _brand.Api.Respond = _ => FakeApi.Json(EnquiryId);

        Assert.Equal(EnquiryId, await _brand.Enquiries().CreateEnquiryAsync(enquiry));
    }

    [Fact]
    public async Task CreateEnquiry_without_member_group_or_trade_reference_throws_and_sends_nothing()
    {
        // Empty lists and a whitespace-only trade agency all count as no party.
        var enquiry = new Enquiry { Name = "Nobody's trip", Members = [], Groups = [], TradeAgency = " " };

        await Assert.ThrowsAsync<TProfileValidationException>(() => _brand.Enquiries().CreateEnquiryAsync(enquiry));

        // Sent includes sign-ins, so this shows validation fails before even the token is fetched.
        Assert.Empty(_brand.Api.Sent);
    }
}
