using Dravotra.Communs.Models.Dto.Poste;
using System.Security.Claims;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Reads the job positions.
/// </summary>
public interface IPosteService
{
    Task<List<PosteReadData>> ReadPostes(PosteFilter filter, ClaimsPrincipal? claimsPrincipal = null);
}
