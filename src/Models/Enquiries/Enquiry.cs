/*
 * Holds one enquiry record as a sealed, mutable set of nullable auto-properties with no behaviour
 * of its own, so a JSON payload that omits a field leaves it null rather than failing. Nested
 * shapes come from sibling model namespaces, such as EnquiryMember for the members and the lead
 * member, Group, MemberContactPreference, MemberAddress, ContentItem and CustomPropertyItem. When
 * read with System.Text.Json, properties the class does not declare are kept in AdditionalData, so
 * a read-then-write round trip keeps fields the model does not know about.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Common;
using Torvovex.SharedKernel.TProfile.Client.Models.Groups;
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;

public sealed class Enquiry
{
    public Guid? Id { get; set; }
    public string? ExternalId { get; set; }
    public string? FriendlyName { get; set; }
    public string? Name { get; set; }
    /// <summary>
    /// DepartureDate and ReturnDate and the Iso-prefixed pair below them are separate properties of
    /// the same type, and nothing here keeps the two pairs in step.
    /// </summary>
    public DateTimeOffset? DepartureDate { get; set; }
    public DateTimeOffset? ReturnDate { get; set; }
    public DateTimeOffset? IsoDepartureDate { get; set; }
    public DateTimeOffset? IsoReturnDate { get; set; }
    /// <summary>
    /// DepartureDaysRemaining, and DaysFromCreation further down, are stored counts rather than
    /// values computed from the dates, so they show only what was last assigned or deserialized.
    /// </summary>
    public int? DepartureDaysRemaining { get; set; }
    public DateTimeOffset? FlexibleDepartureStartDate { get; set; }
    public DateTimeOffset? FlexibleDepartureEndDate { get; set; }
    /// <summary>
    /// Adults, Children, Infants, GuestCount and AddedGuestCount are independent counts; the class
    /// does not check that GuestCount equals their sum, nor that ChildrensAges has one entry per
    /// child.
    /// </summary>
    public int? Adults { get; set; }
    public int? Children { get; set; }
    public int? Infants { get; set; }
    public int? GuestCount { get; set; }
    public int? AddedGuestCount { get; set; }
    public List<int>? ChildrensAges { get; set; }
    /// <summary>
    /// Days, Nights and Duration are also stored side by side with no derivation, so a pair such as
    /// Days 8 and Nights 7 is not enforced.
    /// </summary>
    public int? Days { get; set; }
    public int? Nights { get; set; }
    public int? Duration { get; set; }
    public decimal? Budget { get; set; }
    public string? MoreInfo { get; set; }
    /// <summary>
    /// Several lookups appear as a display string next to an int id, such as Status with StatusId
    /// or EnquiryType with EnquiryTypeId, and each half is set on its own.
    /// </summary>
    public string? Status { get; set; }
    public string? StatusColour { get; set; }
    public int? StatusId { get; set; }
    public string? EnquiryType { get; set; }
    public int? EnquiryTypeId { get; set; }
    public string? EnquiryCategory { get; set; }
    public int? EnquiryCategoryId { get; set; }
    public string? EnquirySource { get; set; }
    public int? EnquirySourceId { get; set; }
    public string? EnquirySourceCode { get; set; }
    public List<string>? UserGroups { get; set; }
    public string? Agent { get; set; }
    public Guid? AgentId { get; set; }
    public string? LastActionBy { get; set; }
    public DateTimeOffset? LastActionDate { get; set; }
    public List<EnquiryMember>? Members { get; set; }
    public List<EnquiryGuest>? Guests { get; set; }
    public EnquiryMember? LeadMember { get; set; }
    public List<Group>? Groups { get; set; }
    public List<MemberContactPreference>? Preferences { get; set; }
    public MemberAddress? Address { get; set; }
    public List<ContentItem>? Destinations { get; set; }
    public List<ContentItem>? DepartureAirports { get; set; }
    public List<ContentItem>? Hotels { get; set; }
    public List<string>? Suppliers { get; set; }
    public List<string>? CruiseRegions { get; set; }
    public List<string>? CruiseOperators { get; set; }
    public List<string>? CruiseDeparturePorts { get; set; }
    public List<string>? CruiseShips { get; set; }
    public List<string>? Cruises { get; set; }
    public List<string>? CruiseTypes { get; set; }
    public int? NumberOfHotelRooms { get; set; }
    public int? NumberOfCruiseCabins { get; set; }
    public string? Brand { get; set; }
    public string? BrandFaviconUrl { get; set; }
    public Guid? BrandId { get; set; }
    public Guid? BranchId { get; set; }
    public string? Branch { get; set; }
    public string? BannerUrl { get; set; }
    public string? TileUrl { get; set; }
    public bool? DynamicImages { get; set; }
    public string? TradeAgent { get; set; }
    public string? TradeAgentEmail { get; set; }
    public Guid? TradeAgentId { get; set; }
    public Guid? TradeAgencyId { get; set; }
    public string? TradeAgency { get; set; }
    public string? TradeAgencyEmail { get; set; }
    public decimal? BookedValue { get; set; }
    public DateTimeOffset? BookingDate { get; set; }
    public string? BookingReference { get; set; }
    public string? WhenBooking { get; set; }
    public decimal? QuotedValue { get; set; }
    public decimal? LoyaltyPoints { get; set; }
    public string? CurrencySymbol { get; set; }
    public int? CurrencyId { get; set; }
    public int? DaysFromCreation { get; set; }
    public int? QuoteCount { get; set; }
    public int? QuoteViewCount { get; set; }
    public int? TotalOpenTasks { get; set; }
    public int? TotalQuotes { get; set; }
    public int? TotalEmails { get; set; }
    public int? TotalTasks { get; set; }
    /// <summary>
    /// ModifiedDate and CreatedDate are strings, unlike CreatedIsoDate, so their text is kept as
    /// received and is not parsed into a date here.
    /// </summary>
    public string? ModifiedDate { get; set; }
    public string? CreatedDate { get; set; }
    public DateTimeOffset? CreatedIsoDate { get; set; }
    public string? Url { get; set; }
    public PreviousEnquiry? PreviousEnquiry { get; set; }
    /// <summary>
    /// Documents and Products are lists of object, so with System.Text.Json each element arrives as
    /// a JsonElement and must be inspected, not cast to a model type.
    /// </summary>
    public List<object>? Documents { get; set; }
    public List<object>? Products { get; set; }
    public List<CustomPropertyItem>? CustomProperties { get; set; }
    public long? Version { get; set; }
    public bool? OverwriteIfConflict { get; set; }

    /// <summary>
    /// Collects JSON properties that match no declared member on read and writes them back out on
    /// write; it stays null when there were none.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement>? AdditionalData { get; set; }
}
