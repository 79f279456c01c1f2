/*
 * Describes one person attached to an enquiry, the type behind Enquiry.Members and
 * Enquiry.LeadMember, as a sealed bag of nullable auto-properties with no logic. Unlike Member,
 * its dates are DateTimeOffset values and it holds a single PrimaryAddress instead of a list.
 * Unknown JSON properties are kept in AdditionalData.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Enquiries;

public sealed class EnquiryMember
{
    public Guid? Id { get; set; }
    public Guid? ApplicationUserId { get; set; }
    public string? ExternalId { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? MiddleName { get; set; }
    public string? LastName { get; set; }
    public DateTimeOffset? Dob { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
    public int? GenderId { get; set; }
    public string? AboutMe { get; set; }
    public string? Bio { get; set; }
    public string? Status { get; set; }
    public string? HouseNo { get; set; }
    public string? Postcode { get; set; }
    public string? County { get; set; }
    public string? SpecialRequirements { get; set; }
    public decimal? Budget { get; set; }
    public DateTimeOffset? DepartureDate { get; set; }
    public DateTimeOffset? ModifiedDate { get; set; }
    public DateTimeOffset? CreatedDate { get; set; }
    public Guid? FileId { get; set; }
    public string? ProfilePicture { get; set; }
    public string? ProfilePictureUrl { get; set; }
    public List<object>? MemberContactPreferencesTypes { get; set; }
    public List<string>? SelectedRoles { get; set; }
    public bool? CreateAccount { get; set; }
    /// <summary>
    /// This flag sits on each entry; nothing here ensures that only one member in a list has it set
    /// or that it matches Enquiry.LeadMember.
    /// </summary>
    public bool? LeadMember { get; set; }
    public MemberAddress? PrimaryAddress { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? AdditionalData { get; set; }
}
