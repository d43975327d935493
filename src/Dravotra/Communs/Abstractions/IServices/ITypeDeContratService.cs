/*
 * Contract for one read: a TypeContratFilter in, a list of TypeContratReadData back, the principal
 * optional.
 */
using Dravotra.Communs.Models.Dto.TypeDeContrat;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Reads the contract types.
/// </summary>
public interface ITypeDeContratService
{
    Task<List<TypeContratReadData>> ReadTypeContrats(TypeContratFilter filter, ClaimsPrincipal? claimsPrincipal = null);
}
