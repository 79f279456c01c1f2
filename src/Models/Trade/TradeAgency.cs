/*
 * Model of a trade agency: contact details, postal address lines, branding and the ids linking it
 * to its trade group and brand; every field is nullable.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Trade;

public sealed class TradeAgency
{
    public Guid? Id { get; set; }
    public Guid? TradeGroupId { get; set; }
    public Guid? BrandId { get; set; }
    public string? Brand { get; set; }
    public string? LogoUrl { get; set; }
    public string? Name { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public string? Overview { get; set; }
    public string? AbtaNumber { get; set; }
    public string? ExternalId { get; set; }
    public string? AddressLine1 { get; set; }
    public string? AddressLine2 { get; set; }
    public string? AddressLine3 { get; set; }
    public string? AddressLine4 { get; set; }
    public string? County { get; set; }
    public string? Postcode { get; set; }
    public string? Country { get; set; }
    /// <summary>
    /// InheritGroupBranding is only a nullable flag; nothing here applies the group's logo or brand
    /// to the agency.
    /// </summary>
    public bool? InheritGroupBranding { get; set; }
}
