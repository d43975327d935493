/*
 * Contract for an agency's services: save, delete, filtered read, Etat toggle and how many
 * tableaux de bord use a service, plus a tableau de bord's MontantDelegationInfo and user select
 * lists by agency or by service.
 */
using Dravotra.Communs.Models.Dto.Services;
using Dravotra.Utilisateurs.Models.Dto;
using Dravotra.Utilisateurs.Models.Dto.Services;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the services of an agency.
/// </summary>
public interface IServiceService
{
    Task AddOrUpdateService(ServiceFormData data, ClaimsPrincipal? claimsPrincipal = null);

    Task DeleteService(string idService, ClaimsPrincipal? claimsPrincipal = null);

    Task<MontantDelegationInfo> GetMontantDelegationInfo(string tdbId, ClaimsPrincipal? claimsPrincipal = null);

    Task<IEnumerable<SelectData<string>>> GetUserByAgence(string agenceId);

    Task<IEnumerable<SelectData<string>>> GetUserByService(string serviceId, string? agenceId = null);

    Task<List<ServiceReadData>> ReadServices(ServiceFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// This and ToggleEtat take no principal, unlike the save, delete and read calls.
    /// </summary>
    Task<InfoDisabledService> GetCheckInfoDisabled(string idService, string idAgence);

    Task ToggleEtat(bool etat, string idService, string idAgence);
}
