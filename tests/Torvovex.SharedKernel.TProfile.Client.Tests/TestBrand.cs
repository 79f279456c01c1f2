/*
 * Stands in for the TProfile API inside the real dependency-injection setup: TestBrand registers
 * the library from in-memory settings and points BrandA's data and auth HTTP clients at one
 * FakeApi, which records each request as a SentRequest and answers sign-ins with a generated token
 * and all else through the test's Respond. Tests set Respond, build a client from TestBrand, call
 * it, then read Sent or Calls.
 */
using System.Buffers.Text;
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Torvovex.SharedKernel.TProfile.Client.DependencyInjection;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

/// <summary>
/// A request as it reached the wire: its method, URI, body and bearer token.
/// </summary>
internal sealed record SentRequest(string Method, Uri Uri, string? Body, string? Token)
{
    public string Path => Uri.AbsolutePath;

    /// <summary>
    /// Leaves out scheme and host, so tests compare method, path and query only.
    /// </summary>
    public override string ToString() => $"{Method} {Uri.PathAndQuery}";
}

/// <summary>
/// Answers a brand's HTTP calls in place of the TProfile API: records every request, answers sign-in with a JWT-shaped
/// token, and everything else from the test's <see cref="Respond"/>.
/// </summary>
internal sealed class FakeApi : HttpMessageHandler
{
    private const string SignInPath = "/api/users/authenticate";

    public List<SentRequest> Sent { get; } = [];

    public List<SentRequest> Calls => Sent.Where(r => r.Path != SignInPath).ToList();

    public int SignIns => Sent.Count(r => r.Path == SignInPath);

    /// <summary>
    /// Receives the sign-in count including the current one, so the first sign-in gets 1 and each
    /// token differs.
    /// </summary>
    public Func<int, HttpResponseMessage> SignIn { get; set; } = n => Json(new { token = Jwt(DateTimeOffset.UtcNow.AddHours(1), n) });

    public Func<SentRequest, HttpResponseMessage> Respond { get; set; } = _ => Json(new { });

    public static HttpResponseMessage Json(object body) => Text(JsonSerializer.Serialize(body, JsonSerializerOptions.Web));

    public static HttpResponseMessage Text(string body, HttpStatusCode status = HttpStatusCode.OK) =>
        new(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };

    public static string Jwt(DateTimeOffset expiry, int number) =>
        "e30." + Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new { exp = expiry.ToUnixTimeSeconds(), n = number })) + ".sig";

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        // The bearer token is taken from the Authorization header's parameter, and is null when no
        // such header was set.
        var sent = new SentRequest(request.Method.Method, request.RequestUri!, body, request.Headers.Authorization?.Parameter);
        Sent.Add(sent);
        // Recording happens before answering, so SignIns and Calls already include this request
        // when the reply is built.
        var response = sent.Path == SignInPath ? SignIn(SignIns) : Respond(sent);
        // Links the reply to its request, as code reading RequestMessage from a response would
        // expect.
        response.RequestMessage = request;
        return response;
    }
}

/// <summary>
/// The library registered as an application registers it, with BrandA's HTTP answered by <see cref="Api"/>.
/// </summary>
internal sealed class TestBrand
{
    public TestBrand(params (string Key, string? Value)[] settings)
    {
        var values = new Dictionary<string, string?>
        {
            ["APIURLs:TProfile:Brands:BrandA:Base"] = "https://brand-a.test/",
            ["APIURLs:TProfile:Brands:BrandA:Email"] = "api@brand-a.test",
            ["APIURLs:TProfile:Brands:BrandA:Password"] = "secret",
            ["APIURLs:TProfile:Brands:BrandB:Base"] = "https://brand-b.test/"
        };
        foreach (var (key, value) in settings)
        {
            // Keys are given relative to the TProfile section and overwrite the defaults, so a
            // test can change or null out a brand setting.
            values["APIURLs:TProfile:" + key] = value;
        }

        var services = new ServiceCollection()
            .AddTProfileBrandClients(new ConfigurationBuilder().AddInMemoryCollection(values).Build());
        // Only BrandA's two named clients are given Api as their primary handler, so its sign-ins
        // and data calls land in the same Sent list.
        services.AddHttpClient(TProfileHttpClientNames.ForBrand("BrandA")).ConfigurePrimaryHttpMessageHandler(() => Api);
        services.AddHttpClient(TProfileHttpClientNames.AuthForBrand("BrandA")).ConfigurePrimaryHttpMessageHandler(() => Api);
        Services = services.BuildServiceProvider();
    }

    public FakeApi Api { get; } = new();

    public ServiceProvider Services { get; }

    public ITProfileHttpClientProvider Provider => Services.GetRequiredService<ITProfileHttpClientProvider>();

    public MembersClient Members(int retryCount = 0) => new(Provider.ForBrand("BrandA"), NullLogger<MembersClient>.Instance, retryCount);

    public TeamMembersClient TeamMembers(int retryCount = 0) => new(Provider.ForBrand("BrandA"), NullLogger<TeamMembersClient>.Instance, retryCount);

    public EnquiriesClient Enquiries() => new(Provider.ForBrand("BrandA"), NullLogger<EnquiriesClient>.Instance, 0);

    public QuotesClient Quotes() => new(Provider.ForBrand("BrandA"), NullLogger<QuotesClient>.Instance, 0);
}
