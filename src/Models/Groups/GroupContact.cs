/*
 * Links a member to a group in a role, holding both the ids and the optional loaded Member and
 * Role objects, which this class does not keep in step.
 */
using Torvovex.SharedKernel.TProfile.Client.Models.Members;
using System;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Groups;

public sealed class GroupContact
{
    public int Id { get; set; }
    public Guid? GroupId { get; set; }
    public Guid? MemberId { get; set; }
    public int RoleId { get; set; }
    public bool IsPrimary { get; set; }
    public Member? Member { get; set; }
    public GroupRole? Role { get; set; }
}
