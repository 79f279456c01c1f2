namespace Torvovex.SharedKernel.TProfile.Client.Models.UserGroups;

/// <summary>
/// User group node of the user-group tree. All fields are optional; child groups are
/// held in <see cref="Children"/>.
/// </summary>
public sealed class UserGroup
{
    public Guid? Id { get; set; }
    public Guid? ParentId { get; set; }
    public string? Name { get; set; }
    /// <summary>
    /// Path is stored as received and isn't rebuilt from ParentId or Children, so these can
    /// disagree.
    /// </summary>
    public string? Path { get; set; }
    public string? Description { get; set; }
    public string? ImageUrl { get; set; }
    public Guid? FileId { get; set; }
    public string? Color { get; set; }
    public bool? IsLeaf { get; set; }
    public List<UserGroup>? Children { get; set; }
}
