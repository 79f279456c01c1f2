/*
 * Holds a full member profile as a sealed, mutable set of nullable auto-properties, with nested
 * lists for user groups, contact details, addresses, trade agencies and custom properties. Some
 * concepts appear twice, as objects and as identifiers, such as UserGroups beside UserGroupIds and
 * SelectedUserGroups, or Agencies beside SelectedAgencies, and the class does not keep these pairs
 * consistent. JSON properties it does not declare are kept in AdditionalData.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Common;
using Torvovex.SharedKernel.TProfile.Client.Models.Trade;
using Torvovex.SharedKernel.TProfile.Client.Models.UserGroups;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Members;

public sealed class Member
{
    public Guid? Id { get; set; }
    public string? ExternalId { get; set; }
    public string? Email { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? MiddleName { get; set; }
    public string? LastName { get; set; }
    /// <summary>
    /// FullName is stored, not built from FirstName, MiddleName and LastName, so changing those
    /// parts leaves it as it was.
    /// </summary>
    public string? FullName { get; set; }
    public string? Phone { get; set; }
    public string? PhoneSecondary { get; set; }
    public DateTimeOffset? Dob { get; set; }
    public int? GenderId { get; set; }
    public List<UserGroup>? UserGroups { get; set; }
    public List<Guid>? UserGroupIds { get; set; }
    /// <summary>
    /// CreatedDate, LastModified and LastLoginTime are strings, so their text is kept as received
    /// rather than parsed, unlike the DateTimeOffset Dob.
    /// </summary>
    public string? CreatedDate { get; set; }
    public string? LastModified { get; set; }
    public string? Bio { get; set; }
    public List<MemberContactDetail>? ContactDetails { get; set; }
    public List<MemberAddress>? Addresses { get; set; }
    public List<string>? Roles { get; set; }
    public string? Username { get; set; }
    public List<string>? SelectedRoles { get; set; }
    public List<Guid>? SelectedUserGroups { get; set; }
    public bool? HasUserAccount { get; set; }
    public bool? CreateAccount { get; set; }
    public bool? TwoFactorAuthEnabled { get; set; }
    public string? MoreInfo { get; set; }
    public List<string>? SelectedAgencies { get; set; }
    public List<TradeAgency>? Agencies { get; set; }
    public string? LoyaltyPointBand { get; set; }
    public string? LoyaltyPointBandColour { get; set; }
    public decimal? LoyaltyPointsBalance { get; set; }
    public string? LastLoginTime { get; set; }
    public List<CustomPropertyItem>? CustomProperties { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? AdditionalData { get; set; }
}
