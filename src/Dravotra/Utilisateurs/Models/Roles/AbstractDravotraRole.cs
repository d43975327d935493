namespace Dravotra.Utilisateurs.Models.Roles;

/// <summary>
/// A role a user can be given; the caller hands in its own.
/// </summary>
public abstract class AbstractDravotraRole
{
    public abstract string IdentityName { get; }

    public abstract string ResourceValueIdentity { get; }
}
