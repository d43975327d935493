/*
 * Contract for client upkeep by client and agency id: save, delete and fetch one for editing, plus
 * a full filtered read and a paged one in ApiPaginationContainer.
 */
using Dravotra.Communs.Models.Dto.Clients;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the clients.
/// </summary>
public interface IGestionClientService
{
    /// <summary>
    /// The agency comes as its own argument as well as in form.IdAgence, which the example leaves
    /// empty.
    /// </summary>
    Task AddOrUpdateClient(EditClientData form, string idAgence, ClaimsPrincipal? claims = null);

    Task DeleteClient(string idClient, string idAgence, ClaimsPrincipal? claims = null);

    Task<List<ClientReadData>> ReadClients(ClientFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    Task<ApiPaginationContainer<GestionClientViewModel>> GetApiPanigationContainer(GestionClientFilterData filter, ClaimsPrincipal? claims = null);

    Task<EditClientData> GetClient(string idClient, string idAgence, ClaimsPrincipal? claims = null);
}
