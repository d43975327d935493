/*
 * Contract for info tool upkeep: a paged read per filter, switching Etat on or off, saving one
 * tool, and listing logout addresses, the only call without a principal.
 */
using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Utilisateurs.Models.Dto.Filters;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the info tools.
/// </summary>
public interface IGestionInfoToolService
{
    Task<ApiPaginationContainer<GestionInfoToolData>> GetApiPanigationContainer(GestionInfoToolFilterData filter, ClaimsPrincipal? claims = null);

    Task ToggleEtat(bool etat, string idInfoTool, string idAgence, ClaimsPrincipal? claims = null);

    Task<IEnumerable<LogoutInfoToolData>> GetLogoutUrls();

    Task UpdateInfoTool(GestionInfoToolData data, ClaimsPrincipal? claims = null);
}
