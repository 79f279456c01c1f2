/*
 * Typed model for a single quote, grouping its dates, durations, passenger counts, price options,
 * itinerary, destinations, content blocks, agent and trade contacts, product settings and lookup
 * lists. Nested collections use the other quote model types such as QuoteDestination and
 * QuoteContentBlock. Sections typed as List<object> are given no shape, so with System.Text.Json's
 * default object handling their elements come through as JsonElement values. The class holds data
 * only; no property is computed from another.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// Typed view of a quote's public data. Fields are nullable because the payload may
/// omit them. Unknown fields are kept in <see cref="AdditionalData"/>.
/// </summary>
public sealed class QuoteDetail
{
    public Guid? Id { get; set; }
    public Guid? EnquiryId { get; set; }
    public string? Reference { get; set; }
    public string? ExternalId { get; set; }
    public string? ProductCode { get; set; }
    public string? Title { get; set; }
    public string? Overview { get; set; }
    public string? Component { get; set; }

    public string? LeadPassengerName { get; set; }

    /// <summary>
    /// The quote's own departure and return dates and the Enquiry pair are separate properties, and
    /// nothing here keeps them in step.
    /// </summary>
    public DateTimeOffset? DepartureDate { get; set; }
    public DateTimeOffset? ReturnDate { get; set; }
    public DateTimeOffset? EnquiryDepartureDate { get; set; }
    public DateTimeOffset? EnquiryReturnDate { get; set; }
    public DateTimeOffset? CreatedDate { get; set; }

    /// <summary>
    /// Manual nights and days and the Duration fields are independent nullable ints; none is
    /// derived from the dates here, so each holds only what the payload supplied.
    /// </summary>
    public int? ManualNights { get; set; }
    public int? ManualDays { get; set; }
    public int? Duration { get; set; }
    public int? DurationDays { get; set; }
    public int? DurationNights { get; set; }

    /// <summary>
    /// Passenger counts are nullable ints and PassengerCountDisplay is a separate string; no count
    /// or total is derived from the others here.
    /// </summary>
    public int? Adults { get; set; }
    public int? Children { get; set; }
    public int? Infants { get; set; }
    public string? PassengerCountDisplay { get; set; }

    public List<QuotePriceOption>? PriceOptions { get; set; }
    public List<QuoteItineraryItem>? Itinerary { get; set; }
    public List<QuoteDestination>? Destinations { get; set; }
    public List<QuoteContentBlock>? ContentBlocks { get; set; }
    public List<string>? WhatsIncluded { get; set; }
    public List<string>? WhatsNotIncluded { get; set; }

    /// <summary>
    /// These sections are object lists; under System.Text.Json's default handling each element
    /// arrives as a JsonElement, so reading them means inspecting the raw JSON.
    /// </summary>
    public List<object>? Documents { get; set; }
    public List<object>? Images { get; set; }
    public List<object>? Videos { get; set; }
    public List<object>? Ships { get; set; }
    public List<object>? Countries { get; set; }
    public List<object>? Comments { get; set; }
    public List<object>? DestinationContent { get; set; }
    public List<object>? Groups { get; set; }
    public List<object>? DefaultTerms { get; set; }

    public string? CustomTerms { get; set; }
    public List<object>? PrintDocumentTemplateIds { get; set; }

    public string? BannerImage { get; set; }
    public bool? DynamicImages { get; set; }
    public bool? DynamicBannerImage { get; set; }
    public string? TileUrl { get; set; }

    public bool? CanEdit { get; set; }
    public bool? DisableMap { get; set; }
    public bool? LockLayout { get; set; }
    public int? PriceDisplayType { get; set; }
    public bool? IncludePrintableDocumentOnEmails { get; set; }
    public string? LayoutId { get; set; }
    public string? CoreLayoutId { get; set; }
    public int? TemperatureUnit { get; set; }

    /// <summary>
    /// Currency symbol and code are separate strings, with no check that they match each other or
    /// an entry in AvailableCurrencies.
    /// </summary>
    public string? CurrencySymbol { get; set; }
    public string? CurrencyCode { get; set; }

    public string? AgentExternalId { get; set; }
    public string? AgentName { get; set; }
    public string? AgentEmail { get; set; }
    public string? AgentPhone { get; set; }
    public string? AgentPhoneSecondary { get; set; }
    public string? AgentBio { get; set; }
    public string? AgentImage { get; set; }
    public string? AgentNotes { get; set; }

    public string? Branch { get; set; }
    public string? TradeAgency { get; set; }
    public string? TradeGroup { get; set; }
    public string? TradeAgentName { get; set; }
    public string? TradeAgentEmail { get; set; }
    public string? TradeAgentPhone { get; set; }
    public string? TradeAgentPhoneSecondary { get; set; }
    public string? TradeAgentImage { get; set; }
    public string? TradeAgentBio { get; set; }

    public bool? IsProduct { get; set; }
    public string? ProductPriceText { get; set; }
    public string? ProductDateText { get; set; }
    public bool? ProductHidePrice { get; set; }
    public bool? ProductHideDate { get; set; }
    public List<object>? ProductCategories { get; set; }
    public List<object>? ProductMetaTags { get; set; }

    /// <summary>
    /// Lookup lists delivered alongside the quote; no link between a price option or itinerary item
    /// and its lookup entry is made here.
    /// </summary>
    public List<QuoteReferenceItem>? PriceTypes { get; set; }
    public List<QuoteReferenceItem>? LegTypes { get; set; }
    public List<QuoteReferenceItem>? RoomTypes { get; set; }
    public List<QuoteReferenceItem>? RoomBoardTypes { get; set; }
    public List<QuoteReferenceItem>? FlightClasses { get; set; }
    public List<QuoteProvider>? CruiseProviders { get; set; }
    public List<QuoteProvider>? HotelProviders { get; set; }
    public List<QuoteProvider>? DestinationProviders { get; set; }
    public List<QuoteAirline>? Airlines { get; set; }
    public List<QuoteLayout>? Layouts { get; set; }
    public List<QuoteCurrency>? AvailableCurrencies { get; set; }

    /// <summary>
    /// Anything the endpoint returned that doesn't have a matching property above.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement>? AdditionalData { get; set; }
}
