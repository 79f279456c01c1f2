/*
 * Pairs an integer id with a role name; GroupContact carries one as its Role.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Groups;

public sealed class GroupRole
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
