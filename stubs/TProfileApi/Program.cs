// Stand-in for the TProfile CRM API, which can't be had here. It serves only the endpoints that the library's clients
// call, accepts the one login held in its appsettings.json, and keeps its data in memory for as long as it runs.
// Start one process per brand: dotnet run --project stubs/TProfileApi -- --urls http://127.0.0.1:5080
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Primitives;
using Torvovex.SharedKernel.TProfile.Client.Models.Authentication;
using Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull);
var app = builder.Build();

var email = app.Configuration["Email"];
var password = app.Configuration["Password"];
var tokenLifetime = TimeSpan.FromSeconds(app.Configuration.GetValue("TokenLifetimeSeconds", 3600));
var feedback = app.Configuration.GetSection("Feedback").Get<List<QuoteFeedback>>() ?? [];
var signingKey = RandomNumberGenerator.GetBytes(32);
var tokens = new ConcurrentDictionary<string, DateTimeOffset>();
var members = new ConcurrentDictionary<Guid, Member>();
var teamMembers = new ConcurrentDictionary<Guid, Member>();
var enquiries = new ConcurrentDictionary<Guid, Enquiry>();
var quotes = new ConcurrentDictionary<Guid, QuoteDetail>();
var lastReference = 0;

// Every endpoint but sign-in needs a token that this stand-in issued and that has not expired.
app.Use(async (context, next) =>
{
    var header = context.Request.Headers.Authorization.ToString();
    var token = header.StartsWith("Bearer ", StringComparison.Ordinal) ? header["Bearer ".Length..] : string.Empty;
    if (context.Request.Path != "/api/users/authenticate"
        && !(tokens.TryGetValue(token, out var expiry) && expiry > DateTimeOffset.UtcNow))
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }

    await next(context);
});

app.MapPost("api/users/authenticate", (LoginRequest login) =>
{
    if (string.IsNullOrEmpty(email) || login.Email != email || login.Password != password)
    {
        return Results.Unauthorized();
    }

    var expiry = DateTimeOffset.UtcNow.Add(tokenLifetime);
    var header = Base64Url.EncodeToString("""{"alg":"HS256","typ":"JWT"}"""u8);
    var payload = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(
        new { sub = login.Email, jti = Guid.NewGuid(), exp = expiry.ToUnixTimeSeconds() }));
    var signature = Base64Url.EncodeToString(HMACSHA256.HashData(signingKey, Encoding.ASCII.GetBytes($"{header}.{payload}")));
    var token = $"{header}.{payload}.{signature}";
    tokens[token] = expiry;
    return Results.Ok(new LoginResponse { Username = login.Email, Token = token });
});

app.MapPut("api/members", (Member member) =>
{
    member.Id ??= Guid.NewGuid();
    member.CreatedDate ??= DateTimeOffset.UtcNow.ToString("O");
    members[member.Id.Value] = member;
    return Results.Ok(member.Id);
});

app.MapGet("api/members/member/{id:guid}", (Guid id) =>
    members.TryGetValue(id, out var member) ? Results.Ok(member) : Results.NotFound());

app.MapGet("api/members", (HttpRequest request) => SearchMembers(members.Values, request.Query));

app.MapPost("api/members/update-member-detail", (Member member) =>
{
    if (member.Id is not { } id || !members.TryGetValue(id, out var stored))
    {
        return Results.NotFound();
    }

    stored.Addresses = member.Addresses;
    stored.ContactDetails = member.ContactDetails;
    stored.CustomProperties = member.CustomProperties;
    return Results.Ok(stored);
});

app.MapGet("api/users/team-members", (HttpRequest request) => SearchMembers(teamMembers.Values, request.Query));

app.MapPost("api/users/create-team-member", (Member member) =>
{
    member.Id = Guid.NewGuid();
    member.CreatedDate = DateTimeOffset.UtcNow.ToString("O");
    teamMembers[member.Id.Value] = member;
    return Results.Ok(member.Id);
});

app.MapPost("api/enquiries", (Enquiry enquiry) =>
{
    enquiry.Id = Guid.NewGuid();
    enquiry.CreatedIsoDate = DateTimeOffset.UtcNow;
    enquiry.CreatedDate = enquiry.CreatedIsoDate.Value.ToString("O");
    enquiries[enquiry.Id.Value] = enquiry;
    return Results.Ok(enquiry.Id);
});

