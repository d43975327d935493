/*
 * Contract for numéro de compte upkeep, shaped as the numéro d'affaire one: a paged and a full
 * read, one record's edit data, save, external add and delete, and select lists of an agency's
 * services and tableaux de bord.
 */
using Dravotra.Communs.Models.Dto.NumeroComptes;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the numéros de compte.
/// </summary>
public interface IGestionNumeroCompteService
{
    Task<ApiPaginationContainer<GestionNumeroCompteViewModel>> GetApiPanigationContainer(GestionNumeroCompteFilterData filter, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// The select lists take an agency id alone and carry no principal.
    /// </summary>
    Task<IEnumerable<SelectData<string>>> GetServiceSelectDatasByAgence(string agenceId);

    Task<IEnumerable<SelectData<string>>> GetTdbSelectDatasByAgence(string agenceId);

    Task<List<NumeroDeCompteReadData>> ReadNumeroComptes(NumeroDeCompteFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    Task<EditNumeroCompteData> GetNumeroCompteEditData(string idNumeroDeCompte, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// Returns no result, unlike AddOrUpdateNumeroAffaire, which gives a CRUDResult.
    /// </summary>
    Task AddOrUpdateNumeroDeCompte(EditNumeroCompteData data, ClaimsPrincipal? claimsPrincipal = null);

    Task AddExternalNumeroDeCompte(EditNumeroCompteData data, ClaimsPrincipal? claimsPrincipal = null);

    Task DeleteNumeroCompte(string idNumeroDeCompte, ClaimsPrincipal? claimsPrincipal = null);
}
