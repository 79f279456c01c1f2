/*
 * Holds one content block of a quote, keyed by QuoteId and a string BlockId, with a numeric Type
 * and a text Value.
 */
using System;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
public sealed class QuoteContentBlock
{
    public Guid? Id { get; set; }
    public Guid? QuoteId { get; set; }
    public string BlockId { get; set; }
    public int? Type { get; set; }
    public string Value { get; set; }
}
