/*
 * Contract for numéro d'affaire upkeep: a paged and a full read, one record's edit data, save,
 * external add and delete, plus select lists of an agency's services and tableaux de bord.
 */
using Dravotra.Communs.Models.Dto.NumeroAffaires;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using Dravotra.Utilisateurs.Models.Dto;
using BlazorParameter.Commons.Interfaces;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the numéros d'affaire.
/// </summary>
public interface IGestionNumeroAffaireService
{
    Task<ApiPaginationContainer<GestionNumeroAffaireViewModel>> GetApiPanigationContainer(GestionNumeroAffaireFilterData filter, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// The select lists take an agency id alone and carry no principal.
    /// </summary>
    Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId);

    Task<IEnumerable<SelectData<string>>> GetTdbSelectDatasByAgence(string agenceId);

    Task<List<NumeroAffaireReadData>> ReadNumeroAffaires(NumeroAffaireFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    Task<EditNumeroAffaireData> GetNumeroAffaireEditData(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// Unlike AddOrUpdateNumeroDeCompte, this save returns a CRUDResult, while
    /// AddExternalNumeroAffaire gives nothing back.
    /// </summary>
    Task<CRUDResult> AddOrUpdateNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null);

    Task AddExternalNumeroAffaire(EditNumeroAffaireData data, ClaimsPrincipal? claimsPrincipal = null);

    Task DeleteNumeroAffaire(string idNumeroAffaire, ClaimsPrincipal? claimsPrincipal = null);
}
