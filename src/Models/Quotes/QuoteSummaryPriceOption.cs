/*
 * Reduces a price option to its id, name and description with no price fields; QuoteSummary lists
 * these in PriceOptions.
 */
using System;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
public sealed class QuoteSummaryPriceOption
{
    public Guid? Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