app.MapGet("api/enquiries/enquiry/{id:guid}", (Guid id) =>
    enquiries.TryGetValue(id, out var enquiry) ? Results.Ok(enquiry) : Results.NotFound());

app.MapGet("api/enquiries", (HttpRequest request) =>
{
    var (items, page, totalPages, itemsPerPage, totalCount) = PageOf(
        enquiries.Values.OrderBy(e => e.CreatedIsoDate).Where(e => ListMatches(
            request.Query, e.StatusId, e.AgentId, MemberIds(e), e.CreatedIsoDate, e.Name, e.FriendlyName, e.ExternalId)),
        request.Query);
    return new EnquiryResults
    {
        Enquiries = items, Page = page, TotalPages = totalPages, ItemsPerPage = itemsPerPage, TotalCount = totalCount
    };
});

app.MapGet("api/enquiries/{enquiryId:guid}/quotes", (Guid enquiryId) =>
    quotes.Values.Where(q => q.EnquiryId == enquiryId).OrderBy(q => q.CreatedDate).Select(Summarize).ToList());

app.MapPost("api/quotes/{enquiryId:guid}/create-from-scratch/{priceDisplayType:int}/{enableMap:int}",
    (Guid enquiryId, int priceDisplayType, int enableMap, int? layoutId) =>
    {
        if (!enquiries.TryGetValue(enquiryId, out var enquiry))
        {
            return Results.NotFound();
        }

        var quote = new QuoteDetail
        {
            Id = Guid.NewGuid(),
            EnquiryId = enquiryId,
            Reference = NextReference(),
            Title = enquiry.Name,
            DepartureDate = enquiry.DepartureDate,
            ReturnDate = enquiry.ReturnDate,
            Adults = enquiry.Adults,
            Children = enquiry.Children,
            Infants = enquiry.Infants,
            CreatedDate = DateTimeOffset.UtcNow,
            PriceDisplayType = priceDisplayType,
            DisableMap = enableMap == 0,
            LayoutId = layoutId?.ToString(CultureInfo.InvariantCulture),
            PriceOptions = []
        };
        quotes[quote.Id.Value] = quote;
        return Results.Ok(quote.Id);
    });

app.MapPost("api/quotes/{enquiryId:guid}/create-from-reference/{reference}", (Guid enquiryId, string reference, DateOnly startDate) =>
{
    var source = quotes.Values.FirstOrDefault(q => q.Reference == reference);
    if (source is null || !enquiries.ContainsKey(enquiryId))
    {
        return Results.NotFound();
    }

    var quote = Copy(source);
    quote.Id = Guid.NewGuid();
    quote.EnquiryId = enquiryId;
    quote.Reference = NextReference();
    quote.CreatedDate = DateTimeOffset.UtcNow;
    quote.DepartureDate = new DateTimeOffset(startDate.ToDateTime(TimeOnly.MinValue), TimeSpan.Zero);
    quote.ReturnDate = quote.DepartureDate + (source.ReturnDate - source.DepartureDate);
    quotes[quote.Id.Value] = quote;
    return Results.Ok(quote.Id);
});

app.MapGet("api/quotes", (HttpRequest request) =>
{
    var (items, page, totalPages, itemsPerPage, totalCount) = PageOf(
        quotes.Values.OrderBy(q => q.CreatedDate).Where(q =>
        {
            var enquiry = enquiries.GetValueOrDefault(q.EnquiryId ?? Guid.Empty);
            return ListMatches(request.Query, null, enquiry?.AgentId, enquiry is null ? [] : MemberIds(enquiry),
                q.CreatedDate, q.Title, q.Reference, q.ExternalId);
        }).Select(Summarize),
        request.Query);
    return new QuoteResults
    {
        Quotes = items, Page = page, TotalPages = totalPages, ItemsPerPage = itemsPerPage, TotalCount = totalCount
    };
});

app.MapGet("api/quotes/feedback", (HttpRequest request) =>
{
    var (items, page, totalPages, itemsPerPage, totalCount) = PageOf(
        feedback.Where(f => ListMatches(
            request.Query, null, null, [], f.Created, f.QuoteReference, f.Response, f.MoreInformation, f.Agent)),
        request.Query);
    return new QuoteFeedbackResults
    {
        Feedback = items, Page = page, TotalPages = totalPages, ItemsPerPage = itemsPerPage, TotalCount = totalCount
    };
});

