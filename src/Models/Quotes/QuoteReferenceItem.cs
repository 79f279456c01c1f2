/*
 * Holds a general id, name and description triple, used by QuoteLayout for its Options.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
public sealed class QuoteReferenceItem
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
}
