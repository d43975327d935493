/*
 * Contract for tableaux de bord: save, delete, filtered read and Etat toggle, how many numéros
 * d'affaire use one, and select lists of an agency's services and of managers and referents by
 * service.
 */
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using System.Security.Claims;
using Dravotra.Utilisateurs.Models.Dto;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the tableaux de bord.
/// </summary>
public interface ITableauDeBordService
{
    Task AddOrUpdateTableauDeBord(TableauDeBordFormData data, ClaimsPrincipal? claimsPrincipal = null);

    Task DeleteTableauDeBord(string idTableauDeBord, ClaimsPrincipal? claimsPrincipal = null);

    Task<InfoToggleTdB> GetCheckToggleInfo(string idTdb, string idAgence);

    Task<IEnumerable<SelectData<string>>> GetManagerSelectDatasByService(string serviceId, string agenceId, string? tdbId = default);

    Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId);

    /// <summary>
    /// Here agenceId may be left out as well, while the manager list requires it.
    /// </summary>
    Task<IEnumerable<SelectData<string>>> GetTdbReferentSelectDatasByService(string serviceId, string? tdbId = default, string? agenceId = default);

    Task<List<TableauDeBordReadData>> ReadTableauxDeBord(TableauDeBordFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    Task ToggleEtat(bool etat, string idTdb, string idAgence);
}
