/*
 * Gives a list-level view of a quote: its status, prices, travel dates, party size and the people
 * and organisations behind it, without the full quote content. Its price options appear only as
 * QuoteSummaryPriceOption entries of id, name and description.
 */
using System;
using System.Collections.Generic;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;
public sealed class QuoteSummary
{
    public Guid? Id { get; set; }
    public Guid? EnquiryId { get; set; }
    public string Title { get; set; }
    public DateTimeOffset? Created { get; set; }
    public DateTimeOffset? Modified { get; set; }
    public string MostRecentFeedback { get; set; }
    public string Status { get; set; }
    public int? QuoteStatus { get; set; }
    public string Reference { get; set; }
    public List<QuoteSummaryPriceOption> PriceOptions { get; set; } 
    /// <summary>
    /// CustomerSelectedOptionId and BookedOptionId are plain ids; nothing here checks that they
    /// match the Id of an entry in PriceOptions.
    /// </summary>
    public Guid? CustomerSelectedOptionId { get; set; }
    public Guid? BookedOptionId { get; set; }
    public string AgentNotes { get; set; }
    public int? ViewCount { get; set; }
    /// <summary>
    /// CheapestPrice and MostExpensivePrice are stored values, since PriceOptions carries no prices
    /// they could be derived from.
    /// </summary>
    public decimal? CheapestPrice { get; set; }
    public decimal? MostExpensivePrice { get; set; }
    public DateTimeOffset? ReturnDate { get; set; }
    public DateTimeOffset? DepartureDate { get; set; }
    public string HeroImage { get; set; }
    public string BannerImage { get; set; }
    public int? Adults { get; set; }
    public int? Children { get; set; }
    public int? Infants { get; set; }
    /// <summary>
    /// DepartureDateDisplay, ReturnDateDisplay and GuestsDisplay are strings kept apart from the
    /// DateTimeOffset dates and the Adults, Children and Infants counts, so updating one side
    /// leaves the other unchanged.
    /// </summary>
    public string DepartureDateDisplay { get; set; }
    public string ReturnDateDisplay { get; set; }
    public string CustomerName { get; set; }
    public string Brand { get; set; }
    public string Branch { get; set; }
    public string TradeAgency { get; set; }
    public string TradeAgent { get; set; }
    public List<string> UserGroups { get; set; }
    public int? PriceDisplayType { get; set; }
    public string LayoutName { get; set; }
    public string AgentName { get; set; }
    public string Url { get; set; }
    public string CustomerStatus { get; set; }
    public string GuestsDisplay { get; set; }
    public int? Days { get; set; }
    public int? Nights { get; set; }
    public string ExternalId { get; set; }
}
