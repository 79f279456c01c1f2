/*
 * Names a quote layout and lists its Options as QuoteReferenceItem entries of id, name and
 * description.
 */
using System.Collections.Generic;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
public sealed class QuoteLayout
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public List<QuoteReferenceItem>? Options { get; set; }
}
