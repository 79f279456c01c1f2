using Torvovex.SharedKernel.TProfile.Client.Exceptions;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class JsonTests
{
    private readonly TestBrand _brand = new();

    [Fact]
    public async Task Dates_land_on_Europe_London_unless_they_carry_an_offset_and_lenient_ints_are_read()
    {
        _brand.Api.Respond = _ => FakeApi.Text("""
            {
              "departureDate": "14/07/2026",
              "returnDate": "21/01/2027 18:30",
              "lastActionDate": "01/08/2026 09:15:30",
              "isoDepartureDate": "2026-07-14T10:00:00-04:00",
              "isoReturnDate": "2027-01-21T18:30:00",
              "adults": "2",
              "children": 3.0,
              "infants": null
            }
            """);

        var enquiry = await _brand.Enquiries().GetEnquiryAsync(Guid.NewGuid());

        // Dates with no offset are read as Europe/London time: 14 July is in summer time, so
        // +01:00, while 21 January is not, so +00:00.
        Assert.Equal(new DateTimeOffset(2026, 7, 14, 0, 0, 0, TimeSpan.FromHours(1)), enquiry.DepartureDate);
        Assert.Equal(TimeSpan.FromHours(1), enquiry.DepartureDate!.Value.Offset);
        Assert.Equal(new DateTimeOffset(2027, 1, 21, 18, 30, 0, TimeSpan.Zero), enquiry.ReturnDate);
        Assert.Equal(TimeSpan.Zero, enquiry.ReturnDate!.Value.Offset);
        Assert.Equal(new DateTimeOffset(2026, 8, 1, 9, 15, 30, TimeSpan.FromHours(1)), enquiry.LastActionDate);
        // An ISO date keeps its own offset, -04:00 here, instead of being moved to London.
        Assert.Equal(TimeSpan.FromHours(-4), enquiry.IsoDepartureDate!.Value.Offset);
        Assert.Equal(new DateTimeOffset(2026, 7, 14, 10, 0, 0, TimeSpan.FromHours(-4)), enquiry.IsoDepartureDate);
        Assert.Equal(TimeSpan.Zero, enquiry.IsoReturnDate!.Value.Offset);
        // A quoted "2" and 3.0 both read as whole ints, and null stays null.
        Assert.Equal((2, 3, (int?)null), (enquiry.Adults, enquiry.Children, enquiry.Infants));
    }

    /// <summary>
    /// 2.5 is not whole, "two" and true are not numbers, and 32/13 is no day and month, so each
    /// must fail as a serialization error.
    /// </summary>
    [Theory]
    [InlineData("""{"adults": 2.5}""")]
    [InlineData("""{"adults": "two"}""")]
    [InlineData("""{"adults": true}""")]
    [InlineData("""{"departureDate": "32/13/2026"}""")]
    public async Task Non_whole_or_non_number_int_or_unreadable_date_fails(string body)
    {
        _brand.Api.Respond = _ => FakeApi.Text(body);

        await Assert.ThrowsAsync<TProfileSerializationException>(() => _brand.Enquiries().GetEnquiryAsync(Guid.NewGuid()));
    }
}
