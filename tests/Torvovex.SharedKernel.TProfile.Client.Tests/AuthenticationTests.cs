using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Torvovex.SharedKernel.TProfile.Client.Authentication;
using Torvovex.SharedKernel.TProfile.Client.DependencyInjection;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;
using Torvovex.SharedKernel.TProfile.Client.Models.Members;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class AuthenticationTests
{
    [Fact]
    public async Task Token_is_signed_in_for_once_and_reused_until_it_expires()
    {
        var brand = new TestBrand();
        var members = brand.Members();

        await members.GetMemberAsync(Guid.NewGuid());
        await members.GetMemberAsync(Guid.NewGuid());

        Assert.Equal(1, brand.Api.SignIns);
        var signIn = brand.Api.Sent[0];
        Assert.Equal("POST /api/users/authenticate", signIn.ToString());
        Assert.Equal("""{"email":"api@brand-a.test","password":"secret"}""", signIn.Body);
        Assert.StartsWith("e30.", Assert.Single(brand.Api.Calls.Select(c => c.Token).Distinct()));
    }

    [Fact]
    public async Task Token_is_signed_in_for_again_once_its_expiry_less_the_skew_has_passed()
    {
        var brand = new TestBrand(("TokenExpirySkewSeconds", "120"));
        brand.Api.SignIn = n => FakeApi.Json(new { token = FakeApi.Jwt(DateTimeOffset.UtcNow.AddSeconds(90), n) });
        var members = brand.Members();

        await members.GetMemberAsync(Guid.NewGuid());
        await members.GetMemberAsync(Guid.NewGuid());

        Assert.Equal(2, brand.Api.SignIns);
        Assert.NotEqual(brand.Api.Calls[0].Token, brand.Api.Calls[1].Token);
    }

    [Theory]
    [InlineData(HttpStatusCode.Unauthorized)]
    [InlineData(HttpStatusCode.Forbidden)]
    public async Task Rejected_request_is_retried_once_with_a_fresh_token_and_the_same_body(HttpStatusCode rejection)
    {
        var brand = new TestBrand();
        var id = Guid.NewGuid();
        brand.Api.Respond = sent => brand.Api.Calls.Count == 1 ? FakeApi.Text("", rejection) : FakeApi.Json(id);

        var saved = await brand.Members().SaveMemberAsync(new Member { FirstName = "Ada" });

        Assert.Equal(id, saved);
        Assert.Equal(2, brand.Api.SignIns);
        var (first, retry) = (brand.Api.Calls[0], brand.Api.Calls[1]);
        Assert.Equal((first.ToString(), first.Body), (retry.ToString(), retry.Body));
        Assert.NotEqual(first.Token, retry.Token);
    }

    [Fact]
    public async Task Rejected_retry_is_not_retried_again()
    {
        var brand = new TestBrand();
        brand.Api.Respond = _ => FakeApi.Text("denied", HttpStatusCode.Forbidden);

        var error = await Assert.ThrowsAsync<TProfileApiException>(() => brand.Members().GetMemberAsync(Guid.NewGuid()));

        Assert.Equal(HttpStatusCode.Forbidden, error.StatusCode);
        Assert.Equal((2, 2), (brand.Api.SignIns, brand.Api.Calls.Count));
    }

    public static TheoryData<string, Func<int, HttpResponseMessage>> FailedSignIns() => new()
    {
        { "status 401", _ => FakeApi.Text("bad login", HttpStatusCode.Unauthorized) },
        { "two-factor", _ => FakeApi.Json(new { requiresTwoFactorAuthentication = true, token = "t" }) },
        { "no token", _ => FakeApi.Json(new { token = "" }) }
    };

    [Theory]
    [MemberData(nameof(FailedSignIns))]
    public async Task Failed_sign_in_throws_an_authentication_exception(string _, Func<int, HttpResponseMessage> signIn)
    {
        var brand = new TestBrand();
        brand.Api.SignIn = signIn;

        await Assert.ThrowsAsync<TProfileAuthenticationException>(() => brand.Members().GetMemberAsync(Guid.NewGuid()));

        Assert.Empty(brand.Api.Calls);
    }

    [Fact]
    public async Task Sign_in_without_credentials_throws_an_authentication_exception()
    {
        var brand = new TestBrand();
        var provider = new TProfileTokenProvider(
            brand.Services.GetRequiredService<IHttpClientFactory>(), TProfileHttpClientNames.AuthForBrand("BrandA"), "api@brand-a.test", " ");

        await Assert.ThrowsAsync<TProfileAuthenticationException>(() => provider.GetTokenAsync());

        Assert.Empty(brand.Api.Sent);
    }
}