app.MapGet("api/quotes/{id:guid}", (Guid id, bool? includePriceDetails) =>
{
    if (!quotes.TryGetValue(id, out var stored))
    {
        return Results.NotFound();
    }

    var quote = Copy(stored);
    if (includePriceDetails == false)
    {
        quote.PriceOptions?.ForEach(option => option.PriceDetails = null);
    }

    return Results.Ok(quote);
});

app.Run();

string NextReference() => $"Q{Interlocked.Increment(ref lastReference):D5}";

static QuoteDetail Copy(QuoteDetail quote) => JsonSerializer.Deserialize<QuoteDetail>(JsonSerializer.Serialize(quote))!;

static List<Guid?> MemberIds(Enquiry enquiry) =>
    (enquiry.Members ?? []).Select(m => m.Id).Append(enquiry.LeadMember?.Id).ToList();

static QuoteSummary Summarize(QuoteDetail quote) => new()
{
    Id = quote.Id,
    EnquiryId = quote.EnquiryId,
    Title = quote.Title!,
    Reference = quote.Reference!,
    ExternalId = quote.ExternalId!,
    Created = quote.CreatedDate,
    DepartureDate = quote.DepartureDate,
    ReturnDate = quote.ReturnDate,
    Adults = quote.Adults,
    Children = quote.Children,
    Infants = quote.Infants,
    PriceDisplayType = quote.PriceDisplayType
};

static MemberResults SearchMembers(IEnumerable<Member> store, IQueryCollection query)
{
    var matches = store.Where(m =>
        Contains(m.FirstName, query["FirstNameSearch"])
        && Contains(m.LastName, query["LastNameSearch"])
        && Contains(m.Email, query["EmailSearch"])
        && (StringValues.IsNullOrEmpty(query["ExternalId"]) || m.ExternalId == query["ExternalId"])
        && (StringValues.IsNullOrEmpty(query["SearchText"])
            || new[] { m.FirstName, m.LastName, m.FullName, m.Email, m.ExternalId }.Any(v => Contains(v, query["SearchText"])))
        && (StringValues.IsNullOrEmpty(query["Role"]) || m.Roles?.Contains(query["Role"].ToString()) == true)
        && (query["Roles"].Count == 0 || query["Roles"].Any(r => m.Roles?.Contains(r!) == true)));
    var (items, page, totalPages, itemsPerPage, totalCount) = PageOf(matches.OrderBy(m => m.CreatedDate), query);
    return new MemberResults
    {
        Members = items, Page = page, TotalPages = totalPages, ItemsPerPage = itemsPerPage, TotalCount = totalCount
    };
}

static bool Contains(string? value, StringValues search) =>
    StringValues.IsNullOrEmpty(search) || value?.Contains(search.ToString(), StringComparison.OrdinalIgnoreCase) == true;

static bool ListMatches(
    IQueryCollection query, int? statusId, Guid? agentId, List<Guid?> memberIds, DateTimeOffset? created, params string?[] texts)
{
    var culture = CultureInfo.GetCultureInfo("en-GB");
    return (!int.TryParse(query["StatusId"], out var status) || status == statusId)
           && (!Guid.TryParse(query["AgentId"], out var agent) || agent == agentId)
           && (!Guid.TryParse(query["MemberId"], out var member) || memberIds.Contains(member))
           && (StringValues.IsNullOrEmpty(query["SearchText"]) || texts.Any(t => Contains(t, query["SearchText"])))
           && (!DateTimeOffset.TryParse(query["CreatedDateStart"], culture, out var start) || created >= start)
           && (!DateTimeOffset.TryParse(query["CreatedDateEnd"], culture, out var end) || created <= end);
}

static (List<T> Items, int Page, int TotalPages, int ItemsPerPage, int TotalCount) PageOf<T>(
    IEnumerable<T> items, IQueryCollection query)
{
    var all = items.ToList();
    var page = int.TryParse(query["Page"], out var p) && p > 0 ? p : 1;
    var size = int.TryParse(query["ItemsPerPage"], out var s) && s > 0 ? s : 20;
    return (all.Skip((page - 1) * size).Take(size).ToList(), page, (all.Count + size - 1) / size, size, all.Count);
}
