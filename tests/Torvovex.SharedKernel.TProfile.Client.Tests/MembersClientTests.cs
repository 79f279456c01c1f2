/*
 * Exercises the members and team-members clients against a fake API, asserting for each call the
 * exact method, path and query string sent, the JSON body where there is one, and how the reply is
 * read back. Each test sets the reply first through Respond, then makes one call and checks the
 * single recorded request.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using Torvovex.SharedKernel.TProfile.Client.Models.Requests;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class MembersClientTests
{
    private static readonly Guid MemberId = Guid.Parse("9a1a3d68-c571-4a15-bcd3-24661a58d6ba");
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own FakeApi and an empty list of
    /// recorded calls.
    /// </summary>
    private readonly TestBrand _brand = new();

    [Fact]
    public async Task GetMembers_sends_the_filters_on_the_query_string_and_reads_the_page()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { members = new[] { new { id = MemberId, firstName = "Ada" } }, page = 2, totalCount = 21 });

        var results = await _brand.Members().GetMembersAsync(new MemberSearchRequest
        {
            Page = 2, FirstNameSearch = "Ada", Roles = ["Customer", "Lead Agent"], RestrictToAgent = false, TradeGroupId = "g1"
        });

        var call = Assert.Single(_brand.Api.Calls);
        // Only set filters appear, in the order shown; Roles repeats its key once per value, the
        // space is escaped as %20, a false RestrictToAgent is still sent, and the trade group key
        // is pinned in lower camel case.
        Assert.Equal(
            "GET /api/members?Page=2&FirstNameSearch=Ada&Roles=Customer&Roles=Lead%20Agent&RestrictToAgent=false&tradeGroupId=g1",
            call.ToString());
        Assert.Equal(MemberId, Assert.Single(results.Members!).Id);
        Assert.Equal((2, 21), (results.Page, results.TotalCount));
    }

    [Fact]
    public async Task GetMember_reads_the_member_by_id()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { id = MemberId, email = "ada@example.com" });

        var member = await _brand.Members().GetMemberAsync(MemberId);

        Assert.Equal($"GET /api/members/member/{MemberId}", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("ada@example.com", member.Email);
    }

    [Fact]
    public async Task SaveMember_puts_the_member_and_answers_its_id()
    {
        _brand.Api.Respond = _ => FakeApi.Json(MemberId);

        var id = await _brand.Members().SaveMemberAsync(new Member { FirstName = "Ada" });

        var call = Assert.Single(_brand.Api.Calls);
        Assert.Equal("PUT /api/members", call.ToString());
        // Properties left unset do not appear in the body, and names are written in camel case.
        Assert.Equal("""{"firstName":"Ada"}""", call.Body);
        Assert.Equal(MemberId, id);
    }

    [Fact]
    public async Task UpdateMemberDetail_posts_the_member_and_reads_it_back()
    {
        // Echoes the sent body back as the reply, so the address check shows the member came
        // through the write and the read unchanged.
        _brand.Api.Respond = sent => FakeApi.Text(sent.Body!);

        var member = await _brand.Members().UpdateMemberDetailAsync(new Member
        {
            Id = MemberId, Addresses = [new MemberAddress { AddressLine1 = "1 Quay Street", Postcode = "M3 3JE" }]
        });

        Assert.Equal("POST /api/members/update-member-detail", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("M3 3JE", Assert.Single(member.Addresses!).Postcode);
    }
}

public sealed class TeamMembersClientTests
{
    private readonly TestBrand _brand = new();

    [Fact]
    public async Task SearchTeamMembers_sends_the_filters_and_reads_the_page()
    {
        _brand.Api.Respond = _ => FakeApi.Json(new { members = new[] { new { firstName = "Sam", roles = new[] { "Agent" } } }, totalCount = 1 });

        var results = await _brand.TeamMembers().SearchTeamMembersAsync(new MemberSearchRequest { Role = "Agent", ItemsPerPage = 5 });

        // Only the two filters given are sent, which pins that unset members of the request stay
        // off the query string.
        Assert.Equal("GET /api/users/team-members?ItemsPerPage=5&Role=Agent", Assert.Single(_brand.Api.Calls).ToString());
        Assert.Equal("Sam", Assert.Single(results.Members!).FirstName);
    }

    [Fact]
    public async Task CreateTeamMember_posts_the_member_and_answers_its_id()
    {
        var id = Guid.NewGuid();
        _brand.Api.Respond = _ => FakeApi.Json(id);

        var created = await _brand.TeamMembers().CreateTeamMemberAsync(new Member { Email = "sam@brand-a.test" });

        var call = Assert.Single(_brand.Api.Calls);
        Assert.Equal("POST /api/users/create-team-member", call.ToString());
        Assert.Contains("sam@brand-a.test", call.Body);
        Assert.Equal(id, created);
    }
}
