namespace Torvovex.SharedKernel.TProfile.Client.Models.Groups;

/// <summary>
/// A group of members, such as a family or a party travelling together, with its contacts.
/// </summary>
public sealed class Group
{
    public Guid? Id { get; set; }
    public string? Name { get; set; }
    public List<GroupContact>? Contacts { get; set; }
}
