namespace Dravotra.Utilisateurs.Models.Entities;

/// <summary>
/// The Dravotra modules.
/// </summary>
public enum EDravotraTool
{
    Communs,
    Utilisateurs,
}
