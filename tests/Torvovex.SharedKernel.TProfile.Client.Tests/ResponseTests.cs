/*
 * Checks how the client handles failed and odd replies: which statuses and connection failures are
 * retried and how many times, what a TProfileApiException carries, that a create is not resent
 * after a server error or a failed connection, and how bodies and id answers are parsed.
 */
using System.Net;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Models.Members;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class ResponseTests
{
    private readonly TestBrand _brand = new();

    [Theory]
    [InlineData(HttpStatusCode.InternalServerError, 3)]
    [InlineData(HttpStatusCode.RequestTimeout, 3)]
    [InlineData(HttpStatusCode.TooManyRequests, 3)]
    [InlineData(HttpStatusCode.NotFound, 1)]
    public async Task Non_success_is_retried_only_when_transient_then_throws_with_the_request(HttpStatusCode status, int attempts)
    {
        var id = Guid.NewGuid();
        _brand.Api.Respond = _ => FakeApi.Text("no luck", status);

        var error = await Assert.ThrowsAsync<TProfileApiException>(() => _brand.Members(retryCount: 2).GetMemberAsync(id));

        Assert.Equal(attempts, _brand.Api.Calls.Count);
        Assert.Equal(status, error.StatusCode);
        Assert.Equal("no luck", error.ResponseBody);
        Assert.Equal("GET", error.RequestMethod);
        // The URI is the full one, base address included.
        Assert.Equal($"https://brand-a.test/api/members/member/{id}", error.RequestUri);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task Transient_status_or_failed_connection_is_retried_until_it_succeeds(bool connectionFails)
    {
        // The current request is already recorded when Respond runs, so the first data call sees a
        // count of 1 and fails, and the second sees 2 and succeeds.
        _brand.Api.Respond = _ => _brand.Api.Calls.Count > 1
            ? FakeApi.Json(new { firstName = "Ada" })
            : connectionFails ? throw new HttpRequestException("refused") : FakeApi.Text("", HttpStatusCode.ServiceUnavailable);

        var member = await _brand.Members(retryCount: 1).GetMemberAsync(Guid.NewGuid());

        Assert.Equal("Ada", member.FirstName);
        Assert.Equal(2, _brand.Api.Calls.Count);
    }

    [Theory]
    [InlineData(HttpStatusCode.InternalServerError, 1)]
    [InlineData(HttpStatusCode.TooManyRequests, 3)]
    [InlineData(null, 1)]
    public async Task Create_is_not_resent_after_a_server_error_or_failed_connection(HttpStatusCode? status, int attempts)
    {
        // For a POST create, 500 and a dropped connection give a single attempt while 429 is still
        // retried to 3; any exception type satisfies the check.
        _brand.Api.Respond = _ => status is { } code ? FakeApi.Text("", code) : throw new HttpRequestException("reset");

        await Assert.ThrowsAnyAsync<Exception>(() => _brand.TeamMembers(retryCount: 2).CreateTeamMemberAsync(new Member()));

        Assert.Equal(attempts, _brand.Api.Calls.Count);
    }

    [Theory]
    [InlineData("")]
    [InlineData("{\"firstName\":")]
    [InlineData("null")]
    public async Task Empty_malformed_or_null_body_throws_a_serialization_exception(string body)
    {
        _brand.Api.Respond = _ => FakeApi.Text(body);

        await Assert.ThrowsAsync<TProfileSerializationException>(() => _brand.Members().GetMemberAsync(Guid.NewGuid()));
    }

    [Theory]
    [InlineData("\"9a1a3d68-c571-4a15-bcd3-24661a58d6ba\"")]
    [InlineData(" 9a1a3d68-c571-4a15-bcd3-24661a58d6ba\n")]
    public async Task Id_answer_is_read_quoted_or_bare(string body)
    {
        // An id reply is accepted as a quoted JSON string or as bare text with surrounding
        // whitespace.
        _brand.Api.Respond = _ => FakeApi.Text(body);

        Assert.Equal(Guid.Parse("9a1a3d68-c571-4a15-bcd3-24661a58d6ba"), await _brand.Members().SaveMemberAsync(new Member()));
    }

    [Fact]
    public async Task Id_answer_that_is_not_an_id_throws_a_serialization_exception()
    {
        // A JSON object holding an id is not accepted as an id answer.
        _brand.Api.Respond = _ => FakeApi.Text("{\"id\":\"9a1a3d68-c571-4a15-bcd3-24661a58d6ba\"}");

        await Assert.ThrowsAsync<TProfileSerializationException>(() => _brand.Members().SaveMemberAsync(new Member()));
    }
}
