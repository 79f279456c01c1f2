namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// A currency a quote can be priced in.
/// </summary>
public sealed class QuoteCurrency
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public string? Code { get; set; }
    public string? Symbol { get; set; }
}
