/*
 * Contract for one read: an EntrepriseExterneFilter in, a list of EntrepriseExterneReadData back,
 * the principal optional.
 */
using Dravotra.Communs.Models.Dto.EntreprisesExternes;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Reads the external companies.
/// </summary>
public interface IEntrepriseExterneService
{
    Task<List<EntrepriseExterneReadData>> ReadEntreprisesExternes(EntrepriseExterneFilter filter, ClaimsPrincipal? claimsPrincipal = null);
}
