/*
 * Records which contact channels are allowed for one preference type, plus who last changed it and
 * when. The Allow flags are nullable, so null stays distinct from false, while TypeId is a plain
 * int that becomes 0 when the JSON omits it.
 */
using System;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Members;
public sealed class MemberContactPreference
{
    public int? Id { get; set; }
    public bool? AllowPhone { get; set; }
    public bool? AllowEmail { get; set; }
    public bool? AllowSms { get; set; }
    public bool? AllowApp { get; set; }
    public bool? AllowPost { get; set; }
    public int TypeId { get; set; }
    public string? Type { get; set; }
    public string? Description { get; set; }
    public string? LastModifiedByName { get; set; }
    public string? LastModifiedById { get; set; }
    public DateTimeOffset? LastModifiedDate { get; set; }
}
