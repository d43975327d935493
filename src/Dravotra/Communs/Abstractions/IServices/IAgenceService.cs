namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Triggers a sync of an agency's numéros d'affaire.
/// </summary>
public interface IAgenceService
{
    Task ForceSyncNumeroAffaire(string AgenceId);
}
