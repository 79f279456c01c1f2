namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// An airline a quote's flights can be booked with.
/// </summary>
public sealed class QuoteAirline
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public string? Code { get; set; }
    public string? LogoUrl { get; set; }
}
