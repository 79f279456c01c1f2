/*
 * Holds one typed contact value for a member, with a string TypeId and TypeName; IsPrimary is
 * non-nullable, so it reads as false when the JSON omits it.
 */
using System;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Members;
public sealed class MemberContactDetail
{
    public Guid? Id { get; set; }
    public string? TypeId { get; set; }
    public string? TypeName { get; set; }
    public string? Value { get; set; }
    public bool IsPrimary { get; set; }
    public Guid? BrandId { get; set; }
}
