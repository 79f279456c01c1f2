namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// A cruise, hotel or destination provider a quote can draw on.
/// </summary>
public sealed class QuoteProvider
{
    public string? Id { get; set; }
    public string? Name { get; set; }
}
