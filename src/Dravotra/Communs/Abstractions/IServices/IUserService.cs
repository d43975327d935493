/*
 * Contract for users named by an identifiant string: a filtered read, changing one user's role or
 * phone number, and the tableaux de bord listed for a user within an agency.
 */
using Dravotra.Communs.Models.Dto.TableauxDeBord;
using Dravotra.Communs.Models.Dto.Users;
using Dravotra.Utilisateurs.Models.Roles;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Manages the users.
/// </summary>
public interface IUserService
{
    Task<List<UserReadData>> ReadUsers(UserFilter filter, ClaimsPrincipal? claimsPrincipal = null);

    /// <summary>
    /// The caller supplies the role as its own subclass of AbstractDravotraRole.
    /// </summary>
    Task UpdateUserRole(string identifiant, AbstractDravotraRole role, ClaimsPrincipal? claimsPrincipal = null);

    Task UpdateUserPhoneNumber(string identifiant, string phoneNumber, string agenceId, ClaimsPrincipal? claimsPrincipal = null);

    Task<IEnumerable<TableauDeBordUserData>> GetTableauDeBordByUser(string userIdentifiant, string idAgence, ClaimsPrincipal? claimsPrincipal = null);
}
